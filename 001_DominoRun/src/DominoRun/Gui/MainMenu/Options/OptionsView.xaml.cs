/*
 * Backs the options dialog. Each bindable option mirrors a field of the stored GameSettings. When
 * a setter sees a new value, it raises a change notification, writes the value into GameSettings,
 * applies it at once where there is a live target (audio volumes, active language, Unity quality
 * level, Noesis panel tessellation and antialiasing) and sets one of three group flags: gameplay,
 * audio or video. OnBeginPostInit resolves the analytics service, builds the choice lists and
 * loads the stored toggles and volumes. OnShowing reloads volumes, picks an entry for each unset
 * choice and clears the flags. OnClosing saves GameSettings once and sends one analytics event per
 * flagged group.
 */
using DominoRun.Analytics;
using DominoRun.Storages;
using Noesis;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;
using Taldaza;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Services.Analytics;
using Taldaza.Unity.Storage;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui;

namespace DominoRun.Gui.MainMenu.Options
{
    /// <summary>
    /// Interaction logic for OptionsView.xaml
    /// </summary>
    [UserControlSource("Assets/[Gui]/MainMenu/Options/OptionsView.xaml")]
    public class OptionsView : BaseDialogViewModel
    {
        #region Fields

        /// <summary>
        /// Resolved in OnBeginPostInit and used only by OnClosing to send the option events, so it
        /// is null until post-init has run.
        /// </summary>
        private IAnalyticsService _analyticsService;
        /// <summary>
        /// Backing fields for the bindable options. They are assigned only inside their property
        /// setters, which keeps the notification, the GameSettings write and the change flag
        /// together for every change.
        /// </summary>
        private bool _showTooltips;
        private bool _showExtendedTooltips;
        private bool _showAimMovesTime;
        private bool _showFastForwardButton;
        private bool _areVibrationsEnabled;
        /// <summary>
        /// The selection fields start null. OnShowing treats null as not chosen yet and fills them
        /// from storage, while a non-null selection is kept as it is when the dialog is shown
        /// again.
        /// </summary>
        private LanguageContainer _selectedLanguage;
        private int _masterVolume;
        private int _musicVolume;
        private int _soundVolume;
        private int _guiVolume;
        private GraphicsQualityContainer _selectedGraphicsQuality;
        private GuiTessellationQualityContainer _selectedGuiTessellationQuality;
        private GuiAntiAliasingModeContainer _selectedGuiAntiAliasingMode;
        private bool _showBackgroundParticles;
        private bool _showGamefieldParticles;

        #endregion //Fields


        #region Construction

        public OptionsView()
        {
        } //OptionsView

        #endregion //Construction


        #region Properties

        public override string Key
        {
            get
            {
                return ViewNames.Options;
            } //get
        } //Key

        /// <summary>
        /// True when any group has an edit not yet reported. OnClosing uses it to skip both the
        /// save and all analytics when the dialog was opened and closed with nothing changed.
        /// </summary>
        public bool HaveOptionsChanged
        {
            get
            {
                return (HaveGameOptionsChanged || HaveAudioOptionsChanged || HaveVideoOptionsChanged);
            } //get
        } //HaveOptionsChanged

        /// <summary>
        /// Set by the tooltip, aim moves time, fast forward, vibration and language setters.
        /// Cleared at the end of OnShowing and again by OnClosing after the gameplay event is sent.
        /// </summary>
        public bool HaveGameOptionsChanged { get; private set; }

        /// <summary>
        /// Set by the master, music, sound and GUI volume setters.
        /// </summary>
        public bool HaveAudioOptionsChanged { get; private set; }

        /// <summary>
        /// Set by the graphics quality, tessellation, antialiasing and particle setters.
        /// </summary>
        public bool HaveVideoOptionsChanged { get; private set; }

        public bool ShowTooltips
        {
            get
            {
                return _showTooltips;
            } //get
            set
            {
                // The equality guard makes assigning the current value a no-op: no notification,
                // no storage write, no change flag. Every option setter in this class follows the
                // same pattern.
                if (value != _showTooltips)
                {
                    _showTooltips = value;
                    NotifyPropertyChanged("ShowTooltips");
                    HaveGameOptionsChanged = true;
                    // The value goes into the in-memory GameSettings right away. The only Save
                    // call here is in OnClosing, so that is where it gets persisted.
                    UnityStorageSingleton<GameSettings>.Instance.ShowTooltips = value;
                } //if
            } //set
        } //ShowTooltips

        public bool ShowExtendedTooltips
        {
            get
            {
                return _showExtendedTooltips;
            } //get
            set
            {
                if (value != _showExtendedTooltips)
                {
                    _showExtendedTooltips = value;
                    NotifyPropertyChanged("ShowExtendedTooltips");
                    HaveGameOptionsChanged = true;
                    UnityStorageSingleton<GameSettings>.Instance.ShowExtendedTooltips = value;
                } //if
            } //set
        } //ShowExtendedTooltips

        public bool ShowAimMovesTime
        {
            get
            {
                return _showAimMovesTime;
            } //get
            set
            {
                if (value != _showAimMovesTime)
                {
                    _showAimMovesTime = value;
                    NotifyPropertyChanged("ShowAimMovesTime");
                    HaveGameOptionsChanged = true;
                    UnityStorageSingleton<GameSettings>.Instance.ShowAimMovesTime = value;
                } //if
            } //set
        } //ShowAimMovesTime

        public bool ShowFastForwardButton
        {
            get
            {
                return _showFastForwardButton;
            } //get
            set
            {
                if (value != _showFastForwardButton)
                {
                    _showFastForwardButton = value;
                    NotifyPropertyChanged("ShowFastForwardButton");
                    HaveGameOptionsChanged = true;
                    UnityStorageSingleton<GameSettings>.Instance.ShowFastForwardButton = value;
                } //if
            } //set
        } //ShowFastForwardButton

        public bool AreVibrationsEnabled
        {
            get
            {
                return _areVibrationsEnabled;
            } //get
            set
            {
                if (value != _areVibrationsEnabled)
                {
                    _areVibrationsEnabled = value;
                    NotifyPropertyChanged("AreVibrationsEnabled");
                    HaveGameOptionsChanged = true;
                    // Vibrations count toward the gameplay group, so they are reported in the
                    // GameOptionsSet event even though they are loaded under controls.
                    UnityStorageSingleton<GameSettings>.Instance.AreVibrationsEnabled = value;
                } //if
            } //set
        } //AreVibrationsEnabled

        /// <summary>
        /// Filled in OnBeginPostInit with the keys "en" and "de", in that order. The first entry is
        /// the fallback OnShowing uses when the stored key matches none.
        /// </summary>
        public ObservableCollection<LanguageContainer> Languages { get; private set; }

        public LanguageContainer SelectedLanguage
        {
            get
            {
                return _selectedLanguage;
            } //get
            set
            {
                if (value != _selectedLanguage)
                {
                    _selectedLanguage = value;
                    NotifyPropertyChanged("SelectedLanguage");

                    // Assigning null only clears the selection and notifies the binding. It sets
                    // no change flag, writes no key to storage and switches no language.
                    if(value != null)
                    {
                        HaveGameOptionsChanged = true;
                        UnityStorageSingleton<GameSettings>.Instance.SelectedLanguage = value.LanguageKey;
                        // When no localization service is present, only the stored key changes and
                        // the active language stays as it was.
                        if(Localization != null)
                        {
                            Localization.Activate(value.LanguageKey);
                        } //if
                    } //if
                } //if
            } //set
        } //SelectedLanguage

        public int MasterVolume
        {
            get
            {
                return _masterVolume;
            } //get
            set
            {
                // The int is stored and applied as given, with no clamping in this class. The same
                // value goes both to GameSettings and to AudioService.Volumes, so the live volume
                // follows the setting before anything is saved.
                if(value != _masterVolume)
                {
                    _masterVolume = value;
                    NotifyPropertyChanged("MasterVolume");
                    HaveAudioOptionsChanged = true;
                    UnityStorageSingleton<GameSettings>.Instance.MasterVolume = value;
                    AudioService.Volumes.MasterVolume = value;
                } //if
            } //set
        } //MasterVolume

        public int MusicVolume
        {
            get
            {
                return _musicVolume;
            } //get
            set
            {
                if (value != _musicVolume)
                {
                    _musicVolume = value;
                    NotifyPropertyChanged("MusicVolume");
                    HaveAudioOptionsChanged = true;
                    UnityStorageSingleton<GameSettings>.Instance.MusicVolume = value;
                    AudioService.Volumes.MusicVolume = value;
                } //if
            } //set
        } //MusicVolume

        public int SoundVolume
        {
            get
            {
                return _soundVolume;
            } //get
            set
            {
                if (value != _soundVolume)
                {
                    _soundVolume = value;
                    NotifyPropertyChanged("SoundVolume");
                    HaveAudioOptionsChanged = true;
                    UnityStorageSingleton<GameSettings>.Instance.SoundVolume = value;
                    AudioService.Volumes.SoundVolume = value;
                } //if
            } //set
        } //SoundVolume

        public int GuiVolume
        {
            get
            {
                return _guiVolume;
            } //get
            set
            {
                if (value != _guiVolume)
                {
                    _guiVolume = value;
                    NotifyPropertyChanged("GuiVolume");
                    HaveAudioOptionsChanged = true;
                    UnityStorageSingleton<GameSettings>.Instance.GuiVolume = value;
                    AudioService.Volumes.GuiVolume = value;
                } //if
            } //set
        } //GuiVolume

        /// <summary>
        /// One entry per configured Unity quality level, pairing index i with
        /// QualitySettings.names[i]. For example, three names yield levels 0, 1 and 2.
        /// </summary>
        public ObservableCollection<GraphicsQualityContainer> GraphicsQualities { get; private set; }

        public GraphicsQualityContainer SelectedGraphicsQuality
        {
            get
            {
                return _selectedGraphicsQuality;
            } //get
            set
            {
                if (value != _selectedGraphicsQuality)
                {
                    _selectedGraphicsQuality = value;
                    NotifyPropertyChanged("SelectedGraphicsQuality");

                    // A non-null choice stores the level index and applies it through
                    // QualitySettings.SetQualityLevel, so the new quality is in effect while the
                    // dialog is still open.
                    if(value != null)
                    {
                        HaveVideoOptionsChanged = true;
                        UnityStorageSingleton<GameSettings>.Instance.GraphicsQuality = value.QualitySettingLevel;
                        QualitySettings.SetQualityLevel(value.QualitySettingLevel);
                    } //if
                } //if
            } //set
        } //SelectedGraphicsQuality

        public ObservableCollection<GuiTessellationQualityContainer> GuiTessellationQualities { get; private set; }

        public GuiTessellationQualityContainer SelectedGuiTessellationQuality
        {
            get
            {
                return _selectedGuiTessellationQuality;
            } //get
            set
            {
                if (value != _selectedGuiTessellationQuality)
                {
                    _selectedGuiTessellationQuality = value;
                    NotifyPropertyChanged("SelectedGuiTessellationQuality");

                    if(value != null)
                    {
                        HaveVideoOptionsChanged = true;
                        // The enum is stored as its int value, and OnShowing restores by comparing
                        // against the same cast.
                        UnityStorageSingleton<GameSettings>.Instance.GuiTesselationQuality = (int) value.TessellationQuality;
                        // Applied directly to the Noesis panel held by the GuiBehaviour singleton,
                        // so the change shows without reopening the view.
                        Taldaza.Unity.SingletonBehaviour<Taldaza.Unity.Gui.Noesis.GuiBehaviour>.Instance.NoesisGUIPanel.TessellationQuality = value.TessellationQuality;
                    } //if
                } //if
            } //set
        } //SelectedGuiTessellationQuality

        public ObservableCollection<GuiAntiAliasingModeContainer> GuiAntiAliasingModes { get; private set; }

        public GuiAntiAliasingModeContainer SelectedGuiAntiAliasingMode
        {
            get
            {
                return _selectedGuiAntiAliasingMode;
            } //get
            set
            {
                if (value != _selectedGuiAntiAliasingMode)
                {
                    _selectedGuiAntiAliasingMode = value;
                    NotifyPropertyChanged("SelectedGuiAntiAliasingMode");

                    if(value != null)
                    {
                        HaveVideoOptionsChanged = true;
                        UnityStorageSingleton<GameSettings>.Instance.GuiAntiAliasingMode = (int)value.AntiAliasingMode;
                        // Stored as an int and pushed to the same Noesis panel as the tessellation
                        // setting.
                        Taldaza.Unity.SingletonBehaviour<Taldaza.Unity.Gui.Noesis.GuiBehaviour>.Instance.NoesisGUIPanel.AntiAliasingMode = value.AntiAliasingMode;
                    } //if
                } //if
            } //set
        } //SelectedGuiAntiAliasingMode

        public bool ShowBackgroundParticles
        {
            get
            {
                return _showBackgroundParticles;
            } //get
            set
            {
                if (value != _showBackgroundParticles)
                {
                    _showBackgroundParticles = value;
                    NotifyPropertyChanged("ShowBackgroundParticles");
                    // Only written to GameSettings. Unlike the quality choices, no runtime object
                    // is updated from here.
                    HaveVideoOptionsChanged = true;
                    UnityStorageSingleton<GameSettings>.Instance.ShowBackgroundParticles = value;
                } //if
            } //set
        } //ShowBackgroundParticles

        public bool ShowGamefieldParticles
        {
            get
            {
                return _showGamefieldParticles;
            } //get
            set
            {
                if (value != _showGamefieldParticles)
                {
                    _showGamefieldParticles = value;
                    NotifyPropertyChanged("ShowGamefieldParticles");
                    HaveVideoOptionsChanged = true;
                    UnityStorageSingleton<GameSettings>.Instance.ShowGamefieldParticles = value;
                } //if
            } //set
        } //ShowGamefieldParticles

        #endregion //Properties


        #region Methods

        /// <summary>
        /// Refreshes the dialog from GameSettings each time it is shown. Volumes are reassigned on
        /// every show. Each choice is restored only while its selection is still null: first by
        /// matching the stored value, then by taking the list's first entry. A choice stays null
        /// only if its list is empty. The setters mark groups changed and apply values during this,
        /// so all flags are reset at the end.
        /// </summary>
        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Audio
            MasterVolume = UnityStorageSingleton<GameSettings>.Instance.MasterVolume;
            MusicVolume = UnityStorageSingleton<GameSettings>.Instance.MusicVolume;
            SoundVolume = UnityStorageSingleton<GameSettings>.Instance.SoundVolume;

            // Example: a stored key of "de" selects the second entry. A stored key matching
            // neither "en" nor "de" leaves the selection null, and the next check then picks "en".
            if (SelectedLanguage == null)
            {
                SelectedLanguage = Languages.FirstOrDefault(l => l.LanguageKey == UnityStorageSingleton<GameSettings>.Instance.SelectedLanguage);
            } //if
            if (SelectedLanguage == null)
            {
                SelectedLanguage = Languages.FirstOrDefault();
            } //if

            // Matches on the level index. A stored level at or beyond the number of
            // QualitySettings.names finds no entry and falls back to the first one, level 0.
            if (SelectedGraphicsQuality == null)
            {
                SelectedGraphicsQuality = GraphicsQualities.FirstOrDefault(vqs => vqs.QualitySettingLevel == UnityStorageSingleton<GameSettings>.Instance.GraphicsQuality);
            } //if
            if (SelectedGraphicsQuality == null)
            {
                SelectedGraphicsQuality = GraphicsQualities.FirstOrDefault();
            } //if

            if (SelectedGuiTessellationQuality == null)
            {
                // Compares the int form of each enum against the stored int. With no match, the
                // next check picks the first entry, Low.
                SelectedGuiTessellationQuality = GuiTessellationQualities.FirstOrDefault(gtq => (int)gtq.TessellationQuality == UnityStorageSingleton<GameSettings>.Instance.GuiTesselationQuality);
            } //if
            if (SelectedGuiTessellationQuality == null)
            {
                SelectedGuiTessellationQuality = GuiTessellationQualities.FirstOrDefault();
            } //if

            if (SelectedGuiAntiAliasingMode == null)
            {
                // When the stored int matches neither mode, the next check falls back to MSAA, the
                // first entry.
                SelectedGuiAntiAliasingMode = GuiAntiAliasingModes.FirstOrDefault(gaam => (int)gaam.AntiAliasingMode == UnityStorageSingleton<GameSettings>.Instance.GuiAntiAliasingMode);
            } //if
            if (SelectedGuiAntiAliasingMode == null)
            {
                SelectedGuiAntiAliasingMode = GuiAntiAliasingModes.FirstOrDefault();
            } //if

            // The stored settings loaded above are no change by the user
            HaveGameOptionsChanged = HaveAudioOptionsChanged = HaveVideoOptionsChanged = false;
        } //OnShowing

        /// <summary>
        /// Runs the base closing logic first. Saving and analytics then happen only if some flag
        /// was set since the flags were last cleared.
        /// </summary>
        public override void OnClosing()
        {
            base.OnClosing();

            if (!HaveOptionsChanged)
            {
                return;
            } //if

            // A single Save covers all three groups, so several edits in one visit cost one write.
            UnityStorageSingleton<GameSettings>.Instance.Save();

            // Send analytics
            if (HaveGameOptionsChanged)
            {
                // A null selection is reported as a null key instead of throwing.
                string languageKey = SelectedLanguage != null ? SelectedLanguage.LanguageKey : null;
                // The event carries the current value of every gameplay option, not just the ones
                // that changed.
                _analyticsService.Send(new GameOptionsSet(ShowTooltips, ShowExtendedTooltips, ShowAimMovesTime, ShowFastForwardButton, 
                    AreVibrationsEnabled, languageKey));
                // Each flag is cleared after its event is sent, so closing again without new edits
                // returns early and neither saves nor reports.
                HaveGameOptionsChanged = false;
            } //if
            if (HaveAudioOptionsChanged)
            {
                _analyticsService.Send(new AudioOptionsSet(MasterVolume, MusicVolume, SoundVolume, GuiVolume));
                HaveAudioOptionsChanged = false;
            } //if
            if (HaveVideoOptionsChanged)
            {
                // Graphics quality is reported by its Unity quality name, while tessellation and
                // antialiasing are reported by their enum names via ToString.
                string graphicsQuality = SelectedGraphicsQuality != null ? SelectedGraphicsQuality.QualitySettingName : null;
                string guiTessellationQuality = SelectedGuiTessellationQuality != null ? SelectedGuiTessellationQuality.TessellationQuality.ToString() : null;
                string guiAntiAliasingMode = SelectedGuiAntiAliasingMode != null ? SelectedGuiAntiAliasingMode.AntiAliasingMode.ToString() : null;
                _analyticsService.Send(new VideoOptionsSet(graphicsQuality, guiTessellationQuality, guiAntiAliasingMode, ShowBackgroundParticles, ShowGamefieldParticles));
                HaveVideoOptionsChanged = false;
            } //if
        } //OnClosing

        /// <summary>
        /// Resolves the analytics service, subscribes to dictionary changes, builds the four choice
        /// lists, localizes their entries, then loads the stored gameplay, audio, vibration and
        /// particle options through their setters.
        /// </summary>
        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            _analyticsService = Singleton<ServiceManager>.Instance.Resolve<IAnalyticsService>();

            // Subscribed so that every list entry recomputes its display text whenever the
            // localization dictionary changes.
            Localization.DictionaryChanged += Localization_DictionaryChanged;

            // The language list is fixed here. Each entry gets the localization service and its
            // key.
            Languages = new ObservableCollection<LanguageContainer>()
            {
                new LanguageContainer(Localization, "en"),
                new LanguageContainer(Localization, "de"),
            };

            GraphicsQualities = new ObservableCollection<GraphicsQualityContainer>();

            // Built from Unity's configured quality levels, so the length of this list follows the
            // project's quality settings.
            string[] qualityNames = QualitySettings.names;
            for(int i=0; i < qualityNames.Length; ++i)
            {
                GraphicsQualities.Add(new GraphicsQualityContainer(Localization, i, qualityNames[i]));
            } //for

            GuiTessellationQualities = new ObservableCollection<GuiTessellationQualityContainer>()
            {
                new GuiTessellationQualityContainer(Localization, TessellationQuality.Low),
                new GuiTessellationQualityContainer(Localization, TessellationQuality.Medium),
                new GuiTessellationQualityContainer(Localization, TessellationQuality.High)
            };

            GuiAntiAliasingModes = new ObservableCollection<GuiAntiAliasingModeContainer>()
            {
                new GuiAntiAliasingModeContainer(Localization, AntialiasingMode.MSAA),
                new GuiAntiAliasingModeContainer(Localization, AntialiasingMode.PPAA)
            };

            // Must run after all four lists exist, since UpdateLocalization iterates each of them.
            UpdateLocalization();

            // Gameplay
            ShowTooltips = UnityStorageSingleton<GameSettings>.Instance.ShowTooltips;
            // Loading through the setters writes each value back into GameSettings unchanged, but
            // it still sets the group flags when a value differs from the field default. Those
            // flags stay set until OnShowing clears them.
            ShowExtendedTooltips = UnityStorageSingleton<GameSettings>.Instance.ShowExtendedTooltips;
            ShowAimMovesTime = UnityStorageSingleton<GameSettings>.Instance.ShowAimMovesTime;
            ShowFastForwardButton = UnityStorageSingleton<GameSettings>.Instance.ShowFastForwardButton;
            
            // Audio
            MusicVolume = UnityStorageSingleton<GameSettings>.Instance.MusicVolume;
            SoundVolume = UnityStorageSingleton<GameSettings>.Instance.SoundVolume;
            GuiVolume = UnityStorageSingleton<GameSettings>.Instance.GuiVolume;

            // Controls
            AreVibrationsEnabled = UnityStorageSingleton<GameSettings>.Instance.AreVibrationsEnabled;

            // Video
            ShowBackgroundParticles = UnityStorageSingleton<GameSettings>.Instance.ShowBackgroundParticles;
            ShowGamefieldParticles = UnityStorageSingleton<GameSettings>.Instance.ShowGamefieldParticles;
        } //OnBeginPostInit

        /// <summary>
        /// Asks every entry of the four choice lists to refresh its localized text. It runs once
        /// after the lists are built and again on each dictionary change.
        /// </summary>
        private void UpdateLocalization()
        {
            foreach (LanguageContainer lc in Languages)
            {
                lc.UpdateLocalization();
            } //foreach

            foreach (GraphicsQualityContainer gqc in GraphicsQualities)
            {
                gqc.UpdateLocalization();
            } //foreach

            foreach (GuiTessellationQualityContainer gtqc in GuiTessellationQualities)
            {
                gtqc.UpdateLocalization();
            } //foreach

            foreach (GuiAntiAliasingModeContainer gaamc in GuiAntiAliasingModes)
            {
                gaamc.UpdateLocalization();
            } //foreach
        } //UpdateLocalization

        /// <summary>
        /// The dictionary argument is ignored; all entries are refreshed as a whole.
        /// </summary>
        private void Localization_DictionaryChanged(Taldaza.Unity.Gui.Noesis.Services.LocalizationService.LocalizationDictionary localizationDictionary)
        {
            UpdateLocalization();
        } //Localization_DictionaryChanged


        #endregion //Methods
    } //OptionsView
} //namespace
