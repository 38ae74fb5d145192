/*
 * XML root element that gathers every child WorldData element in the data-contract namespace into
 * the Result list of all worlds.
 */
using System.Collections.Generic;

namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="GetAllWorldResult",Namespace="http://tempuri.org/")]
   public class GetAllWorldResult {
      /// <remarks/>
      [global::System.Xml.Serialization.XmlElementAttribute("WorldData", Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data.Webservice")]
      public List<WorldData> Result {
         get;
         set;
      }
   }
}
