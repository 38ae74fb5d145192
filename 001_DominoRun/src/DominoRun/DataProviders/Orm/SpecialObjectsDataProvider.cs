/*
 * Reads and deletes special objects by the level they belong to, through the repository base bound
 * to the shared ORM instance. The parameterless DeleteByLevel opens its own session and passes it
 * to the session overload, so a caller already holding a session can run the delete within it.
 */
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;

namespace DominoRun.DataProviders.Orm
{
    public class SpecialObjectsDataProvider : Repository<SpecialObjectData>, ISpecialObjectsDataProvider
    {
        public SpecialObjectsDataProvider()
            : base(OrmHelperSingleton.Instance.Orm)
        {

        }

        public IList<SpecialObjectData> GetAll(LevelData levelData)
        {
            return GetAll(so => so.LevelID == levelData.ID);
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
            // Objects are matched on the level's ID alone, so the level object needs a saved ID
            // for anything to be found.
            var specialObjects = GetAll(session, so => so.LevelID == level.ID);
            return DeleteRange(session, specialObjects);
        }
    }
}
