/*
 * Tutorial action identified by the RemoveHighlights type; it reads no settings, so it is built
 * with NullProperties.
 */
using Taldaza;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class RemoveHighlightsAction : BaseAction
    {
        public RemoveHighlightsAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.NullProperties(), gameField, gameViewModel)
        {
        }

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.RemoveHighlights;
            }
        }

        protected override void OnExecute(TutorialStep step, string parameters)
        {
        }
    }
}
