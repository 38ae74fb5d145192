namespace DominoRun.Gamefield.Highlights
{
	/// <summary>
	/// A ghost block on the tile the level solution wants the highlighted block dragged to.
	/// </summary>
	public class SolutionBlockDropHighlight : BlockPreview
	{
		public SolutionBlockDropHighlight(GameField gameField)
			: base(gameField)
		{
		}

		protected override string MaterialName
		{
			get { return "SolutionBlockDrop"; }
		}
	}
}
