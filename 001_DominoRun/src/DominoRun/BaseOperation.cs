/*
 * Forms the root of the undoable editor operations: each keeps its game field and implements
 * Execute and Revert.
 */
using Taldaza;

namespace DominoRun
{
	public abstract class BaseOperation : IUndoRedoOperation
	{
		protected BaseOperation(GameField gameField)
		{
			GameField = gameField;
		}

		public GameField GameField { get; private set; }

		public abstract void Execute();
		public abstract void Revert();
	}
}
