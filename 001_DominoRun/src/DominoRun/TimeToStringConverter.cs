/*
 * Formats elapsed times as text, either from whole milliseconds or from float seconds.
 */
using System;
using UnityEngine;

namespace DominoRun
{
	static public class TimeToStringConverter
	{
		#region Methods

		/// <summary>
		/// Example: 3,723,450 ms becomes 3723 s and 450 ms, which is 1 h 2 min 3 s, printed as
		/// "01:02.03": hours, then minutes, then seconds after the dot. The milliseconds are not
		/// printed. A day or more adds a leading day count, so 90,061,000 ms gives "1 01:01.01".
		/// </summary>
		public static string ToTimeString(long totalMilliseconds)
		{
			var seconds = (int)(totalMilliseconds / 1000);
			var milliseconds = (int)(totalMilliseconds % 1000);
			var ts = new TimeSpan(0, 0, 0, seconds, milliseconds);

			if (ts.Days > 0)
			{
				return string.Format("{0} {1:00}:{2:00}.{3:00}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
			}
			return string.Format("{0:00}:{1:00}.{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
		}

		/// <summary>
		/// Example: 3725.5 s is at least an hour, giving "1:02:05.50", while 75.25 s gives
		/// "01:15.25". The last part is hundredths, truncated rather than rounded.
		/// </summary>
		public static string ToTimeString(this float time)
		{			
			if (time >= 3600) {
				return string.Format("{0}:{1:00}:{2:00}.{3:00}", Mathf.FloorToInt(time / 3600), Mathf.FloorToInt((time % 3600) / 60), Mathf.FloorToInt(time % 60), (int)((time - (int)time) * 100));
			} else {
				return string.Format("{0:00}:{1:00}.{2:00}", Mathf.FloorToInt(time / 60), Mathf.FloorToInt(time % 60), (int)((time - (int)time) * 100));
			}
		}


		#endregion
	}
}
