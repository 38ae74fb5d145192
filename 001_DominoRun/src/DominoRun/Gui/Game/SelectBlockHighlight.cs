using DominoRun.Data;
using DominoRun.GameObjects;
using Noesis;

namespace DominoRun.Gui.Game
{
	/// <summary>
	/// Points at the block the player is asked to select.
	/// </summary>
	public class SelectBlockHighlight : BaseHighlight
	{
		public SelectBlockHighlight(HighlightManager highlightManager, GameObjectBehaviour attachedGameObject, Canvas parentCanvas)
			: base(highlightManager, attachedGameObject, parentCanvas)
		{
		}

		public override HighlightType HighlightType
		{
			get { return HighlightType.BlockSelectionHint; }
		}

		protected override string TemplateName
		{
			get { return "BlockSelectionHintTemplate"; }
		}
	}
}
