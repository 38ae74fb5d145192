/*
 * Pairs a GameObject with one of nine grid positions and derives grid indices from it. Column and
 * row each run from 0 to 2 starting at top-left, with Center at (1, 1). ParallaxLayer shifts
 * IndexX by 3 each time it wraps the surface horizontally.
 */
using UnityEngine;

namespace Taldaza.Unity.Parallax
{
	public class ParallaxSurface
	{
		public ParallaxSurface(SurfacePosition surfacePosition, GameObject gameObject)
		{
			SurfacePosition = surfacePosition;
			GameObject = gameObject;
			CalculateIndex();
		}

		public int IndexX { get; set; }
		public int IndexY { get; set; }

		public SurfacePosition SurfacePosition { get; set; }
		public float SurfaceRatio { get; set; }
		public GameObject GameObject { get; set; }

		/// <summary>
		/// A position outside the nine cases leaves both indices at 0, the same as TopLeft.
		/// </summary>
		private void CalculateIndex()
		{
			if (SurfacePosition == SurfacePosition.TopLeft)
			{
				SetIndex(0, 0);
			}
			else if (SurfacePosition == SurfacePosition.Top)
			{
				SetIndex(1, 0);
			}
			else if (SurfacePosition == SurfacePosition.TopRight)
			{
				SetIndex(2, 0);
			}
			else if (SurfacePosition == SurfacePosition.CenterLeft)
			{
				SetIndex(0, 1);
			}
			else if (SurfacePosition == SurfacePosition.Center)
			{
				SetIndex(1, 1);
			}
			else if (SurfacePosition == SurfacePosition.CenterRight)
			{
				SetIndex(2, 1);
			}
			else if (SurfacePosition == SurfacePosition.BottomLeft)
			{
				SetIndex(0, 2);
			}
			else if (SurfacePosition == SurfacePosition.Bottom)
			{
				SetIndex(1, 2);
			}
			else if (SurfacePosition == SurfacePosition.BottomRight)
			{
				SetIndex(2, 2);
			}
		}

		private void SetIndex(int indexX, int indexY)
		{
			IndexX = indexX;
			IndexY = indexY;
		}
	}
}
