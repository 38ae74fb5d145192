/*
 * Records the name of an earned achievement, together with an associated number, as an analytics
 * event.
 */
using Taldaza.Unity.Services.Analytics;

namespace DominoRun.Analytics
{
	public class AchievementEarned : BaseAnalyticsEvent
	{
		public AchievementEarned(string achievement, long value)
		{
			Achievement = achievement;
			Value = value;
		}

		public string Achievement { get; private set; }
		public long Value { get; private set; }
	}
}
