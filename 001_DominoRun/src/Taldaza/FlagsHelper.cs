/*
 * Works on any enum by converting values to long, doing the bit operation there and converting the
 * result back to the enum.
 */
using System;

namespace Taldaza
{
	/// <summary>
	/// Tests, sets and clears flags on enums.
	/// </summary>
	public static class FlagsHelper
	{
		public static bool IsSet<T>(this T flags, T flag) where T : struct, Enum
		{
			long flagValue = Convert.ToInt64(flag);
			// True only when every bit of flag is set; a flag of value zero always gives true.
			return (Convert.ToInt64(flags) & flagValue) == flagValue;
		}

		public static T Set<T>(this T flags, T flag) where T : struct, Enum
		{
			return (T)Enum.ToObject(typeof(T), Convert.ToInt64(flags) | Convert.ToInt64(flag));
		}

		public static T Unset<T>(this T flags, params T[] flagsToClear) where T : struct, Enum
		{
			long value = Convert.ToInt64(flags);
			foreach (T flag in flagsToClear)
			{
				// Each flag's bits are cleared in turn; with no flags passed, the value comes back
				// unchanged.
				value &= ~Convert.ToInt64(flag);
			}
			return (T)Enum.ToObject(typeof(T), value);
		}
	}
}
