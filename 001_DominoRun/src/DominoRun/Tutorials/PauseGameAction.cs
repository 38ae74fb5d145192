/*
 * Tutorial action that pauses the game field when executed; it reads no settings, so it is built
 * with NullProperties.
 */
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class PauseGameAction : BaseAction
    {
        #region Construction and Destruction

        public PauseGameAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.NullProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.PauseGame;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
            // Paired with ResumeGameAction, which calls ResumeGame on the same game field.
            this.GameField.PauseGame();
        }

        #endregion
    }
}
