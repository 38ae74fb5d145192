/*
 * Tutorial action that applies a drag restriction to the game field's blocks, using the index and
 * RestrictionSelection parsed into RestrictDragActionProperties by Init.
 */
using System;
using DominoRun.Gui.Game;
using Taldaza;

namespace DominoRun.Tutorials
{
    public class RestrictDragAction : BaseAction
    {
        #region Construction and Destruction

        public RestrictDragAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.RestrictDragActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.RestrictDrag;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			var properties = this.GetProperties<Data.Embedded.RestrictDragActionProperties>();
			// The selection mode decides how the index is treated; the modes used in these files
			// are RestrictAll, RestrictAllBut and FreeThis.
			this.GameField.Blocks.RestrictDrag( properties.Index, properties.RestrictionSelection );
        }

        #endregion
    }
}
