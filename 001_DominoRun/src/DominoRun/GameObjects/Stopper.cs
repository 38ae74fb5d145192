/*
 * An immovable block: frozen on all axes, blocking, resting once physics is set up, never
 * selectable, and always reported as settled for win.
 */
using DominoRun.Data;

using Taldaza;
using UnityEngine;

namespace DominoRun.GameObjects
{
    public class Stopper : Block
    {
        public override bool IsSelectable
        {
            get { return false; }
        }

        public override bool IsSettledForWin
        {
            get { return true; }
        }

        protected override void SetType()
        {
            Type = BlockType.Stopper;
        }

        protected override void OnSetupPhysics()
        {
            Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            IsBlocking = true;
            State = BlockState.Resting;
        }
    }
}
