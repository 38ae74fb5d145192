/*
 * Serializable record for one world. It adds a theme ID, name, world type and order ID to the
 * BaseEntity fields, in the data-contract namespace that the list wrappers expect.
 */
namespace DominoRun.Data.Webservice {
   /// <remarks/>
   [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data.Webservice")]
   public class WorldData : BaseEntity {
      /// <remarks/>
      public int ThemeID {
         get;
         set;
      }

      /// <remarks/>
      public string Name {
         get;
         set;
      }

      /// <remarks/>
      public WorldType WorldType {
         get;
         set;
      }

      /// <remarks/>
      public int OrderID {
         get;
         set;
      }
   }
}
