/*
 * Base for pages managed by the navigation service. Navigating to a page marks it displayed and
 * starts its show storyboard; leaving it clears IsDisplayed only when no hide storyboard is set.
 * Escape always triggers GoBackCommand, which by default asks the navigation service to go back.
 * The command exists only after OnBeginPostInit has run.
 */
using System.Windows.Input;
using UnityEngine;

namespace Taldaza.Unity.Gui.Noesis.Services.NavigationService
{
    public abstract class NavigationUserControl : GuiUserControl, INavigationEntry
    {
        #region Properties

        public ICommand GoBackCommand { get; private set; }

        #endregion

        #region Constructors

        public NavigationUserControl()
        {
            IsDisplayed = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Asks the navigation service to go back to the previous page.
        /// </summary>
        public virtual void GoBack()
        {
            GuiNavigationService.GoBack();
        }

        #region INavigationEntry Members

        public virtual void OnNavigatingTo(NavigationContext navigationContext)
        {
            IsDisplayed = true;

            #region Starting State Storyboard

            if (ShowStoryboard != null)
                ShowStoryboard.Begin(this);

            #endregion
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatingFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
            if (HideStoryboard == null)
                IsDisplayed = false;
        }

        /// <summary>
        /// Is this page conditional and can it be navigated to?
        /// </summary>
        public virtual bool OnCanNavigateTo(NavigationContext navigationContext)
        {
            return true;
        }

        #endregion

        public virtual void OnUpdate(float deltaTime)
        {
        }

        public virtual void OnLateUpdate(float deltaTime)
        {
        }

        /// <summary>
        /// Unlike dialogs, pages handle Escape regardless of modality;
        /// GuiNavigationService.HandleInput calls this for the current page.
        /// </summary>
        public virtual void OnHandleInput()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                OnBackPressed();
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            GoBackCommand = new RelayCommand(OnGoBackCommand, OnCanGoBackCommand);
        }

        protected virtual void OnBackPressed()
        {
            GoBackCommand.ExecuteIfPossible();
        }

        protected virtual void OnGoBackCommand(object obj)
        {
            GoBack();
        }

        /// <summary>
        /// Always permits going back; override to return false on pages that must not be left
        /// through the back key or bound back buttons.
        /// </summary>
        protected virtual bool OnCanGoBackCommand(object obj)
        {
            return true;
        }

        #endregion
    }
}
