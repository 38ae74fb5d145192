/*
 * Repository contract for SpecialObjectData that adds listing a level's objects and deleting by
 * level, with and without an ISession; the delete overloads return an int.
 */
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;


namespace DominoRun.DataProviders.Embedded
{
    public interface ISpecialObjectsDataProvider : IRepository<SpecialObjectData>
    {
		IList<SpecialObjectData> GetAll(LevelData levelData);
        int DeleteByLevel(LevelData level);
        int DeleteByLevel(ISession session, LevelData level);
    }
}
