using DominoRun.Data;
using DominoRun.GameObjects;
using Noesis;

namespace DominoRun.Gui.Game
{
	/// <summary>
	/// Points at the block the player is asked to pick up and drag.
	/// </summary>
	public class PickupBlockHighlight : BaseHighlight
	{
		public PickupBlockHighlight(HighlightManager highlightManager, GameObjectBehaviour attachedGameObject, Canvas parentCanvas)
			: base(highlightManager, attachedGameObject, parentCanvas)
		{
		}

		public override HighlightType HighlightType
		{
			get { return HighlightType.BlockPickupHint; }
		}

		protected override string TemplateName
		{
			get { return "BlockPickupTemplate"; }
		}
	}
}
