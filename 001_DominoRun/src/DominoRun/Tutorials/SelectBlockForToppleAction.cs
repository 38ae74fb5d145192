/*
 * Tutorial action that sets a block's selection state and then restricts selection at that index.
 * It reuses HighlightActionProperties and reads IsHighlighted as the selection state to apply.
 */
using System;
using DominoRun.Gui.Game;
using Taldaza;

namespace DominoRun.Tutorials
{
    public class SelectBlockForToppleAction : BaseAction
    {
        #region Construction and Destruction

        public SelectBlockForToppleAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.HighlightActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.SelectBlockForTopple;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			var properties = this.GetProperties<Data.Embedded.HighlightActionProperties>();
            this.GameField.Blocks.SelectBlock(properties.Index, properties.IsHighlighted);
			// The selection is set first and restricted with RestrictAll only afterwards, the same
			// order that SolutionToppleAction uses.
			this.GameField.Blocks.RestrictSelection( properties.Index, Data.RestrictionSelection.RestrictAll );
        }

        #endregion
    }
}
