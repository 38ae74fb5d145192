/*
 * Lists the content kinds World and LevelSolution that can be owned.
 */
namespace DominoRun.Content
{
	public enum OwnableContentType
	{
		World,
		LevelSolution
	}
}
