/*
 * Tutorial action that applies a selection restriction to the game field's blocks, using the index
 * and RestrictionSelection parsed into RestrictSelectionActionProperties by Init.
 */
using System;
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class RestrictSelectionAction : BaseAction
    {
        #region Construction and Destruction

        public RestrictSelectionAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.RestrictSelectionActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.RestrictSelection;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			var properties = this.GetProperties<Data.Embedded.RestrictSelectionActionProperties>();
			// SelectBlockForToppleAction and the solution actions make this same call with fixed
			// modes; here the mode comes from the parsed properties.
			this.GameField.Blocks.RestrictSelection( properties.Index, properties.RestrictionSelection );
        }

        #endregion
    }
}
