/*
 * Runs the main menu: each command either navigates to another view or opens a modal over the
 * menu, and every command except the two social links first closes the menu by setting IsMenuOpen
 * to false. Entering the view loads a parallax theme, makes sure the menu music plays and sets the
 * parallax manager to follow its reference target with a zoom-out factor of 1.05; on leaving, the
 * saved zoom factor is restored and following is switched off. After arrival the player is asked,
 * until answered, whether to connect to the game service. The back button asks for confirmation
 * before quitting the application.
 */
using System.Windows.Input;

using Noesis;

using UnityEngine;
using Taldaza.Unity.Gui;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using Taldaza;
using Taldaza.Unity;

using Taldaza.Unity.GamePlatformAdapter;
using Taldaza.Unity.Parallax;
using Taldaza.Unity.Storage;

using DominoRun.Core;
using DominoRun.Data;
using DominoRun.Gui.Dialogs;
using DominoRun.Storages;

namespace DominoRun.Gui.MainMenu
{
	/// <summary>
	/// Interaction logic for MainMenuView.xaml.
	/// </summary>
	[UserControlSource("Assets/[Gui]/MainMenu/Main/MainMenuView.xaml")]
	public class MainMenuView
		: NavigationUserControl
	{
		/// <summary>
		/// MaxZoomOutFactor saved in OnNavigatingTo and written back in OnNavigatedFrom, so the
		/// 1.05 override only holds while this view is shown.
		/// </summary>
		private float _oldParallaxZoomFactor;

		private bool _isMenuOpen;

		#region  Properties

		public override string Key
		{
			get { return ViewNames.MainMenu; }
		}

		#region PlayCommand
		/// <summary>
		/// PlayCommand.
		/// </summary>
		public ICommand PlayCommand
		{
			get;
			private set;
		}
		#endregion // PlayCommand		

		#region OpenServerLevelGalleryCommand
		/// <summary>
		/// OpenServerLevelGalleryCommand.
		/// </summary>
		public ICommand OpenServerLevelGalleryCommand
		{
			get;
			private set;
		}
		#endregion // OpenServerLevelGalleryCommand		

		#region OpenEditorCommand
		/// <summary>
		/// OpenEditorCommand.
		/// </summary>
		public ICommand OpenEditorCommand
		{
			get;
			private set;
		}
		#endregion // OpenEditorCommand

		#region OpenOptionsCommand
		/// <summary>
		/// OpenOptionsCommand.
		/// </summary>
		public ICommand OpenOptionsCommand
		{
			get;
			private set;
		}
		#endregion // OpenOptionsCommand

		#region OpenCreditsCommand
		/// <summary>
		/// OpenCreditsCommand.
		/// </summary>
		public ICommand OpenCreditsCommand
		{
			get;
			private set;
		}
		#endregion // OpenCreditsCommand

		#region OpenHelpCommand
		/// <summary>
		/// OpenHelpCommand.
		/// </summary>
		public ICommand OpenHelpCommand
		{
			get;
			private set;
		}
		#endregion // OpenHelpCommand

		#region OpenStatisticsCommand
		/// <summary>
		/// OpenStatisticsCommand.
		/// </summary>
		public ICommand OpenStatisticsCommand
		{
			get;
			private set;
		}
		#endregion // OpenStatisticsCommand

		#region OpenStoreCommand
		/// <summary>
		/// OpenStoreCommand.
		/// </summary>
		public ICommand OpenStoreCommand
		{
			get;
			private set;
		}
		#endregion // OpenStoreCommand

		public ICommand OpenTwitterCommand
		{
			get;
			private set;
		}
		public ICommand OpenFacebookCommand
		{
			get;
			private set;
		}

		#region ConnectToGameServiceCommand
		/// <summary>
		/// ConnectToGameServiceCommand.
		/// </summary>
		public ICommand ConnectToGameServiceCommand
		{
			get;
			private set;
		}

		#endregion // ConnectToGameServiceCommand
		
		/// <summary>
		/// Services.
		/// </summary>
		private IGamePlatformAdapter GamePlatformAdapter   { get; set; }

		/// <summary>
		/// Backing store.
		/// </summary>

		public bool IsMenuOpen
		{ 
			get
			{
				return _isMenuOpen;
			}
			set
			{
				// Notification and log happen only on an actual change, so repeated false
				// assignments from the commands are silent.
				if (value != _isMenuOpen)
				{
					_isMenuOpen = value;
					NotifyPropertyChanged("IsMenuOpen");
					Debug.Log("IsMenuOpen: " + value);
				}
			}
		}

		#endregion // Properties

		/// <summary>
		/// Methods.
		/// </summary>

		#region Methods

		#region Implementation of INavigationAware

		public override void OnNavigatedFrom(NavigationContext navigationContext)
		{
			base.OnNavigatedFrom(navigationContext);

			SingletonBehaviour<ParallaxManager>.Instance.MaxZoomOutFactor = _oldParallaxZoomFactor;
			SingletonBehaviour<ParallaxManager>.Instance.FollowRefTargetPosition = false;
		}

        public override void OnNavigatingTo(NavigationContext navigationContext)
        {
            base.OnNavigatingTo(navigationContext);

			// Loads the parallax theme with the fixed ID 100.
			Singleton<ParallaxThemeManager>.Instance.LoadTheme(100L);

			// The music is restarted only when something else is playing, so returning to the menu
			// keeps the current track.
			if (AudioService.Music.Current != "GameMusic") {
				AudioService.Music.Stop();
				AudioService.Music.Start("GameMusic");
			}

			// Setup parallax stuff.
			_oldParallaxZoomFactor = SingletonBehaviour<ParallaxManager>.Instance.MaxZoomOutFactor;

			// MaxDistance becomes the distance from the main camera to the parallax manager's
			// object, measured again on each entry.
			SingletonBehaviour<ParallaxManager>.Instance.MaxDistance = 
				(UnityEngine.Camera.main.transform.position - SingletonBehaviour<ParallaxManager>.Instance.gameObject.transform.position).magnitude;
			SingletonBehaviour<ParallaxManager>.Instance.MaxZoomOutFactor = 1.05f;

			// Override a few settings which should not or have never to be animated!!!
			SingletonBehaviour<ParallaxManager>.Instance.FollowRefTargetPosition = true;
			// ResetPositions comes last so it applies to the new distance, zoom and follow
			// settings.
			SingletonBehaviour<ParallaxManager>.Instance.ResetPositions();
        }
		
		public override void OnNavigatedTo(NavigationContext navigationContext)
		{
			base.OnNavigatedTo(navigationContext);

			#region Ask for GameService

			// The hint is shown on every arrival until HandleStartGameServiceDialogResult marks it
			// seen, which it does for any answer.
			if (!UnityStorageSingleton<GameData>.Instance.HasSeenHintDialog(HintDialogs.GameServiceStart))
			{
				// The Android message key is used on every platform.
				string message = "HintDialogs.GameServiceStart_Message_Android";

				GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("HintDialogs.GameServiceStart_Title", message,
					true, DialogResult.Yes, DialogResult.No),
					HandleStartGameServiceDialogResult);
			}
			#endregion // Ask for GameService
		}

		#endregion // Implementation of INavigationAware

		/// <summary>
		/// Called after view has been initialized and all controls have been loaded.
		/// This method is overridden to initialize the GUI.
		/// </summary>
		protected override void OnBeginPostInit()
		{
			base.OnBeginPostInit();

			// Bindings
			PlayCommand = new RelayCommand(OnPlayCommand, OnCanPlayCommand);
			OpenServerLevelGalleryCommand = new RelayCommand(OnOpenServerLevelGalleryCommand);
			OpenEditorCommand = new RelayCommand(OnOpenEditorCommand, OnCanOpenEditorCommand);
			OpenOptionsCommand = new RelayCommand(OnOpenOptionsCommand);
			OpenCreditsCommand = new RelayCommand(OnOpenCreditsCommand);
			OpenHelpCommand = new RelayCommand(OnOpenHelpCommand);
			OpenStatisticsCommand = new RelayCommand(OnOpenStatisticsCommand);
			OpenStoreCommand = new RelayCommand(OnOpenStoreCommand);
			OpenTwitterCommand = new RelayCommand(OnOpenTwitterCommand);
			OpenFacebookCommand = new RelayCommand(OnOpenFacebookCommand);
			ConnectToGameServiceCommand = new RelayCommand(OnConnectToGameServiceCommand);
			
			// Services
			GamePlatformAdapter = Singleton<ServiceManager>.Instance.Resolve<IGamePlatformAdapter>();
		}

		/// <summary>
		/// Back on the main menu never navigates; it asks to quit, and only Yes in
		/// HandleQuitDialogResult ends the application.
		/// </summary>
		protected override void OnBackPressed()
		{
			// Main menu
			GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("QuitDialog_Title", "QuitDialog_Message", 
				true, DialogResult.Yes, DialogResult.No),
				HandleQuitDialogResult);
		}

		private void StartGameService()
		{
			UnityEngine.Debug.Log("Staring GameService");
			// Closes the menu before connecting; the adapter reports the outcome to
			// HandleAuthenticationResult.
			IsMenuOpen = false;
			GamePlatformAdapter.Connect(HandleAuthenticationResult);
		}

		#region Dialog result methods

		private void HandleStartGameServiceDialogResult(DialogResult dialogResult)
		{
			// The start hint is marked seen before the answer is checked, so any result keeps it
			// from returning.
			UnityStorageSingleton<GameData>.Instance.SetHasSeenHintDialog(HintDialogs.GameServiceStart);

			if (dialogResult == DialogResult.Yes)
			{
				StartGameService();
			}
			else if (dialogResult == DialogResult.No)
			{
				// Show not started hint.
				SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(Taldaza.Unity.Coroutines.WaitThenExecute(0.3f, () =>
				{
					GuiDisplayService.ShowModal(ViewNames.MessageDialog, 
						new MessageDialogUserData("HintDialogs.GameServiceNotStarted_Title", "HintDialogs.GameServiceNotStarted_Message"),
						HandleGameServiceNotStartedDialogResult);
				}));				
			}
		}

		private void HandleGameServiceNotStartedDialogResult(DialogResult dialogResult)
		{
			// Records the not-started hint as seen whatever the result.
			UnityStorageSingleton<GameData>.Instance.SetHasSeenHintDialog(HintDialogs.GameServiceNotStarted);
		}

		private void HandleQuitDialogResult(DialogResult dialogResult)
		{
			if (dialogResult == DialogResult.Yes)
			{
				Application.Quit();
			}
		}

		private void HandleAuthenticationResult(AuthenticationResultEventArgs authenticationResultEventArgs)
		{
		}

		#endregion // Dialog result methods

		#endregion // Methods

		#region Command handling

		/// <summary>
		/// Command handler when the play button is clicked.
		/// </summary>
		/// <param name="obj"></param>
		private void OnPlayCommand(object obj)
		{
			IsMenuOpen = false;
			GuiNavigationService.NavigateTo(ViewNames.WorldSelection);
		}

		/// <summary>
		/// Command handling condition.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		private bool OnCanPlayCommand(object obj)
		{
			return true;
		}

		private void OnOpenServerLevelGalleryCommand(object obj)
		{
			IsMenuOpen = false;
			GuiNavigationService.NavigateTo(ViewNames.DownloadedLevelGallery);
		}

		private void OnOpenEditorCommand(object obj)
		{
			IsMenuOpen = false;
			GuiNavigationService.NavigateTo(ViewNames.LevelDesignerLevelList);
		}

		private bool OnCanOpenEditorCommand(object obj)
		{
			return true;
		}

		/// <summary>
		/// Options, help and store open as modals over the menu, while play, gallery, editor,
		/// credits and statistics navigate away from it.
		/// </summary>
		private void OnOpenOptionsCommand(object obj)
		{
			IsMenuOpen = false;
			GuiDisplayService.ShowModal(ViewNames.Options);
		}

		private void OnOpenCreditsCommand(object obj)
		{
			IsMenuOpen = false;
			GuiNavigationService.NavigateTo(ViewNames.Credits);
		}

		private void OnOpenHelpCommand(object obj)
		{
			IsMenuOpen = false;
			GuiDisplayService.ShowModal(ViewNames.Help);
		}

		private void OnOpenStatisticsCommand(object obj)
		{
			IsMenuOpen = false;
			GuiNavigationService.NavigateTo(ViewNames.StatisticsMain);
		}

		private void OnOpenStoreCommand(object obj)
		{
			IsMenuOpen = false;
			GuiDisplayService.ShowModal(ViewNames.Store);
		}

		private void OnOpenTwitterCommand(object obj)
		{
			// The social link handlers leave IsMenuOpen unchanged, unlike the other commands.
			SingletonBehaviour<SocialHelperBehaviour>.Instance.OpenTwitter("ObvaRex");
		}

		private void OnOpenFacebookCommand(object obj)
		{
			SingletonBehaviour<SocialHelperBehaviour>.Instance.OpenFacebook("YOUR_FACEBOOK_PAGE_ID", "DominoRun");
		}

		private void OnConnectToGameServiceCommand(object obj)
		{
			// Same start path as answering Yes to the game service hint.
			StartGameService();
		}

		#endregion // Command handling
	}
}
