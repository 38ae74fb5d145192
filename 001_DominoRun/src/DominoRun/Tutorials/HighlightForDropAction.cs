/*
 * Tutorial action that shows or hides the block drop hint at one game-field index. Both the index
 * and the on/off flag come from the HighlightActionProperties parsed by Init.
 */
using System;
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class HighlightForDropAction : BaseAction
    {
        #region Construction and Destruction

        public HighlightForDropAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.HighlightActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.HighlightForDrop;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			var properties = this.GetProperties<Data.Embedded.HighlightActionProperties>();
            // IsHighlighted false turns the highlight off, so the same action type both adds and
            // removes the drop hint.
            this.GameField.Highlighting.ShowHighlight(properties.Index, Data.HighlightType.BlockDropHint, properties.IsHighlighted);
        }

        #endregion
    }
}
