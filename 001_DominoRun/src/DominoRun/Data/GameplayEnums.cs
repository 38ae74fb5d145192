/*
 * Gameplay enumerations for block states and types, directions, highlights, hint dialogs, medals,
 * tiles, remote pushers, special objects, topple modes and world types.
 */
using System;


namespace DominoRun.Data
{
	public enum BlockState
	{
		Waiting,
		Active,
		Resting
	}

	public enum BlockType
	{
		Standard,
		Delayer,
		Stopper,
		Exploder,
		Finisher,
		Splitter,
		Vanisher,
		Tumbler,
		Filler,
		Bridger,
		Ascender
	}

	/// <summary>
	/// Each side has its own bit, so sides combine: Up | Left is 1 + 8 = 9, and All is 15.
	/// </summary>
	[Flags]
	public enum Direction
	{
		None = 0,
		Up = 1,
		Right = 2,
		Down = 4,
		Left = 8,
		All = 15
	}

	public enum HighlightType
	{
		None,
		BlockSelectionHint,
		BlockPickupHint,
		BlockDropHint,
		BlockToppleHint,
		BlockSelection,
		BlockPreview
	}

	[Flags]
	public enum HintDialogs
	{
		None = 0,
		GameServiceStart = 1,
		GameServiceNotStarted = 2,
		DownloadedLevels = 4,
		DownloadLevels = 8,
		LevelDesignerLevelList = 16,
		LevelDesigner = 32
	}

	public enum Medal
	{
		None,
		Bronze,
		Silver,
		Gold,
		Platinum
	}

	public enum PlatformTileType
	{
		Standard
	}

	public enum RemotePusherState
	{
		Normal,
		Pushed,
		Pushable
	}

	public enum SpecialObjectType
	{
		Rubble,
		RemotePusher
	}

	public enum ToppleMode
	{
		Idle,
		Sidewards,
		Downwards,
		DownwardsFailure,
		Finished,
		SidewardsRaiseUp,
		Topple
	}

	/// <summary>
	/// StartMenu, OwnCreatedContent and DownloadedUserContent sit at 997–999, apart from the 0–3
	/// kinds.
	/// </summary>
	public enum WorldType
	{
		Standard = 0,
		Free = 1,
		Paid = 2,
		ComingSoon = 3,
		StartMenu = 997,
		OwnCreatedContent = 998,
		DownloadedUserContent = 999
	}
}
