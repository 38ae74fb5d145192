namespace Taldaza.Unity.Data
{
    public class BaseCategory : BaseEntity
    {
        // Category ID for sub categories
        public virtual long ParentID { get; set; }       
        // Category id
        public virtual int Category { get; set; }
        // Name of the category
        public virtual string Name { get; set; }
        // Order ID this statistic will appear on UI
        public virtual int OrderID { get; set; }
    }
}
