/*
 * Tutorial action that resumes the game field when executed; it reads no settings, so it is built
 * with NullProperties.
 */
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class ResumeGameAction : BaseAction
    {
        #region Construction and Destruction

        public ResumeGameAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.NullProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.ResumeGame;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
            // Paired with PauseGameAction, which calls PauseGame on the same game field.
            this.GameField.ResumeGame();
        }

        #endregion
    }
}
