/*
 * Base of every view. Once UserControl has loaded the XAML its [UserControlSource] names, it
 * becomes its own DataContext (views expose their commands and properties themselves), resolves
 * the display, navigation, localization and audio services, and then runs OnBeginPostInit,
 * OnFetchStoryboards and OnEndPostInit. The show and hide storyboards are looked up by the names subclasses give;
 * when its own run of the hide storyboard completes the control is no longer displayed. Views that host dialogs
 * of their own register them like the root view model does, but place them themselves in
 * OnDisplayUserControlAdded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using Taldaza.Unity.Services.Audio;

namespace Taldaza.Unity.Gui.Noesis
{
    public abstract class GuiUserControl : UserControl, INotifyPropertyChanged
    {
        private bool _isDisplayed;
        private List<string> _pendingRegisteredDisplayEntries;

        protected GuiUserControl()
        {
            DataContext = this;

            GuiDisplayService = Singleton<ServiceManager>.Instance.Resolve<IGuiDisplayService>();
            GuiNavigationService = Singleton<ServiceManager>.Instance.Resolve<IGuiNavigationService>();
            Localization = Singleton<ServiceManager>.Instance.Resolve<ILocalizationService>();
            AudioService = Singleton<ServiceManager>.Instance.Resolve<IAudioService>();
            Localization.DictionaryChanged += OnLocalizationChanged;

            OnBeginPostInit();
            OnFetchStoryboards();
            OnEndPostInit();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<IsDisplayedChangedEventArgs> IsDisplayedChanged;

        public abstract string Key { get; }

        public bool IsDisplayed
        {
            get { return _isDisplayed; }
            protected set
            {
                if (value == _isDisplayed) return;

                _isDisplayed = value;
                NotifyPropertyChanged("IsDisplayed");

                if (IsDisplayedChanged != null)
                    IsDisplayedChanged(this, new IsDisplayedChangedEventArgs(value));
            }
        }

        public Storyboard ShowStoryboard { get; private set; }

        public Storyboard HideStoryboard { get; private set; }

        protected virtual string ShowStoryboardName { get { return null; } }

        protected virtual string HideStoryboardName { get { return null; } }

        protected IGuiDisplayService GuiDisplayService { get; private set; }

        protected IGuiNavigationService GuiNavigationService { get; private set; }

        protected ILocalizationService Localization { get; private set; }

        protected IAudioService AudioService { get; private set; }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnBeginPostInit()
        {
        }

        protected virtual void OnEndPostInit()
        {
        }

        protected virtual void OnFetchStoryboards()
        {
            ShowStoryboard = FetchStoryboard(ShowStoryboardName);
            if (ShowStoryboard != null)
                ShowStoryboard.Completed += (sender, e) => OnShowStoryboardCompleted();

            // The hide storyboard runs inside one of its own: a view that begins the found one itself (to hide a dialog
            // while another is shown over it) doesn't end the display.
            var hideStoryboard = FetchStoryboard(HideStoryboardName);
            if (hideStoryboard != null)
            {
                HideStoryboard = new Storyboard { Children = { hideStoryboard } };
                HideStoryboard.Completed += (sender, e) => OnHideStoryboardCompleted();
            }
        }

        protected Storyboard FetchStoryboard(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;

            return TryFindResource(name) as Storyboard;
        }

        protected virtual void OnShowStoryboardCompleted()
        {
        }

        protected virtual void OnHideStoryboardCompleted()
        {
            IsDisplayed = false;
        }

        protected virtual void OnLocalizationChanged(LocalizationDictionary localizationDictionary)
        {
        }

        protected void RegisterDisplayEntry<T>(string key) where T : DisplayUserControl, new()
        {
            GuiDisplayService.Register<T>(key);

            if (_pendingRegisteredDisplayEntries == null)
            {
                _pendingRegisteredDisplayEntries = new List<string>();
                GuiDisplayService.DisplayEntryAdded += GuiDisplayService_DisplayEntryAdded;
            }

            _pendingRegisteredDisplayEntries.Add(key);
        }

        protected void AddDisplayEntry(DisplayUserControl userControl)
        {
            GuiDisplayService.Register(userControl.Key, userControl);
            OnDisplayUserControlAdded(userControl);
        }

        /// <summary>
        /// Places nothing: the view that registers a dialog decides where it goes.
        /// </summary>
        protected virtual void OnDisplayUserControlAdded(DisplayUserControl displayUserControl)
        {
        }

        private void GuiDisplayService_DisplayEntryAdded(object sender, DisplayEntryAddedEventArgs<DisplayUserControl> e)
        {
            if (!_pendingRegisteredDisplayEntries.Remove(e.DisplayEntry.Key)) return;

            OnDisplayUserControlAdded(e.DisplayEntry);

            if (_pendingRegisteredDisplayEntries.Count == 0)
            {
                _pendingRegisteredDisplayEntries = null;
                GuiDisplayService.DisplayEntryAdded -= GuiDisplayService_DisplayEntryAdded;
            }
        }
    }
}
