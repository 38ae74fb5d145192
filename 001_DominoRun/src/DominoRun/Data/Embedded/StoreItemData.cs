/*
 * Store item record: type, display name, default price as text, order, product type, a bought
 * flag, per-platform product IDs, and a Properties string tagged by the integer PropertiesType.
 */
namespace DominoRun.Data.Embedded
{
    public class StoreItemData : BaseEntity
    {
        public StoreItemData()
        {
        }
        
        public int Type { get; set; }
        public string Name { get; set; }
        public string DefaultPrice { get; set; }
        public virtual int OrderID { get; set; }
        public int ProductType { get; set; }
        public bool AlreadyBought { get; set; }
        public string AndroidID { get; set; }
        public string IosID { get; set; }
        public int PropertiesType { get; set; }
        public string Properties { get; set; }
        
    }
}
