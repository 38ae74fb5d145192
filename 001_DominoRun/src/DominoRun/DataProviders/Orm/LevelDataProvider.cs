using System.Collections.Generic;
using System.Linq;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;

namespace DominoRun.DataProviders.Orm
{
    public class LevelDataProvider : Repository<LevelData>, ILevelDataProvider
    {
        public LevelDataProvider()
            : base(OrmHelperSingleton.Instance.Orm)
        {
        }

        public LevelData GetNextLevel(LevelData currentLevel)
        {
            using (var session = OpenSession())
                return session.Query<LevelData>()
                    .Where(ld => ld.WorldID == currentLevel.WorldID && ld.OrderID > currentLevel.OrderID)
                    .OrderBy(ld => ld.OrderID)
                    .Take(1)
                    .SingleOrDefault();
        }

        public IList<LevelData> GetAll(WorldData world)
        {
            return GetAll(ld => ld.WorldID == world.ID, ld => ld.OrderID, true);
        }

        /// <summary>
        /// Unlocks the next level.
        /// </summary>
        /// <param name="currentLevel"></param>
        /// <returns>The next level or null if there is none.</returns>
        public LevelData UnlockNextLevel(LevelData currentLevel)
        {
            LevelData nextLevel = null;
            using (var session = OpenSession())
            {
                nextLevel = session.Query<LevelData>()
                    .Where(ld => ld.WorldID == currentLevel.WorldID && ld.OrderID > currentLevel.OrderID)
                    .OrderBy(ld => ld.OrderID)
                    .Take(1)
                    .SingleOrDefault();

                if (nextLevel != null && nextLevel.IsUnlocked == false)
                {
                    nextLevel.IsUnlocked = true;
                    AddOrUpdate(session, nextLevel);
                }
            }
            return nextLevel;
        }

        /// <summary>
        /// Adds or update LevelData in database.
        /// </summary>
        /// <param name="level">LevelData to be saved in database.</param>
        /// <param name="platforms">PlatformTiles to be saved in database.</param>
        /// <param name="blocks">Blocks to be saved in database.</param>
        /// <param name="specialObjects">SpecialObjects to be saved in database.</param>
        /// <returns>A value indicating whether the saving was successful or not.</returns>
        public bool AddOrUpdateWholeLevel(LevelData level, IList<PlatformTileData> platforms, IList<BlockData> blocks, IList<SpecialObjectData> specialObjects)
        {
            bool isSuccessful = false;
            using (var session = OpenSession())
            {
                // Is the level a new one?
                var isNewLevel = level.ID == 0;

                session.AddOrUpdate(level);

                isSuccessful = AddOrUpdateBasePositionData(session, level, isNewLevel, blocks);
                isSuccessful &= AddOrUpdateBasePositionData(session, level, isNewLevel, platforms);
                isSuccessful &= AddOrUpdateBasePositionData(session, level, isNewLevel, specialObjects);
            }

            return isSuccessful;
        }

        /// <summary>
        /// Deletes whole LevelData from database.
        /// </summary>
        /// <param name="level">LevelData to be deleted with all related tiles and objects.</param>
        /// <returns>A value indicating whether the delete was successful or not.</returns>
        public bool DeleteWholeLevel(LevelData level)
        {
            bool isSuccessful = false;
            using (var session = OpenSession())
            {
                // Load items
                var platforms = session.Query<PlatformTileData>().Where(pt => pt.LevelID == level.ID).ToList();
                var blocks = session.Query<BlockData>().Where(b => b.LevelID == level.ID).ToList();
                var specialObjects = session.Query<SpecialObjectData>().Where(so => so.LevelID == level.ID).ToList();

                // Delete items
                session.DeleteRange(platforms);
                session.DeleteRange(blocks);
                session.DeleteRange(specialObjects);
                session.Delete(level);

                isSuccessful = true;
            }

            return isSuccessful;
        }

        #region  private methods
        private bool AddOrUpdateBasePositionData<T>(ISession session, LevelData level, bool isNewLevel, IList<T> list)
            where T:BasePositionData
        {
            foreach (var l in list)
            {
                if(isNewLevel)
                {
                    // Everything with ID = 0 will be added as a new entry
                    l.ID = 0;
                }

                // Set correct level ID
                l.LevelID = level.ID;
            }
            
            return session.AddOrUpdateRange(list) == list.Count;
        }

        #endregion
        
    }
}
