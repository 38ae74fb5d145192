/*
 * Looks up and unlocks worlds in OrderID sequence and rolls level results up into world totals,
 * each operation in its own ORM session. Finding the next world considers only the Standard type,
 * while unlocking considers Free, Standard and Paid worlds. Unlocking a world also unlocks its
 * level with the lowest OrderID, so that level is open as soon as the world is.
 */
using System.Linq;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;

namespace DominoRun.DataProviders.Orm
{
    public class WorldDataProvider : Repository<WorldData>, IWorldDataProvider
    {
        public WorldDataProvider()
			: base(OrmHelperSingleton.Instance.Orm)
		{
		}

        /// <summary>
        /// Picks the Standard world with the smallest OrderID above the current one, or null if
        /// none follows; from OrderID 2, with a Free world at 3 and a Standard one at 5, it returns
        /// the world at 5.
        /// </summary>
        public WorldData GetNextWorld(WorldData currentWorld)
        {
            using (var session = OpenSession())
                return session.Query<WorldData>()
                    .Where(wd => wd.OrderID > currentWorld.OrderID && wd.WorldType == (int)WorldType.Standard)
                    .OrderBy(wd => wd.OrderID)
                    .Take(1)
                    .SingleOrDefault();
            
        }

        /// <summary>
        /// Unlocks next world and first level in it.
        /// </summary>
        /// <param name="currentWorld"></param>
        /// <returns>The next world or null if there is none.</returns>
        public WorldData UnlockNextWorld(WorldData currentWorld)
        {
            WorldData nextWorld = null;
            using (var session = OpenSession())
            {
                // Unlike GetNextWorld, Free and Paid worlds count here too, so in the example
                // above the Free world at OrderID 3 is the one unlocked.
                nextWorld = session.Query<WorldData>()
                    .Where(wd => wd.OrderID > currentWorld.OrderID && (wd.WorldType == (int)WorldType.Free || wd.WorldType == (int)WorldType.Standard || wd.WorldType == (int)WorldType.Paid))
                    .OrderBy(wd => wd.OrderID)
                    .Take(1)
                    .SingleOrDefault();

                // A next world that is already unlocked is returned as is, and its first level is
                // left untouched.
                if (nextWorld != null && !nextWorld.IsUnlocked)
                {
                    nextWorld.IsUnlocked = true;
                    AddOrUpdate(session, nextWorld);

                    // Unlock also first level in the next world if the world is unlocked
                    var nextLevel = session.Query<LevelData>()
                                        .Where(ld => ld.WorldID == nextWorld.ID)
                                        .OrderBy(ld => ld.OrderID)
                                        .Take(1)
                                        .SingleOrDefault();
                    // The next world must hold at least one level, since its first level is
                    // unlocked without a null check.
                    nextLevel.IsUnlocked = true;
                    session.AddOrUpdate(nextLevel);
                }

            }

            return nextWorld;
        }

        /// <summary>
        /// Unlocks every locked world and the first level in it.
        /// </summary>
        public void UnlockAllWorlds()
        {
            using (var session = OpenSession())
            {
                // All locked worlds of the three counted types are loaded in one query before any
                // of them is changed.
                var lockedWorlds = session.Query<WorldData>()
                    .Where(wd => wd.IsUnlocked == false && (wd.WorldType == (int)WorldType.Free || wd.WorldType == (int)WorldType.Standard || wd.WorldType == (int)WorldType.Paid))
                    .ToList();

                foreach (var world in lockedWorlds)
                {
                    world.IsUnlocked = true;
                    AddOrUpdate(session, world);

                    // As in UnlockNextWorld, every such world must hold at least one level; a
                    // first level that is already unlocked is simply saved again.
                    var firstLevel = session.Query<LevelData>()
                                        .Where(ld => ld.WorldID == world.ID)
                                        .OrderBy(ld => ld.OrderID)
                                        .Take(1)
                                        .SingleOrDefault();
                    firstLevel.IsUnlocked = true;
                    session.AddOrUpdate(firstLevel);
                }
            }
        }

        public void UpdateWorldMedalsAndScore(WorldData worldData)
        {
            using (var session = OpenSession())
            {
                // Get all levels of a world
                var allLevels = session.Query<LevelData>().Where(l => l.WorldID == worldData.ID).ToList();
                // A world with no levels keeps its old counts and score and is not saved.
                if (allLevels.Count > 0)
                {
                    // NoMedals
                    worldData.NoMedals = allLevels.Count(l => l.Medal == (int)Medal.None);
                    worldData.BronzeMedals = allLevels.Count(l => l.Medal == (int)Medal.Bronze);
                    worldData.SilverMedals = allLevels.Count(l => l.Medal == (int)Medal.Silver);
                    worldData.GoldMedals = allLevels.Count(l => l.Medal == (int)Medal.Gold);
                    worldData.PlatinumMedals = allLevels.Count(l => l.Medal == (int)Medal.Platinum);

                    // For example, levels with Gold, Gold and None medals and scores 100, 80 and 0
                    // give GoldMedals 2, NoMedals 1 and Score 180; the given object itself is
                    // updated as well as saved.
                    worldData.Score = allLevels.Sum(l => l.Score);

                    session.AddOrUpdate(worldData);
                }
            }
        }
    }
}
