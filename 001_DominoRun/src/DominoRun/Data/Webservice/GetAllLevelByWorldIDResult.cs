/*
 * XML root element that gathers every child LevelData element in the data-contract namespace into
 * the Result list; it wraps the levels of one world.
 */
using System.Collections.Generic;

namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlRootAttribute(ElementName="GetAllLevelByWorldIDResult",Namespace="http://tempuri.org/")]
   public class GetAllLevelByWorldIDResult {
      /// <remarks/>
      [global::System.Xml.Serialization.XmlElementAttribute("LevelData", Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data.Webservice")]
      public List<LevelData> Result {
         get;
         set;
      }
   }
}
