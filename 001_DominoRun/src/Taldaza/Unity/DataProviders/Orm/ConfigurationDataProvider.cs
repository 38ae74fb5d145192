/*
 * Repository for configuration entries, each fetched singly by its ID or by its Name.
 */
using Taldaza.Data.Repositories;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm
{
    public class ConfigurationDataProvider : Repository<Configuration>, IConfigurationDataProvider
    {
        public ConfigurationDataProvider()
        {

        }

        public ConfigurationDataProvider(Taldaza.Data.IOrm orm) : base(orm)
        {
        }

        public Configuration Get(long id)
        {
            return Get(cfg => cfg.ID == id);
        }

        /// <summary>
        /// The key is the Name string, so pass the same name the entry was stored under.
        /// </summary>
        public Configuration GetByName(string name)
        {
            return Get(cfg => cfg.Name == name);
        }
    }
}
