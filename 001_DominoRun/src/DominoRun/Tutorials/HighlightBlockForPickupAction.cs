/*
 * Tutorial action that shows or hides the block pickup hint at one game-field index. Both the
 * index and the on/off flag come from the HighlightActionProperties parsed by Init.
 */
using System;
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class HighlightBlockForPickupAction : BaseAction
    {
        #region Construction and Destruction

        public HighlightBlockForPickupAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.HighlightActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.HighlightBlockForPickup;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			var properties = this.GetProperties<Data.Embedded.HighlightActionProperties>();
            // IsHighlighted false turns the highlight off, so the same action type both adds and
            // removes the pickup hint.
            this.GameField.Highlighting.ShowHighlight(properties.Index, Data.HighlightType.BlockPickupHint, properties.IsHighlighted);
        }

        #endregion
    }
}
