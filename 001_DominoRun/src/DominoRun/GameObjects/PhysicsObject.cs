/*
 * Extends movable objects with a Rigidbody fetched on awake and a SetupPhysics hook that
 * subclasses fill in through OnSetupPhysics. During a drag the body is made kinematic with Z
 * rotation frozen, and FinishDrag restores the kinematic flag and constraints that PrepareForDrag
 * saved.
 */
using Taldaza;
using UnityEngine;

namespace DominoRun.GameObjects
{
    public abstract class PhysicsObject : MovableObject
    {
        public Rigidbody Rigidbody { get; protected set; }

        public void SetupPhysics()
        {
            OnSetupPhysics();
        }

        public override void PrepareForDrag()
        {
            base.PrepareForDrag();

            // These are saved before the drag changes them, so FinishDrag can bring back the exact
            // prior physics setup.
            _previousIsKinematic = Rigidbody.isKinematic;
            _previousConstraints = Rigidbody.constraints;

            Rigidbody.isKinematic = true;
            Rigidbody.constraints = Rigidbody.constraints.Set(RigidbodyConstraints.FreezeRotationZ);
        }

        public override void FinishDrag()
        {
            base.FinishDrag();

            Rigidbody.isKinematic = _previousIsKinematic;
            Rigidbody.constraints = _previousConstraints;
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            Rigidbody = GetComponent<Rigidbody>();
        }

        protected virtual void OnSetupPhysics()
        {
        }

        private UnityEngine.RigidbodyConstraints _previousConstraints;
        private bool _previousIsKinematic;
    }
}
