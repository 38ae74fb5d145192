/*
 * Option list entry for one language, keeping the language key and exposing the text found under
 * the derived localization key as Name.
 */
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.MainMenu.Options
{
	public class LanguageContainer
		: BaseContainer
	{
		#region Properties

		public string LanguageKey {get; private set;}

		/// <summary>
		/// Name the language in the language it should be.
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
		/// A key of en, for example, is looked up as Options_Language_en.
		/// </summary>
		public LanguageContainer(ILocalizationService localizationService, string languageKey)
			: base(localizationService, "Options_Language_" + languageKey)
		{
			LanguageKey = languageKey;	
		}

		#region Methods

		#region Overrides of BaseContainer

		protected override void OnUpdateLocalization()
		{
			// Refreshes Name from that key; the setter notifies only when the text differs.
			Name = Localization.Localize(LocalizationKey);
		}

		#endregion // Overrides of BaseContainer

		#endregion
	}
}
