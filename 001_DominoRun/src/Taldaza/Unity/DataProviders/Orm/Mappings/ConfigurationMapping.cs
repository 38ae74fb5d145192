/*
 * Maps Configuration to the Configuration table keyed on ID; this type is also used to locate the
 * mapping assembly.
 */
using Taldaza.Data.Mapping;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm.Mappings
{
    public class ConfigurationMapping : TableMapping<Configuration>
    {
        public ConfigurationMapping()
        {
            Auto();

            Name("Configuration");
            SetPrimaryKey(configuration => configuration.ID, 0L);
        }
    }
}
