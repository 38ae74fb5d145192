/*
 * Connects the game's ORM layer to the shared ServiceManager. One method gives the mapping classes
 * to the ORM's mapping store by scanning their assembly. The others add, remove or swap the data
 * provider singletons that the rest of the game resolves by interface. RegisterTableMappings
 * resolves IOrm, so an IOrm must already be registered when it is called.
 */
using System.Linq.Expressions;
using Taldaza;
using Taldaza.Data;
using Taldaza.Data.Mapping;
using DominoRun.DataProviders.Embedded;

namespace DominoRun.DataProviders.Orm
{
	/// <summary>
	/// The class is static and keeps no state of its own; all state lives in the ServiceManager
	/// singleton and the IOrm it resolves.
	/// </summary>
	public static class OrmModule
	{
		public static void RegisterTableMappings ()
		{
			IOrm orm = Singleton<ServiceManager>.Instance.Resolve<IOrm>();

			// Scanning the assembly that holds BlockDataMapping picks up every mapping class
			// compiled with it, such as the tutorial and world mappings, without listing them
			// here.
			orm.Configuration.MappingStore.DiscoverMappings(typeof(DominoRun.DataProviders.Orm.Mapping.BlockDataMapping).GetAssembly());
		}

        /// <summary>
        /// Each interface is registered as a singleton, and callers resolve it by interface rather
        /// than by concrete class.
        /// </summary>
        public static void RegisterDataProviders()
        {
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<IWorldDataProvider, WorldDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<ILevelDataProvider, LevelDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<IThemesDataProvider, ThemesDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<IThemeDetailsDataProvider, ThemeDetailsDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<IBlockDataProvider, BlockDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<IPlatformTilesDataProvider, PlatformTilesDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<ISpecialObjectsDataProvider, SpecialObjectsDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<ITutorialDataProvider, TutorialsDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<ITutorialStepsDataProvider, TutorialStepsDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<ITutorialActionDataProvider, TutorialActionDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<ITutorialConditionsDataProvider, TutorialConditionsDataProvider>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<IStoreItemDataProvider, StoreItemDataProvider>();
        }

        public static void UnRegisterDataProviders()
        {
            Singleton<ServiceManager>.Instance.Unregister<IWorldDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<ILevelDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<IThemesDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<IThemeDetailsDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<IBlockDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<IPlatformTilesDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<ISpecialObjectsDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<ITutorialDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<ITutorialStepsDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<ITutorialActionDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<ITutorialConditionsDataProvider>();
            Singleton<ServiceManager>.Instance.Unregister<IStoreItemDataProvider>();
        }

        /// <summary>
        /// Unregistering first clears the existing bindings, so the RegisterDataProviders call that
        /// follows binds the provider types afresh. Reversing the order would remove the
        /// registrations that were just made.
        /// </summary>
        public static void ReRegisterDataProviders()
        {
            UnRegisterDataProviders();
            RegisterDataProviders();
        }
    }
}
