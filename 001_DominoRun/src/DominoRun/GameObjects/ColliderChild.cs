/*
 * Relays collision-enter hits on a child collider to OnCollision subscribers; with no subscriber,
 * the hit is only logged.
 */
using System;
using UnityEngine;

namespace DominoRun.GameObjects
{
    public class ColliderChild : MonoBehaviour
    {

        public event Action<Collision> OnCollision; 

        void OnCollisionEnter(Collision collision)
        {
            Debug.Log("ColliderChild OnCollision Enter");
            if (OnCollision != null)
            {
                OnCollision(collision);
            }
        }
    }
}
