/*
 * XML root element for a login reply, with a SessionString element and a LoginResultCode element.
 * LoginResultCode is typed as DominoRun.Data.LoginResult, and the full type name is needed because
 * this class carries the same simple name.
 */
namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="LoginResult",Namespace="http://tempuri.org/")]
   public class LoginResult {
      /// <remarks/>
      [global::System.Xml.Serialization.XmlElementAttribute("SessionString", Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data.Webservice")]
      public string SessionString {
         get;
         set;
      }

      /// <remarks/>
      [global::System.Xml.Serialization.XmlElementAttribute("LoginResultCode", Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data")]
      public DominoRun.Data.LoginResult LoginResultCode {
         get;
         set;
      }
   }
}
