/*
 * XML root element whose text content holds the boolean outcome of deleting a complete level.
 */
namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="DeleteCompleteLevelResult",Namespace="http://tempuri.org/")]
   public class DeleteCompleteLevelResult {
      /// <remarks/>
      [global::System.Xml.Serialization.XmlTextAttribute()]
      public bool Result {
         get;
         set;
      }
   }
}
