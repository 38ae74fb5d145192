/*
 * A non-blocking block that detonates when hit from above its lower part. It spawns an explosion,
 * removes the tile's first block, itself and the tile's platform, then asks the game logic to
 * re-evaluate block states and counts the explosion.
 */
using DominoRun.Data;
using Taldaza;
using UnityEngine;

namespace DominoRun.GameObjects
{
    public class Exploder : Block
    {
        protected override void SetType()
        {
            Type = BlockType.Exploder;
        }

        protected override void OnSetupPhysics()
        {
            IsBlocking = false;
        }

        protected override void CreateExplosion()
        {
            Instantiate(Resources.Load("Explosions/ExplosionPrefab"), transform.position,
                    Quaternion.identity);
        }

        protected override void OnCollisionEnter(Collision collision)
        {
            // The hitter's centre must lie above a point 0.4 block heights below this block's
            // centre, so low contacts don't detonate it.
            if (collision.transform.position.y
                > (gameObject.transform.position.y - (0.4f * Singleton<GameConfig>.Instance.BlockDimensions.y)))
            {
                Debug.Log("Hit GO " + gameObject.transform.position + " Coll " + collision.transform.position);

                CreateExplosion();
                Block myBlock = GameFieldTile.Blocks.FirstBlock;

                State = BlockState.Resting;
                myBlock.Remove();
                Destroy(myBlock);
                Delete();

                PlatformTile platformTile = GameFieldTile.PlatformTile;
                platformTile.Remove();
                Destroy(platformTile);
                GameField.Platforms.Remove(platformTile);
                Destroy(platformTile.gameObject);

                // Re-evaluation runs only after the platform is gone, so the resulting block
                // states account for the hole left behind.
                GameField.Logic.EvaluateBlockStates();

                GameField.IncreaseGameStatisticValue(StatisticType.BlocksExploded);
                PlaySound(SoundNames.Explosion);
            }
        }
    }
}
