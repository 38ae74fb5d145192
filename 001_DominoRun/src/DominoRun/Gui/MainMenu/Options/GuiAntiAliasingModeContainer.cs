/*
 * Option list entry for one GUI anti-aliasing mode, keeping the mode and exposing its localized
 * label as Name.
 */
using Noesis;

using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.MainMenu.Options
{
	public class GuiAntiAliasingModeContainer
		: BaseContainer
	{
		#region Properties

		public AntialiasingMode AntiAliasingMode {get; private set;}

		/// <summary>
		/// Localized name of the anti-aliasing mode.
		/// </summary>
		#region Name

		private string _name;

		public string Name
		{
			get { return _name; }
			set
			{
				if (value != _name)
				{
					_name = value;
					NotifyPropertyChanged("Name");
				}
			}
		}

		#endregion // Name

		#endregion // Properties

		/// <summary>
		/// The localization key ends with the enum member's name from ToString, so every mode gets
		/// its own key.
		/// </summary>
		public GuiAntiAliasingModeContainer(ILocalizationService localizationService, AntialiasingMode antiAliasingMode)
			: base(localizationService, "Options_Video_GuiAA_Mode_" + antiAliasingMode.ToString())
		{
			AntiAliasingMode = antiAliasingMode;
		}

		#region Methods

		#region Overrides of BaseContainer

		protected override void OnUpdateLocalization()
		{
			// Refreshes Name from that key; unchanged text raises no change notification.
			Name = Localization.Localize(LocalizationKey);
		}

		#endregion // Overrides of BaseContainer

		#endregion
	}
}
