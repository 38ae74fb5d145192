using System;
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.GameObjects;
using Taldaza;
using Taldaza.Unity.Services.Audio;
using Taldaza.Unity.Services.Statistics;
using UnityEngine;
using Index = DominoRun.Data.Index;

namespace DominoRun
{
	/// <summary>
	/// The grid of tiles a level is played (or built) on, with the objects standing on it and the extensions
	/// that load levels, run the rules, take the player's input, highlight, score and time.
	/// </summary>
	public class GameField
	{
		private const float FastForwardTimeScale = 3f;

		private GameFieldTile[,] _tiles = new GameFieldTile[0, 0];
		private readonly BaseGameFieldExtension[] _extensions;
		private bool _isPaused;
		private bool _isFastForward;


		public event EventHandler<SizeChangedEventArgs> SizeChanged;


		public GameField(GameFieldType type)
		{
			Type = type;

			Platforms = new PlatformManager(this);
			Blocks = new BlockManager(this);
			SpecialObjects = new SpecialObjectManager(this);
			TileBackgrounds = new TileBackgroundManager(this);

			// Score subscribes to the manager, Highlighting to the interaction.
			Manager = new GameFieldManager(this);
			Logic = new GameFieldLogic(this);
			Interaction = new GameFieldInteraction(this);
			CameraInteraction = new GameFieldCameraInteraction(this);
			Highlighting = new GameFieldHighlighting(this);
			Score = new GameFieldScore(this);
			Timer = new GameFieldTimer(this);

			_extensions = new BaseGameFieldExtension[] { Manager, Logic, Interaction, CameraInteraction, Highlighting, Score, Timer };
		}


		public GameFieldType Type { get; private set; }

		public GameFieldManager Manager { get; private set; }
		public GameFieldLogic Logic { get; private set; }
		public GameFieldInteraction Interaction { get; private set; }
		public GameFieldCameraInteraction CameraInteraction { get; private set; }
		public GameFieldHighlighting Highlighting { get; private set; }
		public GameFieldScore Score { get; private set; }
		public GameFieldTimer Timer { get; private set; }

		public BlockManager Blocks { get; private set; }
		public PlatformManager Platforms { get; private set; }
		public SpecialObjectManager SpecialObjects { get; private set; }
		public TileBackgroundManager TileBackgrounds { get; private set; }

		public bool IsInEditorMode { get; set; }

		public int SizeX
		{
			get { return _tiles.GetLength(0); }
		}

		public int SizeY
		{
			get { return _tiles.GetLength(1); }
		}

		public Index Size
		{
			get { return new Index(SizeX, SizeY); }
		}


		public void SetSize(Index size)
		{
			SetSize(size.X, size.Y);
		}

		/// <summary>
		/// Resizes the grid; the tiles inside both sizes keep what stands on them.
		/// </summary>
		public void SetSize(int sizeX, int sizeY)
		{
			var tiles = new GameFieldTile[sizeX, sizeY];

			for (int x = 0; x < sizeX; x++)
			{
				for (int y = 0; y < sizeY; y++)
				{
					tiles[x, y] = x < SizeX && y < SizeY ? _tiles[x, y] : new GameFieldTile(this, new Index(x, y));
				}
			}

			_tiles = tiles;

			if (SizeChanged != null)
				SizeChanged(this, new SizeChangedEventArgs());
		}

		public bool IsWithinBoundaries(Index index)
		{
			return index.X >= 0 && index.Y >= 0 && index.X < SizeX && index.Y < SizeY;
		}

		public GameFieldTile GetTile(Index index)
		{
			return IsWithinBoundaries(index) ? _tiles[index.X, index.Y] : null;
		}

		public IEnumerable<GameFieldTile> GetTiles()
		{
			foreach (GameFieldTile tile in _tiles)
				yield return tile;
		}

		public Index GetIndexFromPosition(Vector3 position)
		{
			Size tileSize = Singleton<GameConfig>.Instance.TileSize;

			return new Index(Mathf.FloorToInt(position.x / tileSize.Width), Mathf.FloorToInt(position.y / tileSize.Height));
		}

		/// <summary>
		/// Gets the position of the platform of the tile: at the bottom of the tile, centred.
		/// </summary>
		public Vector3 GetPosition(Index index)
		{
			GameConfig gameConfig = Singleton<GameConfig>.Instance;

			return new Vector3(
				(index.X + 0.5f) * gameConfig.TileSize.Width,
				index.Y * gameConfig.TileSize.Height + gameConfig.PlatformDimensions.y * 0.5f,
				0f);
		}

		/// <summary>
		/// Gets the position of a block standing upright on the platform of the tile.
		/// </summary>
		public Vector3 GetPositionForBlock(Index index)
		{
			GameConfig gameConfig = Singleton<GameConfig>.Instance;

			return GetPosition(index) + new Vector3(0f, (gameConfig.PlatformDimensions.y + gameConfig.BlockDimensions.y) * 0.5f, 0f);
		}

		public void PauseGame()
		{
			_isPaused = true;
			UpdateTimeScale();
		}

		public void ResumeGame()
		{
			_isPaused = false;
			UpdateTimeScale();
		}

		public void EnableFastForward(bool enable)
		{
			_isFastForward = enable;
			UpdateTimeScale();
		}

		/// <summary>
		/// Removes everything from the field and empties the grid.
		/// </summary>
		public void Clear()
		{
			ClearContent();
			TileBackgrounds.Clear();
			Highlighting.Reset();
			SetSize(0, 0);
		}

		/// <summary>
		/// Removes the platforms, blocks and special objects; the grid keeps its size.
		/// </summary>
		public void ClearContent()
		{
			Blocks.Clear();
			SpecialObjects.Clear();
			Platforms.Clear();
		}

		public void Update(float deltaTime)
		{
			foreach (BaseGameFieldExtension extension in _extensions)
				extension.Update(deltaTime);
		}

		public void PlaySound(string soundName)
		{
			Singleton<ServiceManager>.Instance.Resolve<IAudioService>().Sound.PlayAndForget(soundName);
		}

		public void IncreaseGameStatisticValue(StatisticType statisticType)
		{
			Singleton<ServiceManager>.Instance.Resolve<IStatisticsService>().IncreaseValue(statisticType);
		}

		public void IncreaseGameStatisticValue(StatisticType statisticType, long value)
		{
			Singleton<ServiceManager>.Instance.Resolve<IStatisticsService>().IncreaseValue(statisticType, value);
		}


		private void UpdateTimeScale()
		{
			Time.timeScale = _isPaused ? 0f : (_isFastForward ? FastForwardTimeScale : 1f);
		}
	}
}
