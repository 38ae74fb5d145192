/*
 * Tutorial enumerations: how a selection restriction applies, action and condition codes, a step
 * time of Start or Completion, and the tutorial kind.
 */
namespace DominoRun.Data
{
	public enum RestrictionSelection
	{
		FreeAll,
		FreeAllBut,
		FreeThis,
		RestrictAll,
		RestrictAllBut,
		RestrictThis
	}

	/// <summary>
	/// Action codes group by tens: 1–3 restrictions, 11–12 hints, 21–22 pause state, 30–34
	/// highlights, 40–42 solution steps.
	/// </summary>
	public enum TutorialActionType
	{
		None = 0,
		RestrictDrag = 1,
		RestrictTopple = 2,
		RestrictSelection = 3,
		ShowHint = 11,
		RemoveHint = 12,
		PauseGame = 21,
		ResumeGame = 22,
		SelectBlockForTopple = 30,
		HighlightForDrop = 31,
		RemoveHighlights = 32,
		HighlightBlockForPickup = 33,
		HighlightBlockForSelection = 34,
		SolutionMove = 40,
		SolutionTopple = 41,
		SolutionRemoveMoveHighlight = 42
	}

	public enum TutorialConditionType
	{
		None = 0,
		TimePassed = 1,
		BlockSelected = 11,
		BlockState = 12,
		BlockToppled = 13,
		BlockDragged = 14,
		BlockMoved = 15,
		HintClosed = 21
	}

	public enum TutorialStepTime
	{
		Start,
		Completion
	}

	public enum TutorialType
	{
		Standard,
		LevelSolution
	}
}
