/*
 * Carries the master, music, sound and GUI volume settings as integers in an analytics event,
 * exactly as passed in and with no range checks.
 */
using Taldaza.Unity.Services.Analytics;

namespace DominoRun.Analytics
{
	public class AudioOptionsSet : BaseAnalyticsEvent
	{
		public AudioOptionsSet(int masterVolume, int musicVolume, int soundVolume, int guiVolume)
		{
			MasterVolume = masterVolume;
			MusicVolume = musicVolume;
			SoundVolume = soundVolume;
			GuiVolume = guiVolume;
		}

		public int MasterVolume { get; private set; }
		public int MusicVolume { get; private set; }
		public int SoundVolume { get; private set; }
		public int GuiVolume { get; private set; }
	}
}
