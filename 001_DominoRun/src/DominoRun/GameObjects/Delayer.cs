/*
 * A block that starts frozen on all axes and blocking. The first hit from above its lower part
 * marks it active and starts a 0.5-second countdown in FixedUpdate. When the hitter leaves,
 * OnCollisionExit drops blocking, counts a delayed block and records a push direction. When the
 * countdown ends, X/Y position and Z rotation are unfrozen and the block topples that way.
 * Platform tiles never trigger it, and a direct push unfreezes it at once.
 */
using DominoRun.Data;
using Taldaza;
using UnityEngine;

namespace DominoRun.GameObjects
{
    public class Delayer : Block
    {
        private bool _hadCollision;
        private Direction _pushDirection;
        /// <summary>
        /// Counts down only once _hadCollision is set; the topple fires once, on the step where the
        /// value first reaches zero or below.
        /// </summary>
        private float _blockTime = 0.5f;

        protected override void SetType()
        {
            Type = BlockType.Delayer;
        }

        protected override void OnSetupPhysics()
        {
            Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            IsBlocking = true;
        }

        protected override void OnCollisionEnter(Collision collision)
        {
            if (collision.collider.gameObject.tag == "PlatformTile")
            {
                return;
            }

            if (_hadCollision)
            {
                IsBlocking = false;
            }

            if (!IsBlocking)
            {
                base.OnCollisionEnter(collision);
            }
            else
            {
                // A hit counts only if the hitter's centre is above a point 0.4 block heights
                // below this block's centre. With a block height of 1 and this block at y 0.5, a
                // hitter at y 0.2 counts and one at y 0.05 does not.
                if (collision.transform.position.y
                    > (gameObject.transform.position.y - (0.4f * Singleton<GameConfig>.Instance.BlockDimensions.y)))
                {
                    Debug.Log("Hit GO " + gameObject.transform.position + " Coll " + collision.transform.position);
                    State = BlockState.Active;
                    _hadCollision = true;
                }
            }
        }

        private void OnCollisionExit(Collision collision)
        {
            if (_hadCollision && IsBlocking)
            {
                IsBlocking = false;

                GameField.IncreaseGameStatisticValue(StatisticType.BlocksDelayed);
              
                // The push goes away from the leaving object: if it was to the right (larger x),
                // the block falls Left.
                _pushDirection = collision.transform.position.x > gameObject.transform.position.x
                    ? Direction.Left
                    : Direction.Right;
            }
        }


        protected override void HandleIdle()
        {
            if (!IsBlocking || _hadCollision)
            {
                base.HandleIdle();
            }
        }

        protected override void OnPush(Direction direction)
        {
            base.OnPush(direction);
            IsBlocking = false;
            Rigidbody.constraints = Rigidbody.constraints.Unset(
                RigidbodyConstraints.FreezePositionX,
                RigidbodyConstraints.FreezePositionY,
                RigidbodyConstraints.FreezeRotationZ);
        }

        protected override void FixedUpdate()
        {
            base.FixedUpdate();

            if (_hadCollision && _blockTime > 0f)
            {
                _blockTime -= Time.deltaTime;

                if (_blockTime <= 0f)
                {
                    Rigidbody.constraints = Rigidbody.constraints.Unset(
                        RigidbodyConstraints.FreezePositionX,
                        RigidbodyConstraints.FreezePositionY,
                        RigidbodyConstraints.FreezeRotationZ);

                    ApplyToppleDirect(_pushDirection);
                }
            }
        }
    }
}
