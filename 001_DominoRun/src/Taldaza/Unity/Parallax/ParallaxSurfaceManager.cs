/*
 * Owns up to nine surface GameObjects for a single layer, keyed by grid position. GetSurface
 * creates a surface on first request, names it, parents it under the layer and places it one
 * surface size from the centre in the matching direction. SetWrapMode clones the centre surface
 * into the neighbours a wrap mode needs. ResetSurface puts a surface back in its grid slot and
 * stretches every element sprite to fill the surface size computed at the manager's MaxDistance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Taldaza.Unity.Parallax
{
	public class ParallaxSurfaceManager
	{
		private readonly ParallaxLayer _parallaxLayer;
		private readonly Dictionary<SurfacePosition, ParallaxSurface> _surfaces = new Dictionary<SurfacePosition, ParallaxSurface>();
		
		public ParallaxSurfaceManager(ParallaxLayer parallaxLayer)
		{
			_parallaxLayer = parallaxLayer;
		}
		
		public Vector2 SurfaceSize { get; set; }

		public ParallaxSurface GetSurface(SurfacePosition surfacePosition)
		{
			ParallaxSurface surface = null;

			if (!_surfaces.TryGetValue(surfacePosition, out surface))
			{
				// A missing position gets a fresh empty GameObject, and SetupSurface stores it so
				// later calls return the same surface.
				surface = new ParallaxSurface(surfacePosition, new GameObject());
				SetupSurface(surface, surfacePosition);
			}

			return surface;
		}

		public IEnumerable<ParallaxSurface> GetSurfaces()
		{
			// Yields the dictionary's live values lazily, so adding surfaces while a caller
			// iterates would break the enumeration.
			foreach (var surface in _surfaces.Values)
			{
				yield return surface;
			}
		}

		public void SetWrapMode(WrapMode wrapMode)
		{
			var surface = GetSurface(SurfacePosition.Center);

			// Both adds all eight neighbours to form a 3x3 grid; Horizontal adds only left and
			// right, which is the row that ParallaxLayer's wrap logic moves.
			if (wrapMode == WrapMode.Horizontal || wrapMode == WrapMode.Both)
			{
				DuplicateSurface(surface, SurfacePosition.CenterLeft);
				DuplicateSurface(surface, SurfacePosition.CenterRight);
			}
			if (wrapMode == WrapMode.Vertical || wrapMode == WrapMode.Both)
			{
				DuplicateSurface(surface, SurfacePosition.Top);
				DuplicateSurface(surface, SurfacePosition.Bottom);
			}

			if (wrapMode == WrapMode.Both)
			{
				DuplicateSurface(surface, SurfacePosition.TopLeft);
				DuplicateSurface(surface, SurfacePosition.TopRight);
				DuplicateSurface(surface, SurfacePosition.BottomLeft);
				DuplicateSurface(surface, SurfacePosition.BottomRight);
			}
		}

		public void DuplicateSurface(ParallaxSurface surface, SurfacePosition surfacePosition)
		{
			// Positions that already exist are left alone, so calling SetWrapMode twice creates no
			// extra copies.
			if (!_surfaces.ContainsKey(surfacePosition))
			{
				// Instantiate clones the centre GameObject together with its child elements, so
				// the neighbours show the same sprites.
				var copy = new ParallaxSurface(surfacePosition, GameObject.Instantiate(surface.GameObject));
				copy.SurfaceRatio = surface.SurfaceRatio;
				SetupSurface(copy, surfacePosition);
			}
		}

		public void ResetSurface(ParallaxSurface surface)
		{
			surface.GameObject.transform.localPosition = CalculateAndGetSurfacePosition(surface.SurfacePosition, surface.SurfaceRatio);
			var size = ParallaxHelper.CalculateSurfaceSize(Camera.main, SingletonBehaviour<ParallaxManager>.Instance.MaxDistance,
				_parallaxLayer.SurfaceRatio);
			var elements = surface.GameObject.GetComponentsInChildren<ParallaxElement>();
				
			foreach (var element in elements)
			{
				var spriteRenderer = element.gameObject.GetComponent<SpriteRenderer>();
				var x = spriteRenderer.sprite.bounds.extents.x*2;
				var y = spriteRenderer.sprite.bounds.extents.y*2;

				// Scale is the target size divided by the sprite size: a 20x10 surface and a
				// 4x2-unit sprite give a scale of (5, 5, 0).
				element.transform.localScale = new Vector3(size.x / x, size.y / y, 0);
			}
		}

		private void SetupSurface(ParallaxSurface surface, SurfacePosition surfacePosition)
		{
			surface.GameObject.name = "Surface " + surfacePosition;
			surface.GameObject.SetParent(_parallaxLayer);
			surface.GameObject.transform.localPosition = CalculateAndGetSurfacePosition(surfacePosition, surface.SurfaceRatio);
			surface.GameObject.transform.localEulerAngles = Vector3.zero;
			_surfaces[surfacePosition] = surface;
		}

		private Vector3 CalculateAndGetSurfacePosition(SurfacePosition surfacePosition, float ratio)
		{
			var size = ParallaxHelper.CalculateSurfaceSize(Camera.main, SingletonBehaviour<ParallaxManager>.Instance.MaxDistance, ratio);
			return GetSurfacePosition(surfacePosition, size);
		}

		private Vector3 CalculateAndGetSurfacePosition(SurfacePosition surfacePosition, Vector3 size)
		{
			return GetSurfacePosition(surfacePosition, size);
		}

		private static Vector3 GetSurfacePosition(SurfacePosition surfacePosition, Vector3 size)
		{
			if (surfacePosition == SurfacePosition.TopLeft)
			{
				// Offsets are one full surface size per step, so with size 20x10 TopLeft sits at
				// (-20, 10); Center and unknown positions land at the origin.
				return new Vector3(-size.x, size.y);
			}

			if (surfacePosition == SurfacePosition.Top)
			{
				return new Vector3(0, size.y);
			}

			if (surfacePosition == SurfacePosition.TopRight)
			{
				return new Vector3(size.x, size.y);
			}

			if (surfacePosition == SurfacePosition.CenterLeft)
			{
				return new Vector3(-size.x, 0);
			}

			if (surfacePosition == SurfacePosition.CenterRight)
			{
				return new Vector3(size.x, 0);
			}

			if (surfacePosition == SurfacePosition.BottomLeft)
			{
				return new Vector3(-size.x, -size.y);
			}

			if (surfacePosition == SurfacePosition.Bottom)
			{
				return new Vector3(0, -size.y);
			}

			if (surfacePosition == SurfacePosition.BottomRight)
			{
				return new Vector3(size.x, -size.y);
			}

			return Vector3.zero;
		}
	}
}
