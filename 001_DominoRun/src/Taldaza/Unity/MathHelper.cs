using System;
using UnityEngine;

namespace Taldaza.Unity
{
	/// <summary>
	/// Maths on the engine's vectors and rectangles.
	/// </summary>
	public static class MathHelper
	{
		public static Vector2 CalculateCenter(Vector2 min, Vector2 max)
		{
			return (min + max) * 0.5f;
		}

		public static Vector2 CalculateCenter(this Rect rect)
		{
			return CalculateCenter(new Vector2(rect.xMin, rect.yMin), new Vector2(rect.xMax, rect.yMax));
		}

		/// <summary>
		/// Keeps the value within min and max.
		/// </summary>
		public static T Clamp<T>(T value, T min, T max) where T : IComparable<T>
		{
			return MathUtilities.Clamp(value, min, max);
		}
	}
}
