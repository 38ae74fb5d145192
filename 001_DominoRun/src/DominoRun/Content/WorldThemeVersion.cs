/*
 * Immutable pair of a world ID and a content version number, set once in the constructor and only
 * readable afterwards.
 */
namespace DominoRun.Content
{
    /// <summary>
    /// Pairs a world with a content version
    /// </summary>
    public class WorldThemeVersion
    {
        #region Constructor

        public WorldThemeVersion(long worldID, int version)
        {
            WorldID = worldID;
            Version = version;
        }

        #endregion Constructor

        #region Public Properties

        public long WorldID { get; private set; }

        public int Version { get; private set; }

        #endregion Public Properties
    }
}
