/*
 * A stored name and value setting, looked up by name through its provider.
 */
namespace Taldaza.Unity.Data
{
    public class Configuration : BaseEntity
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
