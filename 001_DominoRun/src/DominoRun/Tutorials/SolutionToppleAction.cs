/*
 * Tutorial action for a topple step of a shown solution. It restricts dragging at Index.Zero,
 * frees selection and toppling in the parsed direction at one block, selects that block, and then
 * restricts selection there with RestrictAll. It finishes by showing the left or right instruction
 * text that matches the direction.
 */
using System;
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class SolutionToppleAction : BaseAction
    {
        #region Construction and Destruction

        public SolutionToppleAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.SolutionToppleActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.SolutionTopple;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
            var properties = this.GetProperties<Data.Embedded.SolutionToppleActionProperties>();

            this.GameField.Blocks.RestrictDrag(Data.Index.Zero, Data.RestrictionSelection.RestrictAll);

            // Selection at this index is freed before SelectBlock and restricted again with
            // RestrictAll right after it.
            this.GameField.Blocks.RestrictSelection(properties.Index, Data.RestrictionSelection.FreeThis);
            this.GameField.Blocks.RestrictTopple(properties.Index, Data.RestrictionSelection.FreeThis, properties.TargetDirection);

            this.GameField.Blocks.SelectBlock(properties.Index, true);
            this.GameField.Blocks.RestrictSelection(properties.Index, Data.RestrictionSelection.RestrictAll);

			// Only Left and Right show a text; any other direction, such as All, shows none.
			if( properties.TargetDirection == Data.Direction.Left )
                this.GameViewModel.ShowTutorialText("Solutions_ToppleHighlightedLeft");
			if( properties.TargetDirection == Data.Direction.Right)
                this.GameViewModel.ShowTutorialText("Solutions_ToppleHighlightedRight");
        }

        #endregion
    }
}
