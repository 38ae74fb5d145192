/*
 * Contract to show a highlight at a tile Index, hide it, or reset it.
 */
using DominoRun.Data;


namespace DominoRun.Gamefield.Highlights
{
	public interface IHighlight
	{
		void Show(Index tileIndex, bool isVisible);
		void Show(Index tileIndex);
		void Hide();
		void Reset();
	}
}
