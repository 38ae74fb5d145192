/*
 * When placed, positions a tile's background at the centre of its grid cell, at a depth of half
 * the platform depth plus half the background depth.
 */
using System;
using Taldaza;
using UnityEngine;
using DominoRun.Data;

namespace DominoRun.GameObjects
{
	public class TileBackground : BaseGameFieldTileAttachment
	{
		protected override void OnPlace(GameFieldTile gameFieldTile)
		{
			GameFieldTile = gameFieldTile;

			
			base.OnPlace(gameFieldTile);

			var tileSize = Singleton<GameConfig>.Instance.TileSize;
			var tilesBackgroundDim = Singleton<GameConfig>.Instance.TileBackgroundDimensions;
			var platformDim = Singleton<GameConfig>.Instance.PlatformDimensions;
            // With 1-by-1 tiles, index (2,3) gives x 2.5 and y 3.5. With a platform depth of 1 and
            // a background depth of 0.2, z is 0.5 + 0.1 = 0.6.
            this.transform.position = new UnityEngine.Vector3(gameFieldTile.Index.X * tileSize.Width + 0.5f * tileSize.Width, gameFieldTile.Index.Y * tileSize.Height + tileSize.Height * 0.5f, platformDim.z * 0.5f + tilesBackgroundDim.z * 0.5f);
		}
	}
}
