/*
 * Abstract base for level-designer entries backed by a tool; the tool's ToString() text is passed
 * to the base, and a bindable Name is exposed.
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
	public abstract class StandardToolContainer : BaseContainer
	{
		string _name;
		
		public StandardToolContainer(ILocalizationService localizationService, BaseTool tool) : base(localizationService, tool.ToString())
		{
		}
		
		public string Name
		{
			get { return _name; }
			set
			{ 
				// Notifies only on an actual change, so assigning the same text again does not
				// refresh bindings.
				if(value != _name)
				{
					_name = value;
					NotifyPropertyChanged("Name");
				}
			}
		}
	}
}
