/*
 * Loads a level into the game field and saves and restores snapshots of the field's platforms,
 * blocks and special objects. LoadLevel stores the level, measures the platform area, sets up
 * camera, push limit and grid size, then rebuilds the field from the level's start content and
 * raises LevelLoaded. A snapshot is a LevelContent: SaveState writes the current field into one,
 * and LoadState clears the field and re-adds everything from one. The interaction code fills the
 * single held snapshot before the first push, and RestoreLastSavedState returns to it.
 */
using System;
using System.Linq;

using UnityEngine;

using Taldaza;

using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.GameObjects;
using Index = DominoRun.Data.Index;

namespace DominoRun
{
	public class GameFieldManager : BaseGameFieldExtension
	{
		/// <summary>
		/// Single save slot, overwritten by each SaveState call.
		/// </summary>
		private LevelContent _levelContentSaveState = new LevelContent();


        public event EventHandler<LevelLoadedEventArgs> LevelLoaded;


        public GameFieldManager(GameField gameField)
			: base(gameField)
		{
			_levelContentSaveState = new LevelContent();
		}

        public LevelContent LevelContent { get; private set; }

        public LevelData LevelData { get; private set; }

        public Vector3 LevelCenter { get; private set; }

        public Vector3 LevelMin { get; private set; }

        public Vector3 LevelMax { get; private set; }

        public Index PlatformMin { get; private set; }

        public Index PlatformSize { get; private set; }


        /// <summary>
        /// Throws ArgumentNullException for null content. LevelLoaded fires only after the field
        /// holds the start content, so listeners see the filled field and the level data.
        /// </summary>
        public void LoadLevel(LevelContent levelContent)
		{
		    if (levelContent == null)
		        throw new ArgumentNullException("levelContent");

            LevelContent = levelContent;
            LevelData = levelContent.Level;

		    DetermineLevelSize(levelContent);

		    GameField.CameraInteraction.Init(levelContent);
            GameField.Logic.MaxPushCount = LevelData.MaxPushes;

            GameField.SetSize(LevelData.SizeX, LevelData.SizeY);

			RestoreLevelStartState();

	        if (LevelLoaded != null)
		        LevelLoaded(this, new LevelLoadedEventArgs(LevelData));
		}

		/// <summary>
		/// A full restart: moves, pushes, win and loss flags and highlights are reset, then the
		/// field is rebuilt from the level's own content.
		/// </summary>
		public void RestoreLevelStartState()
		{
			GameField.Logic.Reset(true);
			GameField.Highlighting.Reset();

	        LoadState(LevelContent);
		}

		public void RestoreLastSavedState()
		{
			if (GameField.Logic.CurrentPushCount == 0)
				return;		// nothing pushed yet: the field is as it was before the first push

			// Keeps the move count and rebuilds from the snapshot taken before the first push.
			GameField.Logic.Reset(false);
			GameField.Highlighting.Reset();

			LoadState(_levelContentSaveState);
		}

		public void SaveState()
		{
		    SaveState(_levelContentSaveState);
		}

        /// <summary>
        /// The target is cleared first, so it ends up holding just the current field; objects
        /// without a tile are skipped, and a block keeps only its tile index and type.
        /// </summary>
        public void SaveState(LevelContent levelContent)
        {
            levelContent.Clear();

            foreach (PlatformTile platformTile in GameField.Platforms.Items)
            {
                if (platformTile.GameFieldTile != null)
                {
                    levelContent.PlatformTiles.Add(new PlatformTileData(platformTile.GameFieldTile.Index));
                }
            }

            foreach (Block block in GameField.Blocks.Items)
            {
                if (block.GameFieldTile != null)
                {
                    levelContent.Blocks.Add(new BlockData(block.GameFieldTile.Index, block.Type));
                }
            }

            foreach (SpecialObject specialObject in GameField.SpecialObjects.Items)
            {
                if (specialObject.GameFieldTile != null)
                {
                    levelContent.SpecialObjects.Add(new SpecialObjectData(specialObject.Type, specialObject.GameFieldTile.Index, specialObject.PropertiesString));
                }
            }
        }

		/// <summary>
		/// All three collections are cleared before adding, so loading replaces the field rather
		/// than adding to it; platforms go first, then blocks, then special objects.
		/// </summary>
		private void LoadState(LevelContent levelContent)
		{
			GameField.Platforms.Clear();
			GameField.Blocks.Clear();
		    GameField.SpecialObjects.Clear();

		    foreach (PlatformTileData platformTileData in levelContent.PlatformTiles)
		    {
		        GameField.Platforms.Add(platformTileData);
		    }

		    foreach (BlockData blockData in levelContent.Blocks)
		    {
		        GameField.Blocks.Add(blockData);
		    }

            foreach (SpecialObjectData specialObjectData in levelContent.SpecialObjects)
            {
                GameField.SpecialObjects.Add(specialObjectData);
            }
        }

	    /// <summary>
	    /// Finds the bounding box of the platform tiles in grid cells and world units; with no
	    /// platform tiles it returns early and earlier bounds stay as they were.
	    /// </summary>
	    private void DetermineLevelSize(LevelContent levelContent)
	    {
	        int levelSizeX = levelContent.Level.SizeX;

            if (levelContent.PlatformTiles.Count == 0) {
                return;
            }

            int x = levelContent.PlatformTiles.Select(p => p.X).Min();
            int sizeX = levelContent.PlatformTiles.Select(p => p.X).Max() - x + 1;
            int y = levelContent.PlatformTiles.Select(p => p.Y).Min();
            int sizeY = levelContent.PlatformTiles.Select(p => p.Y).Max() - y + 1;

            PlatformMin = new Index(x, y);
            PlatformSize = new Index(sizeX, sizeY);

            // Example with tile size 1 by 1 and tiles spanning X 2 to 5 and Y 1 to 3: PlatformMin
            // (2,1), PlatformSize (4,3), center (4, 2.5, 0), LevelMin (2,1,0), LevelMax (6,4,0).
            LevelCenter = new Vector3(
                x * Singleton<GameConfig>.Instance.TileSize.Width + sizeX * Singleton<GameConfig>.Instance.TileSize.Width / 2f,
                y * Singleton<GameConfig>.Instance.TileSize.Height + sizeY * Singleton<GameConfig>.Instance.TileSize.Height / 2f,
                0);

            LevelMin = LevelCenter - new Vector3(sizeX * Singleton<GameConfig>.Instance.TileSize.Width / 2f, sizeY * Singleton<GameConfig>.Instance.TileSize.Height / 2f, 0);
            LevelMax = LevelCenter + new Vector3(sizeX * Singleton<GameConfig>.Instance.TileSize.Width / 2f, sizeY * Singleton<GameConfig>.Instance.TileSize.Height / 2f, 0);

            Debug.LogWarning("Center " + LevelCenter + " Min " + LevelMin + " Max " + LevelMax);
	    }
	}
}
