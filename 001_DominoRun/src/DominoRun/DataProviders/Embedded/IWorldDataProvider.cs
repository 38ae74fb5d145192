/*
 * Repository over WorldData that adds next-world lookup, unlocking one or all worlds, and updating
 * a world's medals and score.
 */
using DominoRun.Data.Embedded;
using Taldaza.Data.Repositories;


namespace DominoRun.DataProviders.Embedded
{
	public interface IWorldDataProvider : IRepository<WorldData>
	{
		WorldData GetNextWorld(WorldData currentWorld);
		WorldData UnlockNextWorld(WorldData currentWorld);
		void UnlockAllWorlds();
		void UpdateWorldMedalsAndScore(WorldData worldData);
	}
}
