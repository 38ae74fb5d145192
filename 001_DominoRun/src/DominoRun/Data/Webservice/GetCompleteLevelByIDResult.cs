namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="GetCompleteLevelByIDResult",Namespace="http://tempuri.org/")]
   public class GetCompleteLevelByIDResult : LevelData {
   }
}
