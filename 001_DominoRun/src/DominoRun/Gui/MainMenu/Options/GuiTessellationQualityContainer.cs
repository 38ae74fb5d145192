/*
 * Option list entry for one GUI tessellation quality, keeping the value and exposing its localized
 * label as Name.
 */
using Noesis;

using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.MainMenu.Options
{
	public class GuiTessellationQualityContainer
		: BaseContainer
	{
		#region Properties

		public TessellationQuality TessellationQuality {get; private set;}

		/// <summary>
		/// Localized name of the tessellation quality.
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
		/// The key is the prefix followed by the enum member's name from ToString, so every quality
		/// value gets its own key.
		/// </summary>
		public GuiTessellationQualityContainer(ILocalizationService localizationService, TessellationQuality tessellationQuality)
			: base(localizationService, "Options_Video_GuiTesselationQuality_" + tessellationQuality.ToString())
		{
			TessellationQuality = tessellationQuality;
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
