// Stand-in for UnityEngine.Rigidbody, RigidbodyConstraints, Collider, BoxCollider, CapsuleCollider
// and Collision (Unity engine). There is no physics engine: bodies keep what is set and never
// move by themselves; contacts come only from the host (EngineHost.ReportContact).
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public bool isKinematic { get; set; }

        public RigidbodyConstraints constraints { get; set; }

        // Nothing moves here unless given a velocity.
        public bool IsSleeping() { return velocity == Vector3.zero && angularVelocity == Vector3.zero; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; private set; }

        public Transform transform { get { return gameObject.transform; } }

        public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
    }
}
