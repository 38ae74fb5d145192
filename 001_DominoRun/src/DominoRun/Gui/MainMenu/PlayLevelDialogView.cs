/*
 * Modal dialog that shows one level and lets the player start it. LevelSelectionView opens it with
 * a LevelContainer as user data, OnShowing copies that into Level for the bindings, and the play
 * command closes the dialog with OK, which LevelSelectionView turns into navigation to the game
 * view.
 */
using System.Windows.Input;

using Noesis;

using UnityEngine;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;

namespace DominoRun.Gui.MainMenu
{
	/// <summary>
	/// Interaction logic for PlayLevelDialogView.xaml.
	/// </summary>
	[UserControlSource("Assets/[Gui]/MainMenu/LevelSelection/PlayLevelDialogView.xaml")]
	public class PlayLevelDialogView
	: BaseDialogViewModel
	, IPlayLevelDialogViewModel
	{
		private LevelContainer _level;

		#region Properties

		public override string Key
		{
			get { return ViewNames.PlayLevelDialog; }
		}

		#region PlayLevelCommand

		/// <summary>
		/// PlayLevelCommand.
		/// </summary>
		public ICommand PlayLevelCommand
		{
			get;
			private set;
		}

		#endregion // PlayLevelCommand

		public LevelContainer Level
		{
			get { return _level; }
			set
			{
				// Notifies only when a different container is assigned.
				if (value != _level)
				{
					_level = value;
					NotifyPropertyChanged("Level");
				}
			}
		}

		#endregion // Properties

		/// <summary>
		/// Methods.
		/// </summary>

		#region Methods

		#region Implementation of INavigationAware

		public override void OnShowing(GuiDisplayContext guiDisplayContext)
		{
			base.OnShowing(guiDisplayContext);

			// Null user data leaves the previous Level in place; user data of another type sets
			// Level to null through the as cast.
			if (guiDisplayContext.UserData != null) {
				Level = guiDisplayContext.UserData as LevelContainer;
			}
		}

		#endregion // Implementation of INavigationAware

		/// <summary>
		/// Called after view has been initialized and all controls have been loaded.
		/// </summary>
		protected override void OnBeginPostInit()
		{
			base.OnBeginPostInit();

			// Bindings
			PlayLevelCommand = new RelayCommand(OnPlayLevelCommand);
		}

		#endregion // Methods

		#region Command handling

		public void OnPlayLevelCommand(object obj)
		{
			// Hands OK to the opener's result handler, which starts the level.
			Close(DialogResult.OK);
		}

		#endregion // Command handling
	}
}
