/*
 * Carries the tooltip, extended-tooltip, aim-time-moves, fast-forward-button and vibration
 * toggles, plus the language string, unchanged in an analytics event.
 */
using Taldaza.Unity.Services.Analytics;

namespace DominoRun.Analytics
{
	public class GameOptionsSet : BaseAnalyticsEvent
	{
		/// <summary>
		/// The arguments map one-to-one and in order onto the read-only properties below, so
		/// swapping two bools would mislabel them without any error.
		/// </summary>
		public GameOptionsSet(
			bool showTooltips,
			bool showExtendedTooltips,
			bool showAimTimeMoves,
			bool showFastForwardButton,
			bool vibrations,
			string language)
		{
			ShowTooltips = showTooltips;
			ShowExtendedTooltips = showExtendedTooltips;
			ShowAimTimeMoves = showAimTimeMoves;
			ShowFastForwardButton = showFastForwardButton;
			Vibrations = vibrations;
			Language = language;
		}

		public bool ShowTooltips { get; private set; }
		public bool ShowExtendedTooltips { get; private set; }
		public bool ShowAimTimeMoves { get; private set; }
		public bool ShowFastForwardButton { get; private set; }
		public bool Vibrations { get; private set; }
		public string Language { get; private set; }
	}
}
