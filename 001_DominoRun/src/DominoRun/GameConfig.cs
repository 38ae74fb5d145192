using DominoRun.Data.Embedded;
using Taldaza;
using UnityEngine;

namespace DominoRun
{
	/// <summary>
	/// Holds the world and level being played and the measures of the game field: a tile is one unit wide and high,
	/// a platform lies at the bottom of its tile and a block stands on it, as high as a tile is wide, so that a toppled
	/// block lies across the next tile.
	/// </summary>
	public class GameConfig : Singleton<GameConfig>
	{
		protected GameConfig()
		{
			SizeFactor = 1f;
			TileSize = new Size(1f, 1f);
			PlatformDimensions = new Vector3(1f, 0.1f, 0.5f);
			BlockDimensions = new Vector3(0.2f, 0.9f, 0.4f);
			TileBackgroundDimensions = new Vector3(1f, 1f, 0.05f);
		}

		public WorldData CurrentWorld { get; set; }

		public LevelData CurrentLevel { get; set; }

		public Size TileSize { get; private set; }

		public Vector3 BlockDimensions { get; private set; }

		public Vector3 PlatformDimensions { get; private set; }

		public Vector3 TileBackgroundDimensions { get; private set; }

		public float SizeFactor { get; private set; }
	}
}
