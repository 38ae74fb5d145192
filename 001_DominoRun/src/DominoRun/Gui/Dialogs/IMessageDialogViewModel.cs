/*
 * Contract for a message dialog: an observable button collection, read-only visibility flags, and
 * a settable title and message.
 */
using System.Collections.ObjectModel;


namespace DominoRun.Gui.Dialogs
{
	public interface IMessageDialogViewModel
	{
		ObservableCollection<MessageDialogBaseButton> Buttons
		{
			get;
		}
		bool IsTitleVisible
		{
			get;
		}
		bool IsCloseButtonVisible
		{
			get;
		}
		bool AreDialogButtonsVisible
		{
			get;
		}
		string Title
		{
			get; set;
		}
		string Message
		{
			get; set;
		}
	}
}
