/*
 * Assembly-internal contract for handling destruction at a point with a given force.
 */
using UnityEngine;

namespace Destruction.Standard
{
    interface IDestructable
    {
        void Destroy(Vector3 point, float force);
    }
}
