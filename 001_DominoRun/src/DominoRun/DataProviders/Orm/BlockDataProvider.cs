/*
 * Repository of blocks by level. It reads or deletes every BlockData whose LevelID equals the
 * given level's ID, using the ORM from OrmHelperSingleton.
 */
using System.Collections.Generic;
using DominoRun.DataProviders.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;
using DominoRun.Data;
using DominoRun.Data.Embedded;

namespace DominoRun.DataProviders.Orm {
	public class BlockDataProvider : Repository<BlockData>, IBlockDataProvider {
		public BlockDataProvider () : base(OrmHelperSingleton.Instance.Orm) {}

		public IList<BlockData> GetAll(LevelData levelData) {
			return this.GetAll(b => b.LevelID == levelData.ID);
		}
			
		/// <summary>
		/// Opens its own session, runs the session overload inside it and disposes the session when
		/// that call returns.
		/// </summary>
		public int DeleteByLevel(LevelData level) {
			using (var session = this.OpenSession ()) {
				return this.DeleteByLevel(session, level);
			}
		}

		/// <summary>
		/// Loads the level's blocks and removes them through the caller's session, so the delete
		/// can share that session with other work. It returns what DeleteRange returns.
		/// </summary>
		public int DeleteByLevel(ISession session, LevelData level) {
			var blocks = this.GetAll(session, b => b.LevelID == level.ID);
			return this.DeleteRange(session, blocks);
		}
	}
}
