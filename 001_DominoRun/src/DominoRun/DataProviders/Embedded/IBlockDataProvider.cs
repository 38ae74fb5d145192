/*
 * Repository contract for BlockData that adds listing the blocks of a level and deleting by level,
 * with and without an ISession; the delete overloads return an int.
 */
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;


namespace DominoRun.DataProviders.Embedded
{
	public interface IBlockDataProvider : IRepository<BlockData>
	{
		IList<BlockData> GetAll(LevelData levelData);
        int DeleteByLevel(LevelData level);
        int DeleteByLevel(ISession session, LevelData level);
    }
}
