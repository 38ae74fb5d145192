namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="AddOrUpdateLevelResult",Namespace="http://tempuri.org/")]
   public class AddOrUpdateLevelResult : LevelData {
   }
}
