/*
 * Tutorial action for one move step of a shown solution. It applies drag restrictions at the
 * source block and highlights where to pick it up and where to drop it. On the first move it also
 * shows the instruction text and applies RestrictAll for topple and selection at Index.Zero, with
 * Direction.All for topple.
 */
using System;
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class SolutionMoveAction : BaseAction
    {
        #region Construction and Destruction

        public SolutionMoveAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.SolutionMoveActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.SolutionMove;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			var properties = this.GetProperties<Data.Embedded.SolutionMoveActionProperties>();

			// Only the first move shows the text and sets the topple and selection restrictions;
			// later moves skip this block and only change drag and highlights.
			if( properties.IsFirstMove )
			{
                this.GameViewModel.ShowTutorialText("Solutions_MoveHighlightedBlockToPlatform");
                this.GameField.Blocks.RestrictTopple(Data.Index.Zero, Data.RestrictionSelection.RestrictAll, Data.Direction.All);
                this.GameField.Blocks.RestrictSelection(Data.Index.Zero, Data.RestrictionSelection.RestrictAll);
			}

			// Two drag calls run for the same source index in this order: RestrictAllBut, then
			// FreeThis.
			this.GameField.Blocks.RestrictDrag( properties.SourceIndex, Data.RestrictionSelection.RestrictAllBut );
			this.GameField.Blocks.RestrictDrag( properties.SourceIndex, Data.RestrictionSelection.FreeThis );
			
            this.GameField.Highlighting.ShowHighlight(properties.SourceIndex, Data.HighlightType.BlockPickupHint, true);
			this.GameField.Highlighting.ShowHighlight(properties.TargetIndex, Data.HighlightType.BlockDropHint, true);

        }

        #endregion
    }
}
