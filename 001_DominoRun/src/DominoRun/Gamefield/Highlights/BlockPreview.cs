/*
 * Shows one reusable ghost block at the block position of a tile. The marker is built on the first
 * Show and is then only moved and switched on or off. Reset destroys it, so the next Show builds a
 * fresh one. Subclasses change only the material name, which picks the material loaded from the
 * theme's resources.
 */
using DominoRun.Data;
using Taldaza;
using UnityEngine;

namespace DominoRun.Gamefield.Highlights
{
	/// <summary>
	/// A ghost block on the tile a dragged block would be dropped on.
	/// </summary>
	public class BlockPreview : IHighlight
	{
		private readonly GameField _gameField;
		private GameObject _marker;

		public BlockPreview(GameField gameField)
		{
			_gameField = gameField;
		}

		protected virtual string MaterialName
		{
			get { return "BlockPreview"; }
		}

		public void Show(Index tileIndex, bool isVisible)
		{
			if (isVisible)
				Show(tileIndex);
			else
				Hide();
		}

		public void Show(Index tileIndex)
		{
			if (_marker == null)
				_marker = CreateMarker();

			_marker.transform.position = _gameField.GetPositionForBlock(tileIndex);
			_marker.SetActive(true);
		}

		public void Hide()
		{
			if (_marker != null)
				_marker.SetActive(false);
		}

		public void Reset()
		{
			if (_marker != null)
				Object.Destroy(_marker);

			_marker = null;
		}

		/// <summary>
		/// The marker has no collider, so touches go through it.
		/// </summary>
		private GameObject CreateMarker()
		{
			GameConfig gameConfig = Singleton<GameConfig>.Instance;

			GameObject marker = new GameObject(GetType().Name);
			marker.AddComponent<MeshFilter>().mesh = MeshCreator.CreateBlock(gameConfig.BlockDimensions * gameConfig.SizeFactor);
			// Resources.Load runs each time a marker is built, with MaterialName as the last part
			// of the path.
			marker.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load("Themes/Theme 1/Other/Materials/Mobile/" + MaterialName) as Material;

			return marker;
		}
	}
}
