/*
 * Tutorial action that shows or hides the block selection hint at one game-field index. The index
 * and the on/off flag come from the HighlightActionProperties parsed by Init.
 */
using System;
using DominoRun.Gui.Game;
using Taldaza;

namespace DominoRun.Tutorials
{
    public class HighlightBlockForSelectionAction : BaseAction
    {
        #region Construction and Destruction

        public HighlightBlockForSelectionAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.HighlightActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.HighlightBlockForSelection;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			var properties = this.GetProperties<Data.Embedded.HighlightActionProperties>();
            // IsHighlighted false turns the highlight off, so this one action type both adds and
            // removes the selection hint.
            this.GameField.Highlighting.ShowHighlight(properties.Index, Data.HighlightType.BlockSelectionHint, properties.IsHighlighted);
        }

        #endregion
    }
}
