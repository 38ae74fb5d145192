/*
 * XML root element whose text content is read as a UserCreationResult, the outcome of creating a
 * user.
 */
namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="CreateUserResult",Namespace="http://tempuri.org/")]
   public class CreateUserResult {
      /// <remarks/>
      [global::System.Xml.Serialization.XmlTextAttribute()]
      public UserCreationResult Result {
         get;
         set;
      }
   }
}
