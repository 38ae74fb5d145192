/*
 * Tutorial action that applies a topple restriction to the game field's blocks, using the index,
 * RestrictionSelection and direction parsed into RestrictToppleActionProperties.
 */
using System;
using DominoRun.Gui.Game;
using Taldaza;

namespace DominoRun.Tutorials
{
    public class RestrictToppleAction : BaseAction
    {
        #region Construction and Destruction

        public RestrictToppleAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.RestrictToppleActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.RestrictTopple;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			var properties = this.GetProperties<Data.Embedded.RestrictToppleActionProperties>();
			// SolutionMoveAction makes this call with Direction.All and RestrictAll, and
			// SolutionToppleAction with a single direction and FreeThis.
			this.GameField.Blocks.RestrictTopple( properties.Index, properties.RestrictionSelection, properties.TargetDirection);
        }

        #endregion
    }
}
