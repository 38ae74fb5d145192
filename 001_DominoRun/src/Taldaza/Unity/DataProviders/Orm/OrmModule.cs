/*
 * Wires the ORM and the data providers into ServiceManager. SetupAndRegisterOrm initializes the
 * shared SQLite ORM with the same path and connection-string steps as Database.Configure, but it
 * checks no file name and discovers no mappings. It then registers that instance as the IOrm
 * singleton. RegisterDataProviders and UnRegisterDataProviders add or remove the five provider
 * interfaces as singletons, and ReRegisterDataProviders runs the removal and then the
 * registration.
 */
using System.Reflection;
using Taldaza.Data;
using Taldaza.Data.SQLite;
using Taldaza.Unity.DataProviders.Orm.Mappings;

namespace Taldaza.Unity.DataProviders.Orm
{
    public static class OrmModule
    {
        public static void SetupAndRegisterOrm(string filename, string path)
        {
            Assembly coreOrmAssembly = typeof(SQLiteOrm).GetAssembly();
            Assembly proctonUnityLibraryAssembly = typeof(ConfigurationMapping).GetAssembly();

            // A null or empty path gives just the file name; otherwise the folder and file are
            // joined with "/".
            var fullPath = !string.IsNullOrEmpty(path) ? path + "/" + filename : filename;

            OrmHelperSingleton.Instance.Initialize("SQLite", coreOrmAssembly,
                proctonUnityLibraryAssembly, "Data Source=" + fullPath);

            // A single instance is registered, so everything that resolves IOrm shares the ORM the
            // singleton helper built.
            ServiceManager.Instance.RegisterInstanceAsSingleton<IOrm>(OrmHelperSingleton.Instance.Orm);
        }

        public static void UnRegisterOrm()
        {
            ServiceManager.Instance.Unregister<IOrm>();
        }

        public static void RegisterDataProviders()
        {
            // Each interface is registered by type as a singleton, so the providers are created by
            // ServiceManager and not here.
            ServiceManager.Instance.RegisterTypeAsSingleton<IConfigurationDataProvider, ConfigurationDataProvider>();
            
            ServiceManager.Instance.RegisterTypeAsSingleton<IStatisticCategoryDataProvider, StatisticCategoryDataProvider>();
            ServiceManager.Instance.RegisterTypeAsSingleton<IStatisticDataProvider, StatisticDataProvider>();

            ServiceManager.Instance.RegisterTypeAsSingleton<IAchievementCategoryDataProvider, AchievementCategoryDataProvider>();
            ServiceManager.Instance.RegisterTypeAsSingleton<IAchievementDataProvider, AchievementDataProvider>();
        }

        public static void UnRegisterDataProviders()
        {
            ServiceManager.Instance.Unregister<IConfigurationDataProvider>();
            
            ServiceManager.Instance.Unregister<IStatisticCategoryDataProvider>();
            ServiceManager.Instance.Unregister<IStatisticDataProvider>();
          
            ServiceManager.Instance.Unregister<IAchievementCategoryDataProvider>();
            ServiceManager.Instance.Unregister<IAchievementDataProvider>();
        }
        
        public static void ReRegisterDataProviders()
        {
            // The current registrations are removed before being added back, so the five providers
            // are registered again as singletons.
            UnRegisterDataProviders();

            RegisterDataProviders();
        }
    }
}
