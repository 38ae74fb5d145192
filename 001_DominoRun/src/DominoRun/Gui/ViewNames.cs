/*
 * Holds the string keys that name the game's screens and dialogs, kept in one place so all callers
 * use the same spelling.
 */
namespace DominoRun.Gui
{
    /// <summary>
    /// The fields are static readonly rather than const, so their values are read at run time
    /// instead of being copied into calling assemblies.
    /// </summary>
    public static class ViewNames
    {
        public static readonly string MainMenu = "MainMenu";
        public static readonly string WorldSelection = "WorldSelection";
        public static readonly string LevelSelection = "LevelSelection";
        public static readonly string DownloadedLevelGallery = "DownloadedLevelGallery";
        public static readonly string ServerLevelGallery = "ServerLevelGallery";
        public static readonly string Options = "Options";
        public static readonly string Credits = "Credits";
        public static readonly string Help = "Help";
        public static readonly string Store = "Store";
        /// <summary>
        /// The value is Game, not PlayGame, so the key used at run time differs from the field
        /// name.
        /// </summary>
        public static readonly string PlayGame = "Game";
        public static readonly string LevelDesigner = "LevelDesigner";
        public static readonly string LevelDesignerLevelList = "LevelDesignerLevelList";
        public static readonly string StatisticsMain = "StatisticsMain";
        public static readonly string Achievements = "Achievements";
        public static readonly string Statistics = "Statistics";
        /// <summary>
        /// The account management keys share the AccountManagement prefix, with one key per step
        /// such as activation, login or password recovery.
        /// </summary>
        public static readonly string AccountManagement = "AccountManagement";
        public static readonly string AccountManagementActivation = "AccountManagementActivation";
        public static readonly string AccountManagementAcceptEula = "AccountManagementAcceptEula";
        public static readonly string AccountManagementUpdateUserdetails = "AccountManagementUpdateUserdetails";
        public static readonly string AccountManagementCreateUser = "AccountManagementCreateUser";
        public static readonly string AccountManagementLogin = "AccountManagementLogin";
        public static readonly string AccountManagementRecoverUsername = "AccountManagementRecoverUsername";
        public static readonly string AccountManagementRecoverPassword = "AccountManagementRecoverPassword";
        /// <summary>
        /// From here on, each key carries the Dialog suffix in both its field name and its value.
        /// </summary>
        public static readonly string GameWonDialog = "GameWonDialog";
        public static readonly string GameLostDialog = "GameLostDialog";
        public static readonly string GameMenuDialog = "GameMenuDialog";
        public static readonly string TutorialDialog = "TutorialDialog";
        public static readonly string MessageDialog = "MessageDialog";
        public static readonly string PlayLevelDialog = "PlayLevelDialog";
        public static readonly string HelpOverlayDialog = "HelpOverlayDialog";
    }
}
