/*
 * Fields shared by records filed under a category: owning category ID, UI order, a numeric type
 * and a name. The Achievement and Statistic mappings make Type unique and non-null.
 */
namespace Taldaza.Unity.Data
{
    public class BaseCategoryItem : BaseEntity
    {        
        // Category ID
        public virtual long CategoryID { get; set; }        
        // Order ID
        public virtual int OrderID { get; set; }         
        // Type
        public virtual int Type { get; set; }        
        // Name        
        public virtual string Name { get; set; }
    }
}
