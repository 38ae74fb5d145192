/*
 * Repository contract for LevelData that adds next-level lookup and unlocking, listing the levels
 * of a world, and saving or deleting a whole level together with its platforms, blocks and special
 * objects, each reported by a bool.
 */
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using Taldaza.Data.Repositories;


namespace DominoRun.DataProviders.Embedded
{
	public interface ILevelDataProvider : IRepository<LevelData>
	{
        LevelData GetNextLevel(LevelData currentLevel);
		IList<LevelData> GetAll(WorldData world);
		LevelData UnlockNextLevel(LevelData currentLevel);
		bool AddOrUpdateWholeLevel(LevelData level, IList<PlatformTileData> platforms, IList<BlockData> blocks, IList<SpecialObjectData> specialObjects);
		bool DeleteWholeLevel(LevelData level);
    }
}
