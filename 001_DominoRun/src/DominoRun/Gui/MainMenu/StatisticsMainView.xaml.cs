/*
 * Hosts two panels in one navigation page, an achievements list and a statistics list, and
 * switches between them with a single flag; AreStatisticsVisible is always the negation of
 * AreAchievementsVisible. OnBeginPostInit finds both panels by name, gives each the enum types for
 * its categories and entries, creates the commands and starts on statistics. OnNavigatingTo
 * refreshes both panels on every visit. The header follows the visible panel and is relocalized on
 * language changes, and a third command opens the game platform's own achievements display.
 */
using System.Windows.Input;
using Noesis;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using DominoRun.Data;
using Taldaza.Unity.GamePlatformAdapter;
using Taldaza;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;

namespace DominoRun.Gui.MainMenu
{
    /// <summary>
    /// Interaction logic for StatisticsMainView.xaml
    /// </summary>
    [UserControlSource("Assets/[Gui]/MainMenu/StatisticsMain/StatisticsMainView.xaml")]
    public class StatisticsMainView : NavigationUserControl
    {
        #region Fields

        /// <summary>
        /// Looked up by name in OnBeginPostInit. The as-cast leaves a field null if the name or
        /// type does not match, and the Refresh calls would then throw.
        /// </summary>
        private StatisticsControlViewTemp _statisticsControl;
        private AchievementsControlViewTemp _achievementsControl;
        private IGamePlatformAdapter _gamePlatformAdapter;
        /// <summary>
        /// The only stored visibility state. False means the statistics panel is shown.
        /// </summary>
        private bool _areAchievementsVisible;
        private string _header;

        #endregion //Fields


        #region Construction

        public StatisticsMainView()
        {
        } //StatisticsMainView

        #endregion //Construction


        #region Properties

        public override string Key
        {
            get
            {
                return ViewNames.StatisticsMain;
            } //get
        } //Key

        public ICommand ShowAchievementsCommand { get; private set; }

        public ICommand ShowStatisticsCommand { get; private set; }

        public ICommand ShowGamePlatformAchievementsCommand { get; private set; }

        public bool AreAchievementsVisible
        {
            get
            {
                return _areAchievementsVisible;
            } //get
            set
            {
                // Both names are notified because AreStatisticsVisible has no field of its own and
                // is derived from this one. Updating the header here keeps the title in step with
                // the panel.
                if(value != _areAchievementsVisible)
                {
                    _areAchievementsVisible = value;
                    NotifyPropertyChanged("AreAchievementsVisible");
                    NotifyPropertyChanged("AreStatisticsVisible");

                    UpdateHeader();
                } //if
            } //set
        } //AreAchievementsVisible

        public bool AreStatisticsVisible
        {
            get
            {
                return !AreAchievementsVisible;
            } //get
            set
            {
                AreAchievementsVisible = !value;
            } //set
        } //AreStatisticsVisible

        public string Header
        {
            get
            {
                return _header;
            } //get
            set
            {
                if (value != _header)
                {
                    _header = value;
                    NotifyPropertyChanged("Header");
                } //if
            } //set
        } //Header

        #endregion //Properties


        #region Methods

        /// <summary>
        /// Refreshes both panels, not only the visible one, so switching panels later shows current
        /// data without another refresh.
        /// </summary>
        public override void OnNavigatingTo(Taldaza.Unity.NavigationContext navigationContext)
        {
            base.OnNavigatingTo(navigationContext);

            _achievementsControl.Refresh();
            _statisticsControl.Refresh();
        } //OnNavigatingTo

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            _achievementsControl = FindName("AchievementsControl") as AchievementsControlViewTemp;
            _statisticsControl = FindName("StatisticsControl") as StatisticsControlViewTemp;

            _achievementsControl.CategoryType = typeof(AchievementCategoryType);
            _achievementsControl.EntryType = typeof(AchievementType);
            _statisticsControl.CategoryType = typeof(StatisticCategoryType);
            _statisticsControl.EntryType = typeof(StatisticType);

            // The can-execute checks disable the command for whichever panel is already visible.
            // The platform command has no such check.
            ShowAchievementsCommand = new RelayCommand(OnShowAchievementsCommand, OnCanShowAchievementsCommand);
            ShowStatisticsCommand = new RelayCommand(OnShowStatisticsCommand, OnCanShowStatisticsCommand);
            ShowGamePlatformAchievementsCommand = new RelayCommand(OnShowGamePlatformAchievementsCommand);

            // The flag already defaults to false, so this assignment changes nothing and raises no
            // notification or header update. The explicit UpdateHeader call below is what sets the
            // first header.
            AreStatisticsVisible = true;

            UpdateHeader();

            // Used only by the platform achievements command.
            _gamePlatformAdapter = Singleton<ServiceManager>.Instance.Resolve<IGamePlatformAdapter>();
        } //OnBeginPostInit

        /// <summary>
        /// Rebuilds the header in the new language. The panels themselves are not refreshed here.
        /// </summary>
        protected override void OnLocalizationChanged(LocalizationDictionary localizationDictionary)
        {
            base.OnLocalizationChanged(localizationDictionary);

            UpdateHeader();
        } //OnLocalizationChanged

        /// <summary>
        /// Because AreStatisticsVisible is the negation of AreAchievementsVisible, exactly one
        /// branch runs, so the header is always one of the two localized titles.
        /// </summary>
        private void UpdateHeader()
        {
            if(AreAchievementsVisible)
            {
                Header = Localization.Localize("Achievements");
            } //if
            else
            if(AreStatisticsVisible)
            {
                Header = Localization.Localize("Statistics");
            } //if
        } //UpdateHeader

        private void OnShowAchievementsCommand(object obj)
        {
            AreAchievementsVisible = true;
        } //OnShowAchievementsCommand

        private bool OnCanShowAchievementsCommand(object obj)
        {
            return !AreAchievementsVisible;
        } //OnCanShowAchievementsCommand

        private void OnShowStatisticsCommand(object obj)
        {
            AreStatisticsVisible = true;
        } //OnShowStatisticsCommand

        private bool OnCanShowStatisticsCommand(object obj)
        {
            return !AreStatisticsVisible;
        } //OnCanShowStatisticsCommand

        private void OnShowGamePlatformAchievementsCommand(object obj)
        {
            // Opens the platform adapter's achievements display, separate from the in-game panels.
            _gamePlatformAdapter.Achievements.ShowAchievements();
        } //OnShowGamePlatformAchievementsCommand

        #endregion //Methods
    } //StatisticsMainView
} //namespace
