/*
 * Connects the NoesisGUIPanel component on the same Unity object to a root view model and the GUI
 * services, and routes per-frame input to them. Awake subscribes to screen size changes, and Start
 * binds the root view model when RootViewModelObject is set and computes the GUI scale. Until a
 * view model is bound, either in Start or through the public SetRootViewModel, Update does
 * nothing. Once bound, each frame it hit-tests the mouse against the root panel and passes input
 * to the display service, then to the navigation service when no modal entry is involved.
 */
using System;
using System.Linq;
using Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using UnityEngine;

namespace Taldaza.Unity.Gui.Noesis
{
    public sealed class GuiBehaviour : SingletonBehaviour<GuiBehaviour>
    {
        private bool _isInitialized;
        private NoesisGUIPanel _noesisGUIPanel;

        private Panel _rootPanel;

        public NoesisGUIPanel NoesisGUIPanel
        {
            get
            {
                if (_noesisGUIPanel == null)
                    _noesisGUIPanel = GetComponent<NoesisGUIPanel>();
                return _noesisGUIPanel;
            }
        }

        public Panel RootPanel
        {
            get
            {
                // Looked up by the XAML name RootPanel inside the panel's content; while it is not
                // found the field stays null, so every access searches and logs again.
                if (_rootPanel == null)
                {
                    var root = GetRoot() as Panel;
                    if (root != null) _rootPanel = root.FindName("RootPanel") as Panel;
                    Debug.Log("Root-Panel found? " + (_rootPanel != null));
                }

                return _rootPanel;
            }
        }

        public BaseRootViewModel RootViewModel { get; set; }

        private IGuiDisplayService _displayService;

        public IGuiDisplayService DisplayService
        {
            get
            {
                // Resolved on first access and cached; a null result is not cached, so the next
                // access resolves again. The two service properties below work the same way.
                if (_displayService == null) _displayService = Singleton<ServiceManager>.Instance.Resolve<IGuiDisplayService>();

                return _displayService;
            }
        }

        private IGuiNavigationService _navigationService;

        public IGuiNavigationService NavigationService
        {
            get
            {
                if (_navigationService == null) _navigationService = Singleton<ServiceManager>.Instance.Resolve<IGuiNavigationService>();

                return _navigationService;
            }
        }

        private ILocalizationService _localizationService;

        public ILocalizationService LocalizationService
        {
            get
            {
                if (_localizationService == null) _localizationService = Singleton<ServiceManager>.Instance.Resolve<ILocalizationService>();

                return _localizationService;
            }
        }

        public bool IsMouseOverElement { get; private set; }

        public UnityEngine.Object RootViewModelObject;

        private void Awake()
        {
            var screenSizeObserver = SingletonBehaviour<ScreenSizeObserverBehaviour>.Instance;

            screenSizeObserver.ScreenSizeChanged += ScreenSizeObserver_ScreenSizeChanged;
        }

        private void Start()
        {
            // Without RootViewModelObject nothing is bound here, and the public SetRootViewModel
            // must be called before Update does any work.
            if (RootViewModelObject != null)
                SetRootViewModel();

            SetScreenSize(Screen.width, Screen.height);
        }

        private void Update()
        {
            if (!_isInitialized) return;

            if (RootPanel != null)
            {
                var mousePosition = Input.mousePosition;
                // Unity measures the mouse from the bottom-left corner and Noesis from the
                // top-left, so y is flipped: with a screen height of 1080, a Unity y of 1000
                // becomes 80.
                var mousePosition2D = new global::Noesis.Point(mousePosition.x, Screen.height - mousePosition.y);
                var hitTestResult = VisualTreeHelper.HitTest(RootPanel, mousePosition2D);

                IsMouseOverElement = hitTestResult.visualHit != null;
            }

            var wasModalDisplayEntryVisible = DisplayService.IsModalDisplayEntryVisible;
            DisplayService.HandleInput();

            // Navigation input runs only if no modal entry was visible before or after the display
            // service's input; on a frame where that input closes the last modal, the earlier
            // value is true and the current one false, so navigation is skipped.
            if (!DisplayService.IsModalDisplayEntryVisible &&
                wasModalDisplayEntryVisible == DisplayService.IsModalDisplayEntryVisible) NavigationService.HandleInput();
        }

        public void SetRootViewModel(BaseRootViewModel rootViewModel)
        {
            if (rootViewModel == null) throw new ArgumentNullException("rootViewModel");

            // After initialization this only replaces the property: the private overload returns
            // early, so the panel's DataContext and OnPostInit stay with the first view model.
            RootViewModel = rootViewModel;
            SetRootViewModel();
        }

        public void SetStyleFile(string styleFilename)
        {
            if (NoesisGUIPanel != null) NoesisGUIPanel._styleFile = styleFilename;
        }

        public void RegisterLanguageResource(string languageKey, string resourceDictionaryPath)
        {
            RegisterLanguageResource(languageKey, resourceDictionaryPath, false);
        }

        public void RegisterLanguageResource(string languageKey, string resourceDictionaryPath, bool isDefault)
        {
            LocalizationService.Add(languageKey, resourceDictionaryPath, isDefault);
        }

        public void SetActiveLanguage(string languageKey)
        {
            if (string.IsNullOrEmpty(languageKey) == false)
                LocalizationService.Activate(languageKey);
        }

        private FrameworkElement GetRoot()
        {
            return NoesisGUIPanel.GetContent();
        }

        private void SetRootViewModel()
        {
            Debug.Log("SetRootViewModel()");
            if (_isInitialized) return;

            if (RootViewModel == null)
            {
                if (RootViewModelObject != null)
                {
                    // Matches on the simple class name only and takes the first match; the
                    // object's name must equal the name of a BaseRootViewModel subclass with a
                    // parameterless constructor.
                    var rootViewModelType =
                        typeof(GuiBehaviour).GetAssembly().FindAllDerivedTypes<BaseRootViewModel>().FirstOrDefault(t => t.Name == RootViewModelObject.name);

                    if (rootViewModelType == null)
                        throw new InvalidOperationException(RootViewModelObject.name + " is an unknown type.");

                    var rootViewModelInstance = Activator.CreateInstance(rootViewModelType);

                    if (rootViewModelInstance == null)
                        throw new InvalidOperationException("Could not instantiate the following type: " + rootViewModelType.Name);

                    RootViewModel = rootViewModelInstance as BaseRootViewModel;
                }

                if (RootViewModel == null)
                    throw new NullReferenceException("RootViewModel is null");
            }

            // The panel is handed to the view model before OnPostInit so its setup can use it, and
            // DataContext is set afterwards; a missing RootPanel makes that assignment throw.
            RootViewModel.Panel = RootPanel;

            RootViewModel.OnPostInit();

            RootPanel.DataContext = RootViewModel;

            _isInitialized = true;
        }

        private void SetScreenSize(int width, int height)
        {
            // Recalculates the GUI scale through GuiScaleHelper, on start and on each screen size
            // change.
            GuiScaleHelper.CalculateScale();
        }

        private void ScreenSizeObserver_ScreenSizeChanged(int width, int height)
        {
            SetScreenSize(width, height);
        }
    }
}
