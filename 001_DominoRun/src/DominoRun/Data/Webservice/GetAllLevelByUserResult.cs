/*
 * XML root element that gathers every child LevelData element in the data-contract namespace into
 * the Result list; it wraps the per-user level list.
 */
using System.Collections.Generic;

namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="GetAllLevelByUserResult",Namespace="http://tempuri.org/")]
   public class GetAllLevelByUserResult {
      /// <remarks/>
      [global::System.Xml.Serialization.XmlElementAttribute("LevelData", Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data.Webservice")]
      public List<LevelData> Result {
         get;
         set;
      }
   }
}
