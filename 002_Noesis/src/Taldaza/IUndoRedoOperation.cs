/*
 * Declares an action that can be executed and later reverted, for use with undo and redo.
 */
namespace Taldaza
{
    public interface IUndoRedoOperation
    {
        void Revert();
        void Execute();
    }
}
