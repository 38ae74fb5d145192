/*
 * Declares a history of undo and redo operations, with events for execute, revert and add. The
 * raiseEvent overloads let callers choose whether those events fire, and MaxStoredUndoOperations
 * exposes a limit on stored undo operations.
 */
using System;

namespace Taldaza
{
    public interface IUndoRedoManager
    {
        event Action<IUndoRedoOperation> OnExecute;
        event Action<IUndoRedoOperation> OnRevert;
        event Action<IUndoRedoOperation> OnAdd;

        bool CanUndo { get; }
        bool CanRedo { get; }

        int MaxStoredUndoOperations { get; }
        void Undo();
        void Redo();

        void Undo(bool raiseEvent);
        void Redo(bool raiseEvent);

        void Add(IUndoRedoOperation operation);
        void Add(IUndoRedoOperation operation, bool raiseEvent);

        void Clear();
    }
}
