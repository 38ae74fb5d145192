/*
 * Reports how many levels were downloaded and their average rating as an analytics event.
 */
using Taldaza.Unity.Services.Analytics;

namespace DominoRun.Analytics
{
	public class LevelsDownloaded : BaseAnalyticsEvent
	{
		public LevelsDownloaded(int numberOfLevels, float averageRating)
		{
			NumberOfLevels = numberOfLevels;
			AverageRating = averageRating;
		}

		public int NumberOfLevels { get; private set; }
		public float AverageRating { get; private set; }
	}
}
