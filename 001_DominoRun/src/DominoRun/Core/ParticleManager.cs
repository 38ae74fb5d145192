/*
 * Keeps a particle effect spread across the camera view by running three copies of one prefab side
 * by side, at local x of -width, 0 and +width under this object. Load sizes the copies to the
 * visible surface and replaces any previous ones. Each frame, Update scrolls them, first by the
 * configured auto-scroll and then by the movement of FollowObject scaled by the speed factors. In
 * x, a copy that passes 1.5 widths is moved to the other end, so the three cover the span without
 * gaps. In y, scrolling only shifts them and does not wrap.
 */
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Parallax;
using UnityEngine;

namespace DominoRun.Core
{
	public class ParticleManager : SingletonBehaviour<ParticleManager>
	{
		public ScrollDirection AutoScrolling;
		public float AutoScrollingSpeed;

		public ParticleManager()
		{
		}

		GameObject _currentParticleSystemCenter;
		private GameObject _currentParticleSystemLeft;
		private GameObject _currentParticleSystemRight;

		Vector3 _previousPosition;

		public float ScrollingSpeedFactorX = 1;
		public float ScrollingSpeedFactorY = 1;

		float _sizeWidth;
		float _sizeHeight;

		private Transform _followObject;

		public Transform FollowObject
		{
			get { return _followObject; }
			set
			{
				// The start position is stored on assignment, so Update scrolls only by movement
				// after the object is set and not by its whole offset. Assigning the same
				// transform again keeps the old start position.
				if (value != _followObject)
				{
					_followObject = value;
					_previousPosition = FollowObject.position;
				}
			}
		}

	    public void UpdatePosition(Vector3 position)
	    {
	        // Lifts by half the surface height, so children at local y 0 sit half a height above
	        // the given point. LoadTheme passes the parallax manager's position here.
	        transform.position = position + Vector3.up*_sizeHeight*0.5f;
	    }

		public void Load(string prefab)
		{
			// Old copies are destroyed before the empty-prefab check, so Load with null or an
			// empty string just removes the effect.
			if (_currentParticleSystemCenter != null)
			{
				Destroy(_currentParticleSystemCenter);	
			}

			if (_currentParticleSystemLeft != null)
			{
				Destroy(_currentParticleSystemLeft);
			}

			if (_currentParticleSystemRight != null)
			{
				Destroy(_currentParticleSystemRight);
			}

			if (string.IsNullOrEmpty(prefab))
			{
				return;
			}

			// The surface size is measured only during Load, so a later aspect change takes effect
			// on the next Load. _sizeWidth is also the wrap width used by Scroll.
			var surfaceSize = ParallaxHelper.CalculateSurfaceSize(Camera.main, gameObject, Camera.main.aspect);
			_sizeWidth = surfaceSize.x;
			_sizeHeight = surfaceSize.y;

			_currentParticleSystemCenter = Instantiate(Resources.Load(prefab) as GameObject);
			_currentParticleSystemLeft = Instantiate(Resources.Load(prefab) as GameObject);
			_currentParticleSystemRight = Instantiate(Resources.Load(prefab) as GameObject);

			_currentParticleSystemCenter.transform.parent = transform;
			_currentParticleSystemCenter.transform.localPosition = new Vector3(0, 0, 0);

			var centerShape = _currentParticleSystemCenter.GetComponent<ParticleSystem>().shape;
			ApplyShapeSize(centerShape, _sizeWidth, _sizeHeight);

			_currentParticleSystemLeft.transform.parent = transform;
			_currentParticleSystemLeft.transform.localPosition = new Vector3(-_sizeWidth, 0, 0);
			var leftShape = _currentParticleSystemLeft.GetComponent<ParticleSystem>().shape;
			ApplyShapeSize(leftShape, _sizeWidth, _sizeHeight);

			_currentParticleSystemRight.transform.parent = transform;
			_currentParticleSystemRight.transform.localPosition = new Vector3(_sizeWidth, 0, 0);
			var rightShape = _currentParticleSystemRight.GetComponent<ParticleSystem>().shape;
            ApplyShapeSize(rightShape, _sizeWidth, _sizeHeight);
            // After the children are placed, the root is moved to the parallax manager's position,
            // and UpdatePosition later adds the half-height lift.
            transform.position = ParallaxManager.Instance.gameObject.transform.position;
		}

		public void Update()
		{
			UpdateAutoScrolling();

			if (FollowObject != null)
			{
				if (_previousPosition != FollowObject.position)
				{
					// d is the previous position minus the current one, so it points against the
					// follow object's movement. ParallaxHelper.GetDirection turns it into a
					// direction, and its size per axis is scaled: a move of 2 in x with factor 0.5
					// scrolls by 1.
					var d = _previousPosition - FollowObject.position;
					var dir = ParallaxHelper.GetDirection(d);
					Scroll(dir, new Vector3(Mathf.Abs(d.x) *ScrollingSpeedFactorX, Mathf.Abs(d.y)*ScrollingSpeedFactorY, 0));
					_previousPosition = FollowObject.position;
				}
			}
		}

		private void UpdateAutoScrolling()
		{
			// Nothing scrolls when the direction is None or the speed is 0. Otherwise the same
			// speed times frame time goes to both axes, and Scroll uses the direction flags to
			// choose which axes move.
			if ((AutoScrolling == ScrollDirection.None) || AutoScrollingSpeed == 0)
			{
				return;
			}

			Scroll(AutoScrolling, new Vector3(AutoScrollingSpeed*Time.deltaTime, AutoScrollingSpeed*Time.deltaTime, 0));
		}

		private void Scroll(ScrollDirection direction, Vector3 scrollDistance)
		{
			// Every child of this object is moved, not only the three copies.
			for (var index = 0; index < transform.childCount; index++)
			{
				var child = transform.transform.GetChild(index);
				Vector3 localPosition = child.localPosition;
				// The wrap width equals a copy's width. With width 10, a copy moving right past 15
				// jumps back by 30 to -15, so copies at -10, 0 and 10 keep cycling through the
				// same span.
				var displacement = _sizeWidth;


				// Right wins over Left and Up wins over Down when both flags are set. The x and y
				// axes are handled independently.
				if (direction.IsSet(ScrollDirection.Right))
				{
					localPosition.x += scrollDistance.x;
					if (localPosition.x > displacement*1.5f)
					{
						localPosition.x -= displacement*3f;
					}
				}
				else if (direction.IsSet(ScrollDirection.Left))
				{
					localPosition.x -= scrollDistance.x;
					if (localPosition.x < -displacement*1.5f)
					{
						localPosition.x += displacement*3f;
					}
				}

				if (direction.IsSet(ScrollDirection.Up))
				{
					localPosition.y += scrollDistance.y;
				}
				else if (direction.IsSet(ScrollDirection.Down))
				{
					localPosition.y -= scrollDistance.y;
				}

				child.localPosition = localPosition;
			}
		}

	    private void ApplyShapeSize(ParticleSystem.ShapeModule shape, float width, float height)
	    {
	        // The shape module is a struct, but its setters write through to the particle system.
	        // An edge gets half the width as radius so it spans the full width, a box gets width
	        // by height with zero depth, and other shape types keep the prefab's settings.
	        if (shape.shapeType == ParticleSystemShapeType.SingleSidedEdge)
	        {
	            shape.radius = width*0.5f;
	        }

	        if (shape.shapeType == ParticleSystemShapeType.Box)
	        {
	            shape.box = new Vector3(width, height, 0);
	        }
	    }
	}
}
