/*
 * Reads and deletes platform tiles by the level they belong to, through the repository base bound
 * to the shared ORM instance. The parameterless DeleteByLevel opens its own session and hands it
 * to the session overload, so callers already holding a session can delete within it instead.
 */
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;

namespace DominoRun.DataProviders.Orm
{
    public class PlatformTilesDataProvider : Repository<PlatformTileData>, IPlatformTilesDataProvider
    {
        public PlatformTilesDataProvider()
            : base(OrmHelperSingleton.Instance.Orm)
        {
 
        }

        public IList<PlatformTileData> GetAll(LevelData levelData)
        {
            return GetAll(pt => pt.LevelID == levelData.ID);
        }

        public int DeleteByLevel(LevelData level)
        {
            using (var session = OpenSession())
            {
                return DeleteByLevel(session, level);
            }
        }

        public int DeleteByLevel(ISession session, LevelData level)
        {
            // Tiles are matched on the level's ID alone, so the level object needs a saved ID for
            // anything to be found.
            var platformTiles = GetAll(session, p => p.LevelID == level.ID);

            return DeleteRange(session, platformTiles);
        }
    }
}
