/*
 * Tutorial action that writes a line to the Unity debug log and then shows the text from its
 * parsed ShowHintActionProperties through the game view model.
 */
using Taldaza;
using DominoRun.Gui.Game;
using UnityEngine;

namespace DominoRun.Tutorials
{
    public class ShowHintAction : BaseAction
    {
        #region Construction and Destruction

        public ShowHintAction(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.ShowHintActionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialActionType ActionType
        {
            get
            {
                return Data.TutorialActionType.ShowHint;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnExecute(TutorialStep step, string parameters)
        {
			Debug.Log( "ShowHintAction.OnExecute()" );
			var properties = this.GetProperties<Data.Embedded.ShowHintActionProperties>();
			// The text is passed as stored; the solution actions pass keys such as
			// "Solutions_ToppleHighlightedLeft" to the same method.
			GameViewModel.ShowTutorialText( properties.Text );
        }

        #endregion
    }
}
