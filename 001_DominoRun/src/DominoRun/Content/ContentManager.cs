/*
 * Builds an index of playable worlds, and of the world each platform tile, block and special
 * object type belongs to, then answers ownership and level-requirement queries against it. The
 * private constructor first reads store items and world records from the resolved providers. It
 * creates a WorldContent for every Standard, Free or Paid world and marks level solutions as owned
 * from purchases. Only then does it map each object type to its world. A level's required world is
 * found by looking up every distinct type the level uses and keeping the world with the highest
 * ID. Ownership setters change the shared WorldContent objects in place.
 */
namespace DominoRun.Content
{
	using Taldaza;
	using Taldaza.Unity.Storage;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using DominoRun.Storages;
	using Data;
	using Data.Embedded;
	using DataProviders.Embedded;

    /// <summary>
    /// Keeps track of the game content data and their indexing
    /// </summary>
    public class ContentManager : Singleton<ContentManager>
    {
        #region Private Members

        /// <summary>
        /// World records keyed by world ID. Only Standard, Free and Paid worlds are ever added, so
        /// a lookup of any other world ID misses.
        /// </summary>
        private Dictionary<long, WorldContent> _worldContentList = new Dictionary<long, WorldContent>();
        /// <summary>
        /// The three reverse maps point each object type at the same WorldContent instance held in
        /// the world map, so an ownership change made through one map is seen through all of them.
        /// Each type can map to only one world.
        /// </summary>
        private Dictionary<PlatformTileType, WorldContent> _platformTileWorldRelationship = new Dictionary<PlatformTileType, WorldContent>();
        private Dictionary<BlockType, WorldContent> _blockWorldRelationship = new Dictionary<BlockType, WorldContent>();
        private Dictionary<SpecialObjectType, WorldContent> _specialObjectWorldRelationship = new Dictionary<SpecialObjectType, WorldContent>();

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Construction
        /// </summary>
        private ContentManager()
        {
            // Worlds must be registered before object types, because each Register overload looks
            // up its world and silently skips the type when that world is missing.
            RegisterWorlds();

            RegisterGameObjectTypes();
        }

        #endregion Constructor

        #region Public Functions

        public void Initialize()
        {

        }

        /// <summary>
        /// Sets the flag that this world's level solutions are purchased.
        /// </summary>
        /// <param name="worldID">The ID of the world of interest</param>
        public void SetLevelSolutionWorldOwnership(long worldID)
        {
            WorldContent content = null;
            // A world ID that is not in the index is ignored without error.
            if (_worldContentList.TryGetValue(worldID, out content))
            {
                content.SetOwned(OwnableContentType.LevelSolution);
            }
        }

        /// <summary>
        /// Sets the flag for level solutions be purchased for all worlds
        /// </summary>
        public void SetLevelSolutionAllWorldOwnership()
        {
            // This covers only the worlds registered at construction; own-created and downloaded
            // worlds get no flag.
            foreach (WorldContent content in _worldContentList.Values)
            {
                content.SetOwned(OwnableContentType.LevelSolution);
            }
        }

        /// <summary>
        /// Checks if the given word it's solutions are purchased
        /// </summary>
        /// <param name="worldID">The ID of the world of interest</param>
        /// <returns>True if the level solutions are already purchased, False otherwise</returns>
        public bool IsLevelSolutionWorldOwned(long worldID)
        {
            WorldContent content = null;
            if (_worldContentList.TryGetValue(worldID, out content))
            {
                return content.AreLevelSolutionsOwned;
            }
            // Unknown or unindexed world IDs count as not owned.
            return false;
        }

        /// <summary>
        /// Determines the relevant world content required to play the given level
        /// </summary>
        /// <param name="levelContent">The level of interest</param>
        /// <returns>The WorldContent that is relevant for this level</returns>
        public WorldContent GetMinRequiredWorldContent(LevelContent levelContent)
        {
            // A null level is logged as an error and yields null rather than throwing, so callers
            // must handle a null result.
            if (levelContent == null)
            {
                Debug.LogError("levelContent is null.");
                return null;
            }

            // The method keeps the registered world with the highest WorldID among all the types
            // the level uses. Types with no registered world are skipped, and the result stays
            // null if nothing matches. Example: a level with Standard and Exploder blocks maps to
            // worlds 1 and 3, so world 3 is returned.
            WorldContent minWorldContent = null;
            WorldContent worldContent = null;

            // check floors
            foreach (BlockData p in levelContent.Blocks.DistinctBy(p => p.Type))
            {
                // DistinctBy limits each type to one lookup, however many copies the level places.
                // Each block Type is cast to PlatformTileType before the lookup, so matching uses
                // the enum's numeric value.
                if (_platformTileWorldRelationship.TryGetValue((PlatformTileType)p.Type, out worldContent))
                {
                    if (minWorldContent == null || worldContent.WorldID > minWorldContent.WorldID)
                    {
                        minWorldContent = worldContent;
                    }
                }
            }

            // check blocks
            foreach (BlockData b in levelContent.Blocks.DistinctBy(b => b.Type))
            {
                if (_blockWorldRelationship.TryGetValue((BlockType)b.Type, out worldContent))
                {
                    if (minWorldContent == null || worldContent.WorldID > minWorldContent.WorldID)
                    {
                        minWorldContent = worldContent;
                    }
                }
            }

            // check special objects
            foreach (SpecialObjectData so in levelContent.SpecialObjects.DistinctBy(so => so.Type))
            {
                // Special objects are looked up in their own map, and they replace the current
                // result only when their world ID is higher.
                if (_specialObjectWorldRelationship.TryGetValue((SpecialObjectType)so.Type, out worldContent))
                {
                    if (minWorldContent == null || worldContent.WorldID > minWorldContent.WorldID)
                    {
                        minWorldContent = worldContent;
                    }
                }
            }

            return minWorldContent;
        }

        #endregion Public Functions

        #region Private Functions

        /// <summary>
        /// Helper function to register the list of available worlds
        /// </summary>
        private void RegisterWorlds()
        {
            // Both providers are resolved inside the constructor, so they must already be
            // registered with ServiceManager before the singleton is first used.
            IWorldDataProvider worldDataProvider = ServiceManager.Instance.Resolve<IWorldDataProvider>();

            IStoreItemDataProvider storeItemDataProvider = ServiceManager.Instance.Resolve<IStoreItemDataProvider>();
            IList<StoreItemData> storeItemDataList = storeItemDataProvider.GetAll();
            StoreItemData fullVersionStoreItem = storeItemDataList.FirstOrDefault(si => si.Type == (int)StoreItemType.SolutionAllWorlds);
            // A missing full-version store item is treated as not bought.
            bool isFullVersionAquired = fullVersionStoreItem != null && fullVersionStoreItem.AlreadyBought;

            HashSet<long> worldsWhoseSolutionsPurchased = new HashSet<long>();
            // When the full version is bought, every indexed world gets its solutions below, so
            // per-world solution purchases are read only in the other case.
            if (!isFullVersionAquired)
            {
                List<StoreItemData> levelSolutionStoreItems = storeItemDataList.Where(si => si.AlreadyBought && si.PropertiesType == (int)StorePropertiesType.LevelSolutionWorldOwnership).ToList();
                foreach (StoreItemData storeItemData in levelSolutionStoreItems)
                {
                    // Each bought item's Properties are parsed for the world whose solutions it
                    // unlocks. If two purchases name the same world, its ID is stored only once.
                    LevelSolutionWorldProperties levelSolutionWorldProperty = new LevelSolutionWorldProperties(storeItemData.Properties);
                    if (levelSolutionWorldProperty != null)
                    {
                        worldsWhoseSolutionsPurchased.Add(levelSolutionWorldProperty.WorldID);
                    }
                }
            }

            IList<WorldData> worldList = worldDataProvider.GetAll();
            foreach (WorldData world in worldList)
            {
                // Own-created and downloaded worlds are never indexed here.
                if (world.IsStandardOrFreeOrPaid())
                {
                    WorldContent content = new WorldContent(world);

                    if (isFullVersionAquired || worldsWhoseSolutionsPurchased.Contains(world.ID))
                    {
                        content.SetOwned(OwnableContentType.LevelSolution);
                    }

                    // Dictionary.Add throws if two world records share an ID.
                    _worldContentList.Add(world.ID, content);
                }
            }
        }

        /// <summary>
        /// Helper function to register the list of available tile platforms, blocks and other special object types into their respective worlds
        /// </summary>
        private void RegisterGameObjectTypes()
        {
            //World 1
            Register((long)1, (int)0, PlatformTileType.Standard);
            // Each type is registered once. A second registration of the same type, even under
            // another world, would make Dictionary.Add throw. A type whose world was not indexed
            // is dropped, so levels using it add no required world.
            Register((long)1, (int)0, BlockType.Standard);
            Register((long)1, (int)0, BlockType.Stopper);
            Register((long)1, (int)0, BlockType.Tumbler);

            //World 2
            Register((long)2, (int)0, BlockType.Filler);
            Register((long)2, (int)0, BlockType.Splitter);

            //World 3
            Register((long)3, (int)1, BlockType.Exploder);
            Register((long)3, (int)1, SpecialObjectType.RemotePusher);

            //World 4
            Register((long)4, (int)1, BlockType.Delayer);
            Register((long)4, (int)1, BlockType.Vanisher);
        }

        /// <summary>
        /// Relate the given platform type to the given world and keep track of the relationship using a dictionary
        /// </summary>
        /// <param name="worldID">World Id of interest hosting the content</param>
        /// <param name="platformTileType">The type of the platform that is belonging to specified world</param>
        private void Register(long worldID, int version, PlatformTileType platformTileType)
        {
            WorldContent content = null;
            if (_worldContentList.TryGetValue(worldID, out content))
            {
                content.Register(platformTileType);
                // Dictionary.Add throws ArgumentException if this tile type is already mapped.
                _platformTileWorldRelationship.Add(platformTileType, content);
            }
        }

        /// <summary>
        /// Relate the given block type to the given world and keep track of the relationship using a dictionary
        /// </summary>
        /// <param name="worldID">World Id of interest hosting the content</param>
        /// <param name="blockType">The type of the block that is belonging to specified world</param>
        private void Register(long worldID, int version, BlockType blockType)
        {
            WorldContent content = null;
            if (_worldContentList.TryGetValue(worldID, out content))
            {
                content.Register(blockType);
                // This throws if the block type was already registered to any world.
                _blockWorldRelationship.Add(blockType, content);
            }
        }

        /// <summary>
        /// Adds the given special object type to the given world and keeps track of the relationship using a dictionary
        /// </summary>
        /// <param name="worldID">World Id of interest hosting the content</param>
        /// <param name="specialObjectType">The type of the special object that is belonging to specified world</param>
        private void Register(long worldID, int version, SpecialObjectType specialObjectType)
        {
            WorldContent content = null;
            if (_worldContentList.TryGetValue(worldID, out content))
            {
                content.Register(specialObjectType);
                // This throws if the special object type was already registered to any world.
                _specialObjectWorldRelationship.Add(specialObjectType, content);
            }
        }

        #endregion Private Functions
    }
}
