/*
 * Manages named GUI display entries: registers instances or types by key, shows them normally or
 * modally, closes them and forwards update and input calls. A type registered by key is
 * instantiated on its first show and then registered as an instance. Each shown entry gets a
 * private record with its context, close callback and dialog result, kept in a visible list and,
 * when modal, also on a stack. Entries implementing IGuiDisplayEntryInternal show and close
 * asynchronously and report completion through events; other entries finish within the same call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Taldaza.Unity.Gui.Noesis.Services.DisplayService
{
    public abstract class BaseGuiDisplayService<TEntry> : IGuiDisplayService<TEntry> where TEntry : class, IGuiDisplayEntry
    {
        /// <summary>
        /// Types by key are instantiated lazily in ShowInternal; instances by key are what Show,
        /// Close, Get and Toggle look up.
        /// </summary>
        protected readonly Dictionary<string, Type> _registeredDisplayTypes = new Dictionary<string, Type>();
        protected readonly Dictionary<string, TEntry> _registeredGuiDisplayEntries = new Dictionary<string, TEntry>();

        /// <summary>
        /// Records of entries shown and not yet finished closing, in show order; modal records are
        /// also on the stack, most recent on top.
        /// </summary>
        private readonly List<DisplayEntry> _visibleDisplayEntries = new List<DisplayEntry>();
        private readonly Stack<DisplayEntry> _modalDisplayEntries = new Stack<DisplayEntry>();

        public event EventHandler<DisplayEntryAddedEventArgs<TEntry>> DisplayEntryAdded;

        public TEntry ModalDisplayEntry
        {
            get { return _modalDisplayEntries.Count > 0 ? _modalDisplayEntries.Peek().GuiDisplayEntry : null; }
        }

        public bool IsModalDisplayEntryVisible { get { return _modalDisplayEntries.Count > 0; } }

        public void Register(TEntry displayEntry)
        {
            if (displayEntry == null)
                throw new ArgumentNullException("displayEntry");

            Register(displayEntry.Key, displayEntry);
        }

        public void Register(string key, TEntry displayEntry)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentException("Cannot be null or empty.", "key");

            if (displayEntry == null)
                throw new ArgumentNullException("displayEntry");

            // Dictionary.Add throws ArgumentException for a key already in use, so each key is
            // registered once; the event fires only for instance registrations, not for type
            // registrations.
            _registeredGuiDisplayEntries.Add(key, displayEntry);

            if (DisplayEntryAdded != null)
                DisplayEntryAdded(this, new DisplayEntryAddedEventArgs<TEntry>(displayEntry));
        }

        public void Register<T>(string key) where T : class, TEntry, new()
        {
            // The new() constraint guarantees a parameterless constructor for the later
            // Activator.CreateInstance call; the non-generic overload below does not check the
            // type.
            Register(key, typeof(T));
        }

        public void Register(string key, Type type)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentException("String cannot be null or empty.", "key");

            _registeredDisplayTypes.Add(key, type);
        }

        public bool Show(string name, bool isVisible)
        {
            // False routes to Close, so Show(name, false) returns false when the entry is unknown
            // or not displayed.
            if (isVisible) return Show(name);

            return Close(name);
        }

        public bool Show(string name)
        {
            return ShowInternal(name, false, null, null);
        }

        public bool Show(TEntry displayEntry)
        {
            return ShowInternal(displayEntry, false, null, null);
        }

        public bool ShowModal(string name)
        {
            return ShowInternal(name, true, null, null);
        }

        public bool ShowModal(TEntry displayEntry)
        {
            return ShowInternal(displayEntry, true, null, null);
        }

        public bool ShowModal(string name, object userData)
        {
            return ShowInternal(name, true, userData, null);
        }

        public bool ShowModal(TEntry displayEntry, object userData)
        {
            return ShowInternal(displayEntry, true, userData, null);
        }

        public bool ShowModal(string name, Action<DialogResult> dialogCloseCallback)
        {
            return ShowInternal(name, true, null, dialogCloseCallback);
        }

        public bool ShowModal(TEntry displayEntry, Action<DialogResult> dialogCloseCallback)
        {
            return ShowInternal(displayEntry, true, null, dialogCloseCallback);
        }

        public bool ShowModal(string name, object userData, Action<DialogResult> dialogCloseCallback)
        {
            return ShowInternal(name, true, userData, dialogCloseCallback);
        }

        public bool ShowModal(TEntry displayEntry, object userData, Action<DialogResult> dialogCloseCallback)
        {
            return ShowInternal(displayEntry, true, userData, dialogCloseCallback);
        }

        public bool Close(string name)
        {
            return Close(name, DialogResult.None);
        }

        public bool Close(string name, DialogResult dialogResult)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Cannot be null or empty.", "name");

            // Only instances are searched: a key registered as a type whose entry was never shown
            // returns false here.
            if (!_registeredGuiDisplayEntries.ContainsKey(name))
            {
                UnityEngine.Debug.Log("Key not found: " + name);
                return false;
            }

            var displayEntry = _registeredGuiDisplayEntries[name];

            return Close(displayEntry, dialogResult);
        }

        public bool Close(TEntry displayEntry)
        {
            return Close(displayEntry, DialogResult.None);
        }

        public bool Close(TEntry guiDisplayEntry, DialogResult dialogResult)
        {
            if (guiDisplayEntry == null)
                throw new ArgumentNullException("displayEntry");

            if (guiDisplayEntry.IsDisplayed == false) return false;

            var displayEntry = _visibleDisplayEntries.FirstOrDefault(de => de.GuiDisplayEntry == guiDisplayEntry);

            // The result is stored on the record first so FinishClose can pass it to the callback;
            // the method returns true once closing has started, not when it has finished.
            if (displayEntry != null) displayEntry.DialogResult = dialogResult;

            var guiDisplayEntryInternal = guiDisplayEntry as IGuiDisplayEntryInternal;

            if (guiDisplayEntryInternal != null)
            {
                // Subscribing before Closing() means completion is still caught if the entry
                // raises ClosingFinished during that call.
                guiDisplayEntryInternal.ClosingFinished += GuiDisplayEntryInternal_ClosingFinished;
                guiDisplayEntryInternal.Closing();
            }
            else
            {
                guiDisplayEntry.OnClosing();
                FinishClose(guiDisplayEntry);
            }

            return true;
        }

        public bool Toggle(string name)
        {
            var displayEntry = Get(name);

            // A known instance has its displayed state flipped; when Get returns null, for a
            // type-only or unknown key, Show(name) creates the entry or returns false.
            if (displayEntry != null)
                return Show(name, !displayEntry.IsDisplayed);

            return Show(name);
        }

        public TEntry Get(string viewName)
        {
            // A null viewName makes ContainsKey throw ArgumentNullException; an unknown name
            // returns null.
            if (_registeredGuiDisplayEntries.ContainsKey(viewName))
                return _registeredGuiDisplayEntries[viewName];

            return null;
        }

        public void Start()
        {
        }

        public void Update(float deltaTime)
        {
            // Iterates a copy so entries may open or close others during OnUpdate without
            // invalidating the enumeration of the list.
            foreach (var displayEntry in _visibleDisplayEntries.ToList())
                displayEntry.GuiDisplayEntry.OnUpdate(deltaTime);
        }

        public void FixedUpdate(float deltaTime)
        {
        }

        public void LateUpdate(float deltaTime)
        {
        }

        public void HandleInput()
        {
            // While any modal is visible only the topmost modal gets input; otherwise every
            // visible entry does, again over a copy of the list.
            if (IsModalDisplayEntryVisible)
            {
                ModalDisplayEntry.OnHandleInput();
            }
            else
            {
                foreach (var displayEntry in _visibleDisplayEntries.ToList())
                    displayEntry.GuiDisplayEntry.OnHandleInput();
            }
        }

        private bool ShowInternal(string name, bool isModal, object userData, Action<DialogResult> dialogCloseCallback)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Cannot be null or empty.", "name");

            TEntry displayEntry = null;

            if (_registeredGuiDisplayEntries.ContainsKey(name))
            {
                displayEntry = _registeredGuiDisplayEntries[name];
            }
            else
            {
                UnityEngine.Debug.Log(name + " isn't a registered display entry. Looking up registered display types now.");

                if (!_registeredDisplayTypes.ContainsKey(name))
                {
                    UnityEngine.Debug.LogWarning(name + " isn't a registered display type either.");
                    return false;
                }

                var displayEntryType = _registeredDisplayTypes[name];

                // The created entry is registered under its own Key, so later lookups by name
                // reach this instance only when Key equals name.
                displayEntry = Activator.CreateInstance(displayEntryType) as TEntry;

                if (displayEntry == null)
                    throw new InvalidOperationException("Failed to instantiate display entry: " + displayEntryType.Name);

                Register(displayEntry);
            }

            return ShowInternal(displayEntry, isModal, userData, dialogCloseCallback);
        }

        private bool ShowInternal(TEntry guiDisplayEntry, bool isModal, object userData, Action<DialogResult> dialogCloseCallback)
        {
            if (guiDisplayEntry == null)
                throw new ArgumentNullException("displayEntry");

            // An entry already displayed is not shown again, which keeps one record per entry in
            // the list.
            if (guiDisplayEntry.IsDisplayed) return false;

            var guiDisplayContext = new GuiDisplayContext(userData, isModal);
            var displayEntry = new DisplayEntry(guiDisplayEntry, guiDisplayContext, dialogCloseCallback);

            // The record is added, and pushed when modal, before the entry's show callbacks run,
            // so ModalDisplayEntry and the FinishShow lookup already see it.
            _visibleDisplayEntries.Add(displayEntry);

            if (isModal) _modalDisplayEntries.Push(displayEntry);

            var guiDisplayEntryInternal = guiDisplayEntry as IGuiDisplayEntryInternal;

            if (guiDisplayEntryInternal != null)
            {
                guiDisplayEntryInternal.ShowingFinished += GuiDisplayEntryInternal_ShowingFinished;
                guiDisplayEntryInternal.Showing(guiDisplayContext);
            }
            else
            {
                guiDisplayEntry.OnShowing(guiDisplayContext);
                FinishShow(guiDisplayEntry, guiDisplayContext);
            }

            return true;
        }

        private void FinishShow(IGuiDisplayEntry guiDisplayEntry)
        {
            // Recovers the context from the record; if the entry was closed before showing
            // finished, no record exists and OnShown is skipped.
            var displayEntry = _visibleDisplayEntries.FirstOrDefault(de => de.GuiDisplayEntry == guiDisplayEntry);

            if (displayEntry != null)
            {
                FinishShow(guiDisplayEntry, displayEntry.GuiDisplayContext);
            }
        }

        private void FinishShow(IGuiDisplayEntry guiDisplayEntry, GuiDisplayContext guiDisplayContext)
        {
            guiDisplayEntry.OnShown(guiDisplayContext);
        }

        private void FinishClose(IGuiDisplayEntry guiDisplayEntry)
        {
            // OnClosed runs before the record is removed, and the callback runs last, after the
            // list and stack are updated, so a callback may show another entry.
            guiDisplayEntry.OnClosed();

            var displayEntry = _visibleDisplayEntries.FirstOrDefault(de => de.GuiDisplayEntry == guiDisplayEntry);

            if (displayEntry != null)
            {
                _visibleDisplayEntries.Remove(displayEntry);

                if (displayEntry.IsModal)
                {
                    // Stack enumeration runs top to bottom, so the filtered list is reversed and
                    // pushed back to keep the order: closing B in a stack of C, B, A with C on top
                    // gives C, A, reversed A, C, pushed so C stays on top.
                    var others = _modalDisplayEntries.Where(de => de != displayEntry).Reverse().ToList();
                    _modalDisplayEntries.Clear();
                    others.ForEach(_modalDisplayEntries.Push);
                }

                if (displayEntry.DialogCloseCallback != null)
                    displayEntry.DialogCloseCallback(displayEntry.DialogResult);
            }
        }

        private void GuiDisplayEntryInternal_ShowingFinished(IGuiDisplayEntry guiDisplayEntry)
        {
            var guiDisplayEntryInternal = guiDisplayEntry as IGuiDisplayEntryInternal;

            // Each handler unsubscribes itself, so one Showing or Closing call leads to one
            // completion, and the next show or close subscribes again.
            if (guiDisplayEntryInternal != null)
                guiDisplayEntryInternal.ShowingFinished -= GuiDisplayEntryInternal_ShowingFinished;

            FinishShow(guiDisplayEntry);
        }

        private void GuiDisplayEntryInternal_ClosingFinished(IGuiDisplayEntry guiDisplayEntry)
        {
            var guiDisplayEntryInternal = guiDisplayEntry as IGuiDisplayEntryInternal;

            if (guiDisplayEntryInternal != null)
                guiDisplayEntryInternal.ClosingFinished -= GuiDisplayEntryInternal_ClosingFinished;

            FinishClose(guiDisplayEntry);
        }

        /// <summary>
        /// Pairs a shown entry with its context, close callback and dialog result; DialogResult
        /// keeps its default until Close sets it.
        /// </summary>
        private class DisplayEntry
        {
            public DisplayEntry(TEntry guiDisplayEntry, GuiDisplayContext guiDisplayContext, Action<DialogResult> dialogCloseCallback)
            {
                GuiDisplayEntry = guiDisplayEntry;
                GuiDisplayContext = guiDisplayContext;
                DialogCloseCallback = dialogCloseCallback;
            }

            public TEntry GuiDisplayEntry { get; private set; }

            public GuiDisplayContext GuiDisplayContext { get; private set; }

            public bool IsModal { get { return GuiDisplayContext.IsModal; } }

            public Action<DialogResult> DialogCloseCallback { get; private set; }

            public DialogResult DialogResult { get; set; }
        }
    }
}
