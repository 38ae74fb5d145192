/*
 * Holds one level's record and theme plus three lists of platform tiles, blocks and special
 * objects. The constructor creates the lists empty, and callers can fill or clear them but cannot
 * replace them.
 */
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;

namespace DominoRun
{
	public class LevelContent
	{
		public LevelContent()
		{
			Blocks = new List<BlockData>();
			PlatformTiles = new List<PlatformTileData>();
			SpecialObjects = new List<SpecialObjectData>();
		}
		
		public LevelData Level { get; set; }

		public ThemeData Theme { get; set; }

		public List<PlatformTileData> PlatformTiles { get; private set; }

		public List<BlockData> Blocks { get; private set; }

		public List<SpecialObjectData> SpecialObjects { get; private set; }

		/// <summary>
		/// Empties the three lists but leaves Level and Theme as they are.
		/// </summary>
		public void Clear()
		{
			PlatformTiles.Clear();
			Blocks.Clear();
			SpecialObjects.Clear();
		}

		public void Add()
		{
		}
	}
}
