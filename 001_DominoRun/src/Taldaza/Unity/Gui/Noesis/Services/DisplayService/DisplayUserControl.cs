/*
 * Base for dialog controls hosted by a display service, shown either modal or modeless. The
 * service calls Showing and Closing. Each runs the matching On hook, which starts the optional
 * show or hide storyboard and plays a sound. ShowingFinished or ClosingFinished is then raised,
 * either at once when there is no storyboard or later when the storyboard completes. OnShown and
 * OnClosed play the second sound of each transition, and Close hands the entry back to the
 * service. Escape reaches CloseCommand only while the entry was last shown as modal, and
 * CloseCommand exists only after OnBeginPostInit has run.
 */
using System;
using Noesis;
using Taldaza.Unity.Gui.Noesis.Services;
using UnityEngine;

namespace Taldaza.Unity.Gui.Noesis.Services.DisplayService
{
    public abstract class DisplayUserControl : GuiUserControl, IGuiDisplayEntry, IGuiDisplayEntryInternal
    {
        #region Dependency Properties

        /// <summary>
        /// Sound names for the four transition points; the default empty string means nothing is
        /// played at that point.
        /// </summary>
        public static DependencyProperty ShowingSoundProperty = DependencyProperty.Register("ShowingSound", typeof (string), typeof (DisplayUserControl), new PropertyMetadata(string.Empty));
        public static DependencyProperty ShowSoundProperty = DependencyProperty.Register("ShowSound", typeof (string), typeof (DisplayUserControl), new PropertyMetadata(string.Empty));
        public static DependencyProperty ClosingSoundProperty = DependencyProperty.Register("ClosingSound", typeof (string), typeof (DisplayUserControl), new PropertyMetadata(string.Empty));
        public static DependencyProperty CloseSoundProperty = DependencyProperty.Register("CloseSound", typeof (string), typeof (DisplayUserControl), new PropertyMetadata(string.Empty));

        #endregion

        #region Properties

        public System.Windows.Input.ICommand CloseCommand { get; private set; }
        /// <summary>
        /// Copied from the display context in OnShowing, so it reflects the most recent show and is
        /// false before the first one.
        /// </summary>
        public bool IsModal { get; private set; }

        public string ShowingSound
        {
            get { return (string) GetValue(ShowingSoundProperty); }
            set { SetValue(ShowingSoundProperty, value); }
        }

        public string ShowSound
        {
            get { return (string) GetValue(ShowSoundProperty); }
            set { SetValue(ShowSoundProperty, value); }
        }

        public string ClosingSound
        {
            get { return (string) GetValue(ClosingSoundProperty); }
            set { SetValue(ClosingSoundProperty, value); }
        }

        public string CloseSound
        {
            get { return (string) GetValue(CloseSoundProperty); }
            set { SetValue(CloseSoundProperty, value); }
        }

        #endregion

        #region Events

        public event Action<IGuiDisplayEntry> ShowingFinished;
        public event Action<IGuiDisplayEntry> ClosingFinished;

        #endregion

        #region Constructors

        public DisplayUserControl()
        {
            IsDisplayed = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both Close overloads hand this entry to the display service to close.
        /// </summary>
        public void Close()
        {
            GuiDisplayService.Close(this);
        }

        public void Close(DialogResult dialogResult)
        {
            GuiDisplayService.Close(this, dialogResult);
        }

        #region IGuiDisplayEntry Members

        /// <summary>
        /// OnShowing runs first so the storyboard is started and state is set before completion is
        /// signalled. Without a show storyboard, ShowingFinished fires synchronously here;
        /// otherwise it is raised from OnShowStoryboardCompleted.
        /// </summary>
        public void Showing(GuiDisplayContext guiDisplayContext)
        {
            OnShowing(guiDisplayContext);

            if (ShowStoryboard == null)
                RaiseShowingFinished();
        }

        /// <summary>
        /// Mirror of Showing: with no hide storyboard, ClosingFinished fires right after OnClosing;
        /// otherwise it fires from OnHideStoryboardCompleted.
        /// </summary>
        public void Closing()
        {
            OnClosing();

            if (HideStoryboard == null)
                RaiseClosingFinished();
        }

        #endregion

        public virtual void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            this.BringToFront();

            IsDisplayed = true;
            IsModal = guiDisplayContext.IsModal;

            #region Starting State Storyboard

            if (ShowStoryboard != null)
                ShowStoryboard.Begin(this);

            #endregion

            if (!string.IsNullOrEmpty(ShowingSound))
                AudioService.Sound.PlayAndForget(ShowingSound);
        }

        public virtual void OnShown(GuiDisplayContext guiDisplayContext)
        {
            if (!string.IsNullOrEmpty(ShowSound))
                AudioService.Sound.PlayAndForget(ShowSound);
        }

        public virtual void OnClosing()
        {
            #region Ending State Storyboard

            if (HideStoryboard != null)
                HideStoryboard.Begin(this);

            #endregion

            if (!string.IsNullOrEmpty(ClosingSound))
                AudioService.Sound.PlayAndForget(ClosingSound);
        }

        /// <summary>
        /// With a hide storyboard this leaves IsDisplayed untouched; only the path without a
        /// storyboard clears it here.
        /// </summary>
        public virtual void OnClosed()
        {
            if (HideStoryboard == null)
                IsDisplayed = false;

            if (!string.IsNullOrEmpty(CloseSound))
                AudioService.Sound.PlayAndForget(CloseSound);
        }

        public virtual void OnUpdate(float deltaTime)
        {
        }

        public virtual void OnHandleInput()
        {
            // Only modal entries react to Escape, so a modeless entry stays open when the back key
            // is pressed.
            if (IsModal && Input.GetKeyDown(KeyCode.Escape))
                OnBackPressed();
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            // Bound buttons and the Escape path in OnBackPressed both go through this command, so
            // overriding OnCloseCommand or OnCanCloseCommand changes both.
            CloseCommand = new RelayCommand(OnCloseCommand, OnCanCloseCommand);
        }

        protected virtual void OnBackPressed()
        {
            CloseCommand.ExecuteIfPossible();
        }

        protected override void OnShowStoryboardCompleted()
        {
            base.OnShowStoryboardCompleted();

            RaiseShowingFinished();
        }

        protected override void OnHideStoryboardCompleted()
        {
            base.OnHideStoryboardCompleted();

            RaiseClosingFinished();
        }

        private void RaiseShowingFinished()
        {
            if (ShowingFinished != null)
                ShowingFinished(this);
        }

        private void RaiseClosingFinished()
        {
            if (ClosingFinished != null)
                ClosingFinished(this);
        }

        protected virtual void OnCloseCommand(object obj)
        {
            Close();
        }

        /// <summary>
        /// Always allows closing; override to return false while the entry must stay open.
        /// </summary>
        protected virtual bool OnCanCloseCommand(object obj)
        {
            return true;
        }

        #endregion

        #region Protected IGuiDisplayEntry Interface Explicit Implementations

        /// <summary>
        /// These explicit members expose the base IsDisplayed state and its change event through
        /// the entry interface.
        /// </summary>
        bool IGuiDisplayEntry.IsDisplayed
        {
            get { return IsDisplayed; }
        }

        event EventHandler<IsDisplayedChangedEventArgs> IGuiDisplayEntry.IsDisplayedChanged
        {
            add { IsDisplayedChanged += value; }
            remove { IsDisplayedChanged -= value; }
        }

        #endregion
    }
}
