/*
 * Turns a per-frame velocity into scroll flags and a scalar speed, and computes the world size a
 * layer surface needs to fill the camera view at a given distance.
 */
using UnityEngine;

namespace Taldaza.Unity.Parallax
{
	public static class ParallaxHelper
	{
		public static ScrollDirection GetDirection(Vector3 velocity)
		{
			ScrollDirection direction = ScrollDirection.None;

			if (velocity.x > 0)
				direction = ScrollDirection.Right;
			else if (velocity.x < 0)
				direction = ScrollDirection.Left;

			// The vertical flag is OR-ed onto the horizontal one, so velocity (3, -2, 0) yields
			// Right|Down.
			if (velocity.y > 0)
				direction = FlagsHelper.Set(direction, ScrollDirection.Up);
			else if (velocity.y < 0)
				direction = FlagsHelper.Set(direction, ScrollDirection.Down);

			return direction;
		}

		public static float GetSpeed(Vector3 velocity)
		{
			// Returns the absolute x when x is nonzero and uses |y| only when x is zero, so (3,
			// -4) gives 3, not 5.
			if (velocity.x > 0)
				return velocity.x;
			if (velocity.x < 0)
				return -velocity.x;

			if (velocity.y > 0)
				return velocity.y;
			if (velocity.y < 0)
				return -velocity.y;
			
			return 0;
		}

		public static Vector3 CalculateSurfaceSize(Camera camera, GameObject layer, float contentRatio)
		{
			var distance = (camera.transform.position - layer.transform.position).magnitude;
			return CalculateSurfaceSize(camera, distance, contentRatio);
		}

		public static Vector3 CalculateSurfaceSize(Camera camera, float distance, float contentRatio)
		{
			if (camera.orthographic)
			{
				var min = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, distance));
				var max = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, distance));

				return new Vector3(max.x - min.x, max.y - min.y, 1);
			}
			
			// Divides by the cosine of the camera's x tilt and pads by 5%: at a 30° tilt, a
			// distance of 10 becomes about 12.12.
			distance = ((distance / Mathf.Cos(Camera.main.transform.rotation.eulerAngles.x * Mathf.Deg2Rad))*1.05f);
			
			var height = distance * 2 * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
			var width = height * contentRatio;

			return new Vector3(width, height, 1);
		}
	}
}
