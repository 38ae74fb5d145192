/*
 * Carries graphics quality, GUI tessellation quality and GUI anti-aliasing mode as strings, plus
 * the background and game-field particle toggles, in an analytics event.
 */
using Taldaza.Unity.Services.Analytics;

namespace DominoRun.Analytics
{
	public class VideoOptionsSet : BaseAnalyticsEvent
	{
		/// <summary>
		/// The three quality settings arrive as strings, so their spelling is whatever the caller
		/// passes; nothing here checks them.
		/// </summary>
		public VideoOptionsSet(string graphicsQuality, string guiTessellationQuality, string guiAntiAliasingMode, bool showBackgroundParticles, bool showGamefieldParticles)
		{
			GraphicsQuality = graphicsQuality;
			GuiTessellationQuality = guiTessellationQuality;
			GuiAntiAliasingMode = guiAntiAliasingMode;
			ShowBackgroundParticles = showBackgroundParticles;
			ShowGamefieldParticles = showGamefieldParticles;
		}

		public string GraphicsQuality { get; private set; }
		public string GuiTessellationQuality { get; private set; }
		public string GuiAntiAliasingMode { get; private set; }
		public bool ShowBackgroundParticles { get; private set; }
		public bool ShowGamefieldParticles { get; private set; }
	}
}
