/*
 * Keeps the operations that were done, newest last, so they can be reverted and done again. Adding
 * an operation forgets what was undone; past MaxStoredUndoOperations the oldest is dropped.
 */
using System;
using System.Collections.Generic;

namespace Taldaza
{
    public class UndoRedoOperationManager : IUndoRedoManager
    {
        /// <summary>
        /// The newest operation is at the end of this list. It is a list, not a stack, so that Add
        /// can drop the oldest entry at index 0.
        /// </summary>
        private readonly List<IUndoRedoOperation> _undoOperations = new List<IUndoRedoOperation>();
        /// <summary>
        /// The top of this stack is the most recently undone operation, which is the next one Redo
        /// runs.
        /// </summary>
        private readonly Stack<IUndoRedoOperation> _redoOperations = new Stack<IUndoRedoOperation>();

        public UndoRedoOperationManager()
        {
            // The setter is private, so the limit stays at 100 for every instance.
            MaxStoredUndoOperations = 100;
        }

        public event Action<IUndoRedoOperation> OnExecute;
        public event Action<IUndoRedoOperation> OnRevert;
        public event Action<IUndoRedoOperation> OnAdd;

        public bool CanUndo
        {
            get { return _undoOperations.Count > 0; }
        }

        public bool CanRedo
        {
            get { return _redoOperations.Count > 0; }
        }

        public int MaxStoredUndoOperations { get; private set; }

        public void Undo()
        {
            Undo(true);
        }

        public void Redo()
        {
            Redo(true);
        }

        /// <summary>
        /// Undo takes the newest operation, reverts it, then pushes it for redo. An empty history
        /// does nothing. If Revert throws, the operation has already left the undo list and is not
        /// pushed.
        /// </summary>
        public void Undo(bool raiseEvent)
        {
            if (!CanUndo) return;

            var operation = _undoOperations[_undoOperations.Count - 1];
            _undoOperations.RemoveAt(_undoOperations.Count - 1);
            operation.Revert();
            _redoOperations.Push(operation);

            if (raiseEvent && OnRevert != null) OnRevert(operation);
        }

        /// <summary>
        /// Redo runs Execute before returning the operation to the end of the undo list, mirroring
        /// Undo.
        /// </summary>
        public void Redo(bool raiseEvent)
        {
            if (!CanRedo) return;

            var operation = _redoOperations.Pop();
            operation.Execute();
            _undoOperations.Add(operation);

            if (raiseEvent && OnExecute != null) OnExecute(operation);
        }

        public void Add(IUndoRedoOperation operation)
        {
            Add(operation, true);
        }

        /// <summary>
        /// Add only records the operation; it never calls Execute. Clearing the redo stack means
        /// anything undone can no longer be redone. With the limit of 100, the 101st entry removes
        /// index 0 and leaves 100.
        /// </summary>
        public void Add(IUndoRedoOperation operation, bool raiseEvent)
        {
            _undoOperations.Add(operation);
            _redoOperations.Clear();

            if (_undoOperations.Count > MaxStoredUndoOperations)
            {
                _undoOperations.RemoveAt(0);
            }

            if (raiseEvent && OnAdd != null) OnAdd(operation);
        }

        /// <summary>
        /// Clear raises none of the events.
        /// </summary>
        public void Clear()
        {
            _undoOperations.Clear();
            _redoOperations.Clear();
        }
    }
}
