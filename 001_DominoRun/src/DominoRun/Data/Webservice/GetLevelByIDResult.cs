namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="GetLevelByIDResult",Namespace="http://tempuri.org/")]
   public class GetLevelByIDResult : LevelData {
   }
}
