/*
 * Option list entry for one graphics quality setting, keeping its level and name and exposing its
 * localized label as Name.
 */
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.MainMenu.Options
{
	public class GraphicsQualityContainer
		: BaseContainer
	{
		#region Properties

		/// <summary>
		/// Quality level given at construction, kept unchanged for callers.
		/// </summary>
		public int    QualitySettingLevel {get; private set;}

		public string QualitySettingName  {get; private set;}

		/// <summary>
		/// Localized name of the graphics quality setting.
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
		/// The key is the prefix plus the setting name, so a name of High gives
		/// Options_Video_GraphicsQuality_High.
		/// </summary>
		public GraphicsQualityContainer(ILocalizationService localizationService, int qualitySettingLevel, string qualitySettingName)
			: base(localizationService, "Options_Video_GraphicsQuality_" + qualitySettingName)
		{
			QualitySettingLevel = qualitySettingLevel;
			QualitySettingName  = qualitySettingName;
		}

		#region Methods

		#region Overrides of BaseContainer

		protected override void OnUpdateLocalization()
		{
			// Resolves that key into Name; the setter notifies only when the text differs.
			Name = Localization.Localize(LocalizationKey);
		}

		#endregion // Overrides of BaseContainer

		#endregion
	}
}
