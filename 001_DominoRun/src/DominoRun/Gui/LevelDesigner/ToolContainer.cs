/*
 * Level-designer entry for a single tool, keyed by its tool type name. ToolCategory and ToolType
 * forward to the wrapped tool. A localization update sets Name to the tool type, the placed block
 * type or the placed special-object type, depending on category. Block tools also get an image
 * brush, looked up once during construction.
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
	public class ToolContainer : BaseContainer
	{
		string _name;
		
		public ToolContainer(ILocalizationService localizationService, BaseTool tool) : base(localizationService, tool.ToolType.ToString())
		{
			Tool = tool;
			LoadImageResource();
		}
		
		public BaseTool Tool { get; private set; }
		public ToolCategory ToolCategory { get { return Tool.ToolCategory; } }
		public ToolType ToolType { get { return Tool.ToolType; } }
		
		public string Name
		{
			get { return _name; }
			set
			{ 
				if(value != _name)
				{
					_name = value;
					NotifyPropertyChanged("Name");
				}
			}
		}
		
		public ImageBrush ImageBrush { get; private set; }
		
		protected override void OnUpdateLocalization()
		{
			// Categories other than these three leave Name unchanged. Block and SpecialObject
			// tools are cast to their placing tool type, so a tool in those categories must be
			// that type.
			if(Tool.ToolCategory == ToolCategory.Standard)
			{
				Name = Tool.ToolType.ToString();
			}
			else if(Tool.ToolCategory == ToolCategory.Block)
			{
				Name = (Tool as PlaceBlockTool).BlockType.ToString();
			}
			else if(Tool.ToolCategory == ToolCategory.SpecialObject)
			{
				Name = (Tool as PlaceSpecialObjectTool).SpecialObjectType.ToString();
			}
		}
		
		private void LoadImageResource()
		{
			if(Tool.ToolCategory == ToolCategory.Block)
			{
				// The resource key is the fixed prefix followed by the block type's enum name;
				// tools in other categories keep a null brush.
				ImageBrush = ImageResources.Find("Help_Blocks_" + (Tool as PlaceBlockTool).BlockType);
			}
		}
	}
}
