/*
 * Records a tutorial outcome as an analytics event, with world and level as "W"/"L" strings and
 * the tutorial's ID and type name copied.
 */
using Taldaza.Unity.Services.Analytics;
using DominoRun.Data.Embedded;

namespace DominoRun.Analytics
{
	public class TutorialCompleted : BaseAnalyticsEvent
	{
		public TutorialCompleted(long world, long level, TutorialData tutorial, bool completed)
		{
			World = "W" + world;
			Level = "L" + level;
			// tutorial is dereferenced here, so it must not be null.
			TutorialID = tutorial.ID;
			TutorialType = tutorial.TutorialType.ToString();
			Completed = completed;
		}

		public string World { get; private set; }
		public string Level { get; private set; }
		public long TutorialID { get; private set; }
		public string TutorialType { get; private set; }
		public bool Completed { get; private set; }
	}
}
