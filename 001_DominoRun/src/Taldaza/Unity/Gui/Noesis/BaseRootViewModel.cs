/*
 * Root view model that, after OnPostInit fetches the display, navigation and localization
 * services, registers screen and navigation controls and adds each one to Panel. Controls
 * registered by type are tracked by key in a pending list until the service reports that entry
 * added. Controls that are already built are registered and added at once. Subclasses register
 * entries in OnBeginPostInit or OnEndPostInit, which run after the services are set. Panel must be
 * assigned before any control is added.
 */
using System;
using System.Collections.Generic;
using Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;

namespace Taldaza.Unity.Gui.Noesis
{
    public class BaseRootViewModel : BaseViewModel
    {
        /// <summary>
        /// Each list holds keys registered by type whose controls have not yet reached the panel. A
        /// list is null when nothing is pending, which also means its handler is unsubscribed.
        /// </summary>
        private List<string> _pendingRegisteredDisplayEntries;
        private List<string> _pendingRegisteredNavigationEntries;

        public BaseRootViewModel()
        {

        }

        protected IGuiDisplayService GuiDisplayService { get; set; }

        protected IGuiNavigationService GuiNavigationService { get; set; }

        protected ILocalizationService Localization { get; set; }

        public Panel Panel { get; set; }

        /// <summary>
        /// This must run before any Register or Add call, since those calls use the services set
        /// here.
        /// </summary>
        public virtual void OnPostInit()
        {
            GuiDisplayService = Singleton<ServiceManager>.Instance.Resolve<IGuiDisplayService>();
            GuiNavigationService = Singleton<ServiceManager>.Instance.Resolve<IGuiNavigationService>();
            Localization = Singleton<ServiceManager>.Instance.Resolve<ILocalizationService>();
            Localization.DictionaryChanged += Localization_DictionaryChanged;

            OnBeginPostInit();
            OnEndPostInit();
        }

        protected virtual void OnBeginPostInit()
        {

        }

        protected virtual void OnEndPostInit()
        {

        }

        protected void RegisterDisplayEntry<T>(string key) where T : DisplayUserControl, new()
        {
            GuiDisplayService.Register<T>(key);

            // If it's the first time this method is called
            if (_pendingRegisteredDisplayEntries == null)
            {
                // The handler is subscribed only when a pending list is created, so it is attached
                // at most once at a time.
                _pendingRegisteredDisplayEntries = new List<string>();
                GuiDisplayService.DisplayEntryAdded += GuiDisplayService_DisplayEntryAdded;
            }

            // A key registered twice is listed twice and needs two added events to clear.
            _pendingRegisteredDisplayEntries.Add(key);
        }

        /// <summary>
        /// This skips the pending list: the given instance is registered and added to the panel
        /// right away.
        /// </summary>
        protected void AddDisplayEntry(DisplayUserControl userControl)
        {
            GuiDisplayService.Register(userControl.Key, userControl);
            OnDisplayUserControlAdded(userControl);
        }

        protected void RegisterNavigationEntry<T>(string key) where T : NavigationUserControl, new()
        {
            GuiNavigationService.Register<T>(key);

            // If it's the first time this method is called
            if (_pendingRegisteredNavigationEntries == null)
            {
                _pendingRegisteredNavigationEntries = new List<string>();
                GuiNavigationService.NavigationEntryAdded += GuiNavigationService_NavigationEntryAdded;
            }

            _pendingRegisteredNavigationEntries.Add(key);
        }

        protected void AddNavigationEntry(NavigationUserControl userControl)
        {
            GuiNavigationService.Register(userControl.Key, userControl);
            OnNavigationUserControlAdded(userControl);
        }

        protected virtual void OnDisplayUserControlAdded(DisplayUserControl displayUserControl)
        {
            if (Panel == null)
            {
                throw new NullReferenceException("Panel is null.");
            }

            Panel.Children.Add(displayUserControl);
        }

        protected virtual void OnNavigationUserControlAdded(NavigationUserControl navigationUserControl)
        {
            if (Panel == null)
            {
                throw new NullReferenceException("Panel is null.");
            }

            Panel.Children.Add(navigationUserControl);
        }

        private void GuiDisplayService_DisplayEntryAdded(object sender, DisplayEntryAddedEventArgs<DisplayUserControl> e)
        {
            // Events for keys this model did not register are ignored, and Remove drops only one
            // occurrence. With keys a and b pending, adding a leaves [b] and puts a on the panel.
            // Adding b empties the list, which is then cleared and unsubscribed, so a later
            // registration starts over.
            if (!_pendingRegisteredDisplayEntries.Remove(e.DisplayEntry.Key)) return;

            OnDisplayUserControlAdded(e.DisplayEntry);

            // If all the entries are removed from the list
            // it means that they have been added
            if (_pendingRegisteredDisplayEntries.Count == 0)
            {
                _pendingRegisteredDisplayEntries = null;
                GuiDisplayService.DisplayEntryAdded -= GuiDisplayService_DisplayEntryAdded;
            }
        }

        private void GuiNavigationService_NavigationEntryAdded(object sender, NavigationEntryAddedEventArgs<NavigationUserControl> e)
        {
            // This uses the same pending-key handling as display entries, applied to the
            // navigation list.
            if (!_pendingRegisteredNavigationEntries.Remove(e.NavigationEntry.Key)) return;

            OnNavigationUserControlAdded(e.NavigationEntry);

            // If all the entries are removed from the list
            // it means that they have been added
            if (_pendingRegisteredNavigationEntries.Count == 0)
            {
                _pendingRegisteredNavigationEntries = null;
                GuiNavigationService.NavigationEntryAdded -= GuiNavigationService_NavigationEntryAdded;
            }
        }

        private void Localization_DictionaryChanged(LocalizationDictionary localizationDictionary)
        {
            if (localizationDictionary == null) return;

        }
    }
}
