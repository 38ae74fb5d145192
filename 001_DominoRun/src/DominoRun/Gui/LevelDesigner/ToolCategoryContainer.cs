/*
 * Level-designer list entry for one tool category, with the category's ToString() text passed to
 * the base as its key. On each localization update, LocalizationKey is copied into the bindable
 * Name.
 */
using Noesis;
using DominoRun.Data;
using DominoRun.Gui.LevelDesigner.Tools;
using Taldaza.Unity.Data;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.LevelDesigner
{
	public class ToolCategoryContainer : BaseContainer
	{
		string _name;
		
		/// <summary>
		/// ToolCategory is fixed here and has only a private setter afterwards.
		/// </summary>
		public ToolCategoryContainer(ILocalizationService localizationService, ToolCategory toolCategory) : base(localizationService, toolCategory.ToString())
		{
			ToolCategory = toolCategory;
		}
		
		public ToolCategory ToolCategory { get; private set; }
		
		public string Name
		{
			get { return _name; }
			set
			{ 
				// Skips the notification when the value is unchanged.
				if(value != _name)
				{
					_name = value;
					NotifyPropertyChanged("Name");
				}
			}
		}
		
		protected override void OnUpdateLocalization()
		{
			Name = LocalizationKey;
		}
	}
}
