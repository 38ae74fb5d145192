/*
 * Resizes the game field undoably. Both sizes are captured at construction; Execute applies the
 * new size and Revert applies the old one.
 */
using DominoRun.Data;

namespace DominoRun
{
	public class ChangeGamefieldSizeOperation : BaseOperation
	{
		public ChangeGamefieldSizeOperation(GameField gamefield, Index newSize, Index oldSize)
			: base(gamefield)
		{
			NewSize = newSize;
			OldSize = oldSize;
		}

		public Index NewSize { get; private set; }
		public Index OldSize { get; private set; }

		public override void Execute()
		{
			GameField.SetSize(NewSize);
		}

		public override void Revert()
		{
			GameField.SetSize(OldSize);
		}
	}
}
