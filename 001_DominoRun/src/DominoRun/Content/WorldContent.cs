/*
 * Holds one world's data record, the sets of object types registered to it, and the kinds of
 * content the player owns for it. Ownership starts from the world's type and the game's
 * full-version flag and can only grow through SetOwned; nothing removes an owned kind.
 * ContentManager creates one of these for each indexed world and fills the type sets during its
 * registration pass.
 */
namespace DominoRun.Content
{
	using System.Collections.Generic;
	using Data.Embedded;
	using Taldaza.Unity.Storage;
	using DominoRun.Storages;
	using Data;

    /// <summary>
    /// Game object that holds the world content data for keeping track of worlds
    /// </summary>
    public class WorldContent
    {
        #region Private Members

        /// <summary>
        /// The property getters read through to this record, and the constructor dereferences it,
        /// so it must not be null.
        /// </summary>
        private WorldData _world;
        private HashSet<PlatformTileType> _platformTileTypes = new HashSet<PlatformTileType>();
        private HashSet<BlockType> _blockTypes = new HashSet<BlockType>();
        private HashSet<SpecialObjectType> _specialObjectTypes = new HashSet<SpecialObjectType>();
        /// <summary>
        /// Each ownable kind is stored at most once. IsOwned and AreLevelSolutionsOwned are
        /// membership tests on this set.
        /// </summary>
        private HashSet<OwnableContentType> _ownedContent = new HashSet<OwnableContentType>();

        #endregion Private Members

        #region Constructor

        public WorldContent(WorldData world)
        {
            _world = world;

            // Free worlds always start owned, Standard worlds start owned only when GameData
            // reports the full version, and Paid worlds start unowned. Example: a Standard world
            // without the full version reports IsOwned as false until SetOwned(World) is called.
            if (world.IsFree() || (GameData.Instance.IsFullVersion && world.IsStandard()))
            {
                SetOwned(OwnableContentType.World);
            }
        }

        #endregion Constructor

        #region Public Properties

        public long WorldID
        {
            get { return _world.ID; }
        }

        public long ThemeID
        {
            get { return _world.ThemeID; }
        }

        public int Version
        {
            get { return _world.Version; }
        }

        public bool IsOwned
        {
            get { return _ownedContent.Contains(OwnableContentType.World); }
        }

        public bool AreLevelSolutionsOwned
        {
            get { return _ownedContent.Contains(OwnableContentType.LevelSolution); }
        }

        #endregion Public Properties

        #region Public Functions

        /// <summary>
        /// Registers a game content that belongs to this world
        /// </summary>
        /// <param name="platformTileType">Platform tile type to register</param>
        public void Register(PlatformTileType platformTileType)
        {
            _platformTileTypes.Add(platformTileType);
        }

        /// <summary>
        /// Registers a game content that belongs to this world
        /// </summary>
        /// <param name="blockType">Block type to register</param>
        public void Register(BlockType blockType)
        {
            _blockTypes.Add(blockType);
        }

        /// <summary>
        /// Registers a game content that belongs to this world
        /// </summary>
        /// <param name="specialObjectType">Special Object type to register</param>
        public void Register(SpecialObjectType specialObjectType)
        {
            _specialObjectTypes.Add(specialObjectType);
        }

        /// <summary>
        /// Sets the ownable content as owned
        /// </summary>
        /// <param name="ownableContentType">The ownable content definition</param>
        public void SetOwned(OwnableContentType ownableContentType)
        {
            // Calling this again for the same kind has no further effect.
            if (!_ownedContent.Contains(ownableContentType))
            {
                _ownedContent.Add(ownableContentType);
            }
        }

        #endregion Public Functions
    }
}
