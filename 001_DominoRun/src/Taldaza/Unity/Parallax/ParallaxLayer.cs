/*
 * Holds one parallax depth as a MonoBehaviour. Awake moves the child ParallaxElement components
 * onto a centre surface sized from the first element's sprite aspect, then has its
 * ParallaxSurfaceManager clone neighbours according to WrapMode. Auto-scrolling in Update and
 * ParallaxManager's calls to Scroll both shift every surface's local position. A surface that
 * passes 1.5 widths out jumps three widths, so a row of three tiles repeats endlessly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Taldaza.Unity.Parallax
{
	[Serializable]
	public class ParallaxLayer : MonoBehaviour
	{
		#region private Fields

		private readonly object _lockObject = new object();
		private readonly List<ParallaxElement> _elements = new List<ParallaxElement>();

		private ParallaxSurfaceManager _surfaceManager;
		
		private Vector2 _surfaceSize;
		private float _resetDistance;

		[SerializeField] private int _layer;

		#endregion
		#region "Public Fields "
		public WrapMode WrapMode = WrapMode.Horizontal;
		public StretchMode StretchMode;
		private float SurfaceScale = 1;
		public float SurfaceRatio = 1;

		[SerializeField] private int _gridColumns;
		[SerializeField] private int _gridRows = 1;
		private ParallaxElementManager _elementManager;

		public ScrollDirection AutoScrolling;
		public float AutoScrollingSpeed;
		public float ScrollingSpeedFactorX = 1;
		public float ScrollingSpeedFactorY = 1;
		
		public DisplayMode DisplayMode;


		#endregion

		#region Properties

		private ParallaxSurfaceManager SurfaceManager
		{
			get
			{
				if (_surfaceManager == null)
				{
					_surfaceManager = new ParallaxSurfaceManager(this);
				}
				return _surfaceManager;
			}
		}

		public Vector2 SurfaceSize
		{
			get { return _surfaceSize; }
			set
			{
				if (value != _surfaceSize)
				{
					_surfaceSize = value;
				}
			}
		}

		public int Layer
		{
			get { return _layer; }
			set { _layer = value; }
		}

		public int GridRows
		{
			get { return _gridRows; }
			set
			{
				if (value != _gridRows)
				{
					_gridRows = value;
				}
			}
		}

		public int GridColumns
		{
			get { return _gridColumns; }
			set
			{
				if (value != _gridColumns)
				{
					_gridColumns = value;
				}
			}
		}

		/// <summary>
		/// Double-checked lock: the inner null test stops two threads that both saw null from each
		/// building a manager.
		/// </summary>
		public ParallaxElementManager ElementManager
		{
			get
			{
				if (_elementManager == null)
				{
					lock (_lockObject)
					{
						if (_elementManager == null)
						{
							_elementManager = new ParallaxElementManager(this);
						}
					}
				}
				return _elementManager;
			}
		}
		#endregion

		void Awake()
		{
			PlaceElements();
		}

		public void PlaceElements()
		{
			var elements = GetComponentsInChildren<ParallaxElement>();

			// With no child elements there is no sprite to size the surface from, so no surface is
			// created or wrapped.
			if (elements.Length > 0)
			{
				PlaceElementsOnSurface(elements);
				// Wrapping must follow placement, because the copies are cloned from the centre
				// surface's GameObject and so carry its already-parented elements.
				SurfaceManager.SetWrapMode(WrapMode);
			}
		}

		void Update()
		{
			UpdateAutoScrolling();
		}

		public void FetchElements()
		{
			var elements = GetComponentsInChildren<ParallaxElement>();

			ElementManager.Clear();
			ElementManager.AddRange(elements.OrderBy(l=>l.Index));
		}

		public void AddElement(ParallaxElement element)
		{
			_elements.Add(element);
			var surface = SurfaceManager.GetSurface(SurfacePosition.Center);
		}

		public void Scroll(Vector3 velocity)
		{

			// The flags carry the sign and the vector holds only positive per-axis magnitudes:
			// velocity (-2, 1) with factors 0.5 and 1 scrolls Left|Up by (1, 1).
			var direction = ParallaxHelper.GetDirection(velocity);
			Scroll(direction, new Vector3(Mathf.Abs(velocity.x)*ScrollingSpeedFactorX, Mathf.Abs(velocity.y)*ScrollingSpeedFactorY, 0));
		}

		public void ResetPosition()
		{
			_resetDistance = (SingletonBehaviour<ParallaxManager>.Instance.Camera.transform.position - gameObject.transform.position).magnitude;
			_surfaceSize = ParallaxHelper.CalculateSurfaceSize(Camera.main, SingletonBehaviour<ParallaxManager>.Instance.MaxDistance,
				SurfaceRatio);
			foreach (var surface in SurfaceManager.GetSurfaces())
			{
				SurfaceManager.ResetSurface(surface);
			}
		}

		private void PlaceElementsOnSurface(IEnumerable<ParallaxElement> elements)
		{
			var surface = SurfaceManager.GetSurface(SurfacePosition.Center);
			var element = elements.FirstOrDefault();

			// A 1024x512 sprite rect gives a ratio of 2, so the surface is twice as wide as it is
			// tall.
			SurfaceRatio = element.Sprite.rect.width / element.Sprite.rect.height;
			surface.SurfaceRatio = SurfaceRatio;
			_surfaceSize = ParallaxHelper.CalculateSurfaceSize(Camera.main, gameObject, SurfaceRatio);

			foreach (var parallaxElement in elements)
			{
				parallaxElement.SetParent(surface.GameObject);
				parallaxElement.transform.localScale = new Vector3(1,1,1);
				parallaxElement.transform.localPosition = Vector3.zero;
				parallaxElement.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
		}

		private void UpdateAutoScrolling()
		{
			// Both a direction and a nonzero speed are needed; speed*deltaTime goes to both axes
			// and the flags decide which axes move.
			if (AutoScrolling == ScrollDirection.None || AutoScrollingSpeed == 0)
				return;

			Scroll(AutoScrolling, new Vector3(AutoScrollingSpeed * Time.deltaTime, AutoScrollingSpeed * Time.deltaTime, 0));
		}

		private void Scroll(ScrollDirection direction, Vector3 scrollDistance)
		{
			foreach (var surface in SurfaceManager.GetSurfaces())
			{
				var position = surface.GameObject.transform.localPosition;

				// Right takes precedence if both horizontal flags are set, and Up likewise takes
				// precedence over Down.
				if (direction.IsSet(ScrollDirection.Right))
				{
					position.x += scrollDistance.x;

					// Surfaces sit at -width, 0 and +width; once one passes 1.5 widths it jumps
					// three widths to the far end. With width 10, a surface at 15.2 moves to -14.8
					// and IndexX grows by 3.
					if (position.x > _surfaceSize.x * 1.5f)
					{
						position.x -= _surfaceSize.x * 3;
						surface.IndexX += 3;
					}
				}
				else if (direction.IsSet(ScrollDirection.Left))
				{
					position.x -= scrollDistance.x;

					if (position.x < -_surfaceSize.x * 1.5f)
					{
						position.x += _surfaceSize.x * 3;
						surface.IndexX -= 3;
					}
				}

				// Vertical motion has no wrap check, so y offsets keep accumulating.
				if (direction.IsSet(ScrollDirection.Up))
				{
					position.y += scrollDistance.y;
				}
				else if (direction.IsSet(ScrollDirection.Down))
				{
					position.y -= scrollDistance.y;
				}

				surface.GameObject.transform.localPosition = position;
			}
		}
	}
}
