/*
 * A category item holding a numeric counter value plus free-form extra data as a string.
 */
namespace Taldaza.Unity.Data
{
    public class Statistic : BaseCategoryItem
    {
        // Statistic Value
        public virtual long Value { get; set; }        
        // Other Data
        public virtual string Parameters { get; set; }        
    }
}
