namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="AddOrUpdateCompleteLevelResult",Namespace="http://tempuri.org/")]
   public class AddOrUpdateCompleteLevelResult : LevelData {
   }
}
