using System;

namespace Taldaza
{
	/// <summary>
	/// Easing curves over a ratio from 0 to 1.
	/// </summary>
	public static class Easing
	{
		/// <summary>
		/// Starts fast and slows down towards 1. The ratio is kept within 0 and 1.
		/// </summary>
		public static float EaseOut(float ratio, EasingType type)
		{
			ratio = Math.Max(0f, Math.Min(1f, ratio));
			return 1f - EaseIn(1f - ratio, type);
		}

		private static float EaseIn(float ratio, EasingType type)
		{
			switch (type)
			{
				case EasingType.Step:
					return ratio < 0.5f ? 0f : 1f;
				case EasingType.Sine:
					return 1f - (float)Math.Cos(ratio * Math.PI / 2);
				case EasingType.Quadratic:
					return (float)Math.Pow(ratio, 2);
				case EasingType.Cubic:
					return (float)Math.Pow(ratio, 3);
				case EasingType.Quartic:
					return (float)Math.Pow(ratio, 4);
				case EasingType.Quintic:
					return (float)Math.Pow(ratio, 5);
				default:
					return ratio;
			}
		}
	}
}
