/*
 * Game view contract that shows tutorial text and raises an event when tutorial visibility
 * changes.
 */
using System;


namespace DominoRun.Gui.Game
{
	public interface IGameViewModel
	{
		event Action<bool> TutorialVisibilityChanged;

		void ShowTutorialText(string tutorialText);
	}
}
