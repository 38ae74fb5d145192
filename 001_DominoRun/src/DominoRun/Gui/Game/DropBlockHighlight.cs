using DominoRun.Data;
using DominoRun.GameObjects;
using Noesis;

namespace DominoRun.Gui.Game
{
	/// <summary>
	/// Points at the platform the player is asked to drop the dragged block on.
	/// </summary>
	public class DropBlockHighlight : BaseHighlight
	{
		public DropBlockHighlight(HighlightManager highlightManager, GameObjectBehaviour attachedGameObject, Canvas parentCanvas)
			: base(highlightManager, attachedGameObject, parentCanvas)
		{
		}

		public override HighlightType HighlightType
		{
			get { return HighlightType.BlockDropHint; }
		}

		protected override string TemplateName
		{
			get { return "BlockDropTemplate"; }
		}
	}
}
