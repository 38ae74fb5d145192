/*
 * XML root element whose text content is read as the boolean returned by the Activate call.
 */
namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="ActivateResult",Namespace="http://tempuri.org/")]
   public class ActivateResult {
      /// <remarks/>
      [global::System.Xml.Serialization.XmlTextAttribute()]
      public bool Result {
         get;
         set;
      }
   }
}
