/*
 * Tutorial action identified by the RemoveHint type; it reads no settings and, when executed,
 * writes a line to the Unity debug log.
 */
using Taldaza;
using DominoRun.Gui.Game;
using UnityEngine;

namespace DominoRun.Tutorials
{
    public class RemoveHintAction : BaseAction
    {
        #region Construction and Destruction

        public RemoveHintAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.NullProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.RemoveHint;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			Debug.Log( "ShowHintAction.OnExecute()" );
        }

        #endregion
    }
}
