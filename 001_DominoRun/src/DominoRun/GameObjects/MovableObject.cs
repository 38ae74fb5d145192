/*
 * Adds dragging and tile moves to field objects. IsDragged raises DragChanged only when its value
 * actually changes. PrepareForDrag and FinishDrag work as a pair: the first saves the layer and
 * disables the collider, and the second restores both. MoveTo detaches the object from its current
 * tile, attaches it to the new one and raises Moved with the new index.
 */
using System;
using DominoRun.Data;
using UnityEngine;
using Index = DominoRun.Data.Index;

namespace DominoRun.GameObjects
{
    public abstract class MovableObject : GameObjectBehaviour
    {
        public event Action<MovableObject, bool> DragChanged;
        public event Action<MovableObject, Index> Moved;

        /// <summary>
        /// An object is draggable unless drag is restricted, and subclasses can override this to
        /// forbid dragging outright.
        /// </summary>
        public virtual bool CanBeDragged
        {
            get { return !IsDragRestricted; }
        }

        public virtual bool IsDragRestricted
        {
            get { return _isDragRestricted; }
            set
            {
                if (value != _isDragRestricted)
                {
                    _isDragRestricted = value;
                }
            }
        }

        public bool IsDragged
        {
            get { return _isDragged; }
            set
            {
                if (value != _isDragged)
                {
                    _isDragged = value;

                    if (DragChanged != null)
                    {
                        DragChanged(this, value);
                    }
                }
            }
        }

        public void Place(BasePositionData positionData)
        {
            Place(new Index(positionData.X, positionData.Y));
        }

        public void MoveTo(GameFieldTile gameFieldTile)
        {
            OnMoveTo(gameFieldTile);
        }

        public virtual void PrepareForDrag()
        {
            // The saved layer is what FinishDrag restores, so the two calls must alternate.
            _originLayer = gameObject.layer;
            gameObject.layer = 8;

            Collider.enabled = false;
        }

        public virtual void FinishDrag()
        {
            gameObject.layer = _originLayer;
            Collider.enabled = true;
        }

        protected virtual void OnMoveTo(GameFieldTile gameFieldTile)
        {
            // A first placement has no current tile, so there is nothing to detach from.
            if (GameFieldTile != null)
            {
                GameFieldTile.RemoveFromTile(this);
            }

            gameFieldTile.Set(this);
            GameFieldTile = gameFieldTile;

            if (Moved != null)
            {
                Moved(this, gameFieldTile.Index);
            }
        }

        private int _originLayer;
        private bool _isDragRestricted;
        private bool _isDragged;
    }
}
