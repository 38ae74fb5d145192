/*
 * Tutorial action that clears both the pickup and the drop hint highlight at one index, which are
 * the two kinds SolutionMoveAction turns on.
 */
using System;
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class SolutionRemoveMoveHighlightAction : BaseAction
    {
        #region Construction and Destruction

        public SolutionRemoveMoveHighlightAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.SolutionRemoveMoveHighlightActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.SolutionRemoveMoveHighlight;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			var properties = this.GetProperties<Data.Embedded.SolutionRemoveMoveHighlightActionProperties>();

			// remove highlights
            this.GameField.Highlighting.ShowHighlight(properties.Index, Data.HighlightType.BlockPickupHint, false);
            // Both kinds are cleared at the same index, while SolutionMoveAction puts them on a
            // source and a target index; undoing one whole move therefore takes one execution for
            // each of those indices.
            this.GameField.Highlighting.ShowHighlight(properties.Index, Data.HighlightType.BlockDropHint, false);
        }

        #endregion
    }
}
