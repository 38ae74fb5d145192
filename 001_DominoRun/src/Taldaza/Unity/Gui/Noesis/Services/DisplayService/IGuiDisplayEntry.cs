/*
 * Contract for a displayable GUI entry: a key, a displayed flag with a change event, and hooks for
 * showing, shown, closing, closed, update and input.
 */
using System;


namespace Taldaza.Unity.Gui.Noesis.Services.DisplayService
{
	public interface IGuiDisplayEntry
	{
		event EventHandler<IsDisplayedChangedEventArgs> IsDisplayedChanged;

		string Key
		{
			get;
		}
		bool IsDisplayed
		{
			get;
		}

		void OnShowing(GuiDisplayContext guiDisplayContext);
		void OnShown(GuiDisplayContext guiDisplayContext);
		void OnClosing();
		void OnClosed();
		void OnUpdate(float deltaTime);
		void OnHandleInput();
	}

	/// <summary>
	/// Adds Showing and Closing calls, with events that report when each one finishes.
	/// </summary>
	internal interface IGuiDisplayEntryInternal : IGuiDisplayEntry
	{
		event Action<IGuiDisplayEntry> ShowingFinished;
		event Action<IGuiDisplayEntry> ClosingFinished;

		void Showing(GuiDisplayContext guiDisplayContext);
		void Closing();
	}
}
