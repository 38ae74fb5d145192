/*
 * Page navigation over registered entries. Entries are registered as instances or as types; a
 * type is instantiated on first use, which raises NavigationEntryAdded like a registered instance.
 * NavigateTo asks the target whether it may be reached, calls OnNavigatingFrom/OnNavigatingTo at
 * once and OnNavigatedFrom/OnNavigatedTo when the transition time has passed in Update, which then
 * makes the target Current. The stack holds the way taken, so GoBack returns along it; reaching a
 * page already on the stack cuts the stack back to it. Update also drives the current page.
 */
using System;
using System.Collections.Generic;

namespace Taldaza.Unity
{
    public abstract class BaseNavigationService<TEntry> : INavigationService<TEntry> where TEntry : class, INavigationEntry
    {
        /// <summary>
        /// Entries registered or created as instances live here. TryGet looks here first, so a
        /// type-registered key is instantiated only once.
        /// </summary>
        private readonly Dictionary<string, TEntry> _registeredNavigationEntries = new Dictionary<string, TEntry>();
        /// <summary>
        /// Types waiting to be instantiated on first lookup; a key stays here after its entry has
        /// been created.
        /// </summary>
        private readonly Dictionary<string, Type> _registeredNavigationTypes = new Dictionary<string, Type>();
        /// <summary>
        /// The last element is the target of the latest navigation, and index 0 is the first page
        /// reached since the last Clear.
        /// </summary>
        private readonly List<TEntry> _navigationStack = new List<TEntry>();

        /// <summary>
        /// Non-null while a transition has begun but not yet finished; IsInTransition reads it.
        /// </summary>
        private NavigationContext _transitionContext;
        private float _remainingTransitionTime;

        public event EventHandler<NavigationEntryAddedEventArgs<TEntry>> NavigationEntryAdded;

        public Dictionary<string, TEntry> RegisteredNavigationEntries { get { return _registeredNavigationEntries; } }

        public List<TEntry> NavigationStack { get { return _navigationStack; } }

        public TEntry Current { get; private set; }

        public TEntry From { get; private set; }

        public TEntry To { get; private set; }

        public bool IsInTransition { get { return _transitionContext != null; } }

        /// <summary>
        /// Needs two entries, because GoBack drops the top entry and moves to the one below it.
        /// </summary>
        public bool CanGoBack { get { return _navigationStack.Count > 1; } }

        public TEntry Get(string key)
        {
            var entry = TryGet(key);
            if (entry == null)
                throw new KeyNotFoundException(key + " isn't a registered navigation entry.");

            return entry;
        }

        public T Get<T>(string key) where T : class, TEntry, new()
        {
            // The as cast gives null, rather than throwing, when the entry is not a T.
            return Get(key) as T;
        }

        public TEntry TryGet(string key)
        {
            TEntry entry;
            TryGet(key, out entry);
            return entry;
        }

        public bool TryGet(string key, out TEntry entry)
        {
            if (_registeredNavigationEntries.TryGetValue(key, out entry))
                return true;

            Type type;
            if (!_registeredNavigationTypes.TryGetValue(key, out type))
                return false;

            // The type needs a public parameterless constructor; an object that is not a TEntry
            // leads to the exception below.
            entry = Activator.CreateInstance(type) as TEntry;
            if (entry == null)
                throw new InvalidOperationException("Failed to instantiate navigation entry: " + type.Name);

            // Registering the new instance raises NavigationEntryAdded and stores it in the entry
            // dictionary for later lookups.
            Register(key, entry);
            return true;
        }

        /// <summary>
        /// Drops the stack and any pending transition without calling any navigation callbacks;
        /// registrations stay.
        /// </summary>
        public void Clear()
        {
            _navigationStack.Clear();
            _transitionContext = null;
            Current = null;
            From = null;
            To = null;
        }

        public bool NavigateTo(string name)
        {
            return NavigateTo(name, 0f);
        }

        public bool NavigateTo(TEntry navigationEntry)
        {
            return NavigateTo(navigationEntry, 0f);
        }

        public bool NavigateTo(string name, float transitionTime)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Cannot be null or empty.", "name");

            var navigationEntry = TryGet(name);
            if (navigationEntry == null)
            {
                UnityEngine.Debug.LogWarning(name + " isn't a registered navigation entry.");
                return false;
            }

            return NavigateTo(navigationEntry, transitionTime);
        }

        public bool NavigateTo(TEntry navigationEntry, float transitionTime)
        {
            if (navigationEntry == null)
                throw new ArgumentNullException("navigationEntry");

            // A pending transition is completed first so that Current is settled. Example: with A
            // to B still running, NavigateTo(C) first finishes into B, then starts B to C.
            FinishTransition();

            // Navigating to the current entry is refused and changes nothing.
            if (navigationEntry == Current) return false;

            var navigationContext = new NavigationContext(Current, navigationEntry);
            // The target may refuse; the stack is then left as it was.
            if (!navigationEntry.OnCanNavigateTo(navigationContext)) return false;

            // Example: stack [A, B, C] with target A gives index 0, and RemoveRange(1, 2) leaves
            // [A]; target D is new and gives [A, B, C, D].
            var index = _navigationStack.IndexOf(navigationEntry);
            if (index >= 0)
                _navigationStack.RemoveRange(index + 1, _navigationStack.Count - index - 1);
            else
                _navigationStack.Add(navigationEntry);

            BeginTransition(navigationContext, transitionTime);
            return true;
        }

        public void GoBack()
        {
            GoBack(0f);
        }

        public void GoBack(float transitionTime)
        {
            FinishTransition();

            // Unlike NavigateTo, GoBack does not ask the target's OnCanNavigateTo.
            if (!CanGoBack) return;

            _navigationStack.RemoveAt(_navigationStack.Count - 1);
            // Example: stack [A, B, C] with C current drops C and starts the move from C to B.
            BeginTransition(new NavigationContext(Current, _navigationStack[_navigationStack.Count - 1]), transitionTime);
        }

        public void Register(TEntry entry)
        {
            if (entry == null)
                throw new ArgumentNullException("entry");

            Register(entry.Key, entry);
        }

        public void Register(string key, TEntry entry)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentException("Cannot be null or empty.", "key");
            if (entry == null)
                throw new ArgumentNullException("entry");

            // Dictionary.Add throws for a key already held as an instance; the event fires only
            // after the entry is stored.
            _registeredNavigationEntries.Add(key, entry);

            if (NavigationEntryAdded != null)
                NavigationEntryAdded(this, new NavigationEntryAddedEventArgs<TEntry>(entry));
        }

        public void Register(string key, Type type)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentException("Cannot be null or empty.", "key");

            // The type is not checked here; a type that is not a TEntry fails only when TryGet
            // instantiates it.
            _registeredNavigationTypes.Add(key, type);
        }

        public void Register<T>(string key) where T : class, TEntry, new()
        {
            Register(key, typeof(T));
        }

        public void Unregister(string key)
        {
            // Both kinds of registration are removed; an entry still on the stack or set as
            // Current stays there.
            _registeredNavigationEntries.Remove(key);
            _registeredNavigationTypes.Remove(key);
        }

        public void Start()
        {
        }

        public void Update(float deltaTime)
        {
            if (IsInTransition)
            {
                // Example: a 0.5 transition with frames of 0.3 leaves 0.2, then −0.1, which
                // finishes it on the second frame.
                _remainingTransitionTime -= deltaTime;
                if (_remainingTransitionTime <= 0f)
                    FinishTransition();
            }

            // Runs after the countdown, so an entry made Current in this call gets its first
            // OnUpdate in the same frame.
            if (Current != null)
                Current.OnUpdate(deltaTime);
        }

        public void FixedUpdate(float deltaTime)
        {
        }

        public void LateUpdate(float deltaTime)
        {
        }

        private void BeginTransition(NavigationContext navigationContext, float transitionTime)
        {
            // From is null on the first navigation, when nothing is Current. From and To keep
            // their values after the transition until the next one or Clear.
            From = navigationContext.From as TEntry;
            To = navigationContext.To as TEntry;

            if (From != null)
                From.OnNavigatingFrom(navigationContext);
            To.OnNavigatingTo(navigationContext);

            _transitionContext = navigationContext;
            _remainingTransitionTime = transitionTime;

            // A zero or negative time finishes at once, so OnNavigatingTo and OnNavigatedTo run
            // back to back within the call.
            if (transitionTime <= 0f)
                FinishTransition();
        }

        private void FinishTransition()
        {
            if (_transitionContext == null) return;

            var navigationContext = _transitionContext;
            // The context is cleared before the callbacks, so a NavigateTo called from inside them
            // does not finish this transition a second time.
            _transitionContext = null;

            if (From != null)
                From.OnNavigatedFrom(navigationContext);

            // Current changes before OnNavigatedTo is called, so the target already sees itself as
            // Current.
            Current = To;
            To.OnNavigatedTo(navigationContext);
        }
    }
}
