/*
 * A block that can build a bridge. UpdateTarget chooses the topple mode: Sidewards onto a
 * neighbour with a platform, Sidewards with _sidewardsClosingGap when the neighbour is empty but
 * the tile beyond it has a platform, or otherwise Downwards to the first platform below.
 * HandleSidewards uses the flag to add a standard platform on the gap tile once the block has
 * tipped far enough; without the flag it behaves like an ordinary block.
 */
using DominoRun.Data;
using Taldaza;
using UnityEngine;

namespace DominoRun.GameObjects
{
    public class Filler : Block
    {
        private bool _sidewardsClosingGap;

        protected override void SetType()
        {
            Type = BlockType.Filler;
        }

        protected override void HandleSidewards()
        {
            const float rotationAngle = 90f;
            if (_sidewardsClosingGap)
            {
                // Euler z grows past 90 when falling left and drops below 270 when falling right,
                // so either test means the block has tipped past horizontal. For example, a block
                // falling right at z 265 builds the bridge, while at z 300 it keeps waiting.
                if ((IsFallingLeft && (gameObject.transform.rotation.eulerAngles.z > rotationAngle))
                    || (IsFallingRight && (gameObject.transform.rotation.eulerAngles.z < (360f - rotationAngle))))
                {
                    if (TargetTile != null)
                    {
                        TargetTile.Add(PlatformTileType.Standard);
                        GameField.IncreaseGameStatisticValue(StatisticType.BlocksBridgesBuilt);
                        PlaySound(SoundNames.Bridger);
                    }
                    State = BlockState.Resting;

                    Block myBlock = GameFieldTile.Blocks.FirstBlock;

                    myBlock.Remove();

                    if (TargetTile != null)
                    {
                        Delete();
                    }
                    Debug.Log("Create PlatformTile");
                    GameField.Logic.EvaluateBlockStates();
                }
            }
            else
            {
                base.HandleSidewards();
            }
        }

        protected override ToppleMode UpdateTarget(Direction direction)
        {
            GameFieldTile target = GameFieldTile.GetNeighbour(direction);

            if (target == null)
            {
                TargetTile = null;
                FallingDirection = direction;
                return ToppleMode.DownwardsFailure;
            }

            if (target.PlatformTile != null)
            {
                TargetTile = target;
                FallingDirection = direction;
                Debug.Log("Sidewards " + FallingDirection);
                _sidewardsClosingGap = false;

                return ToppleMode.Sidewards;
            }

            // This is the tile one step past the empty neighbour; a platform there means the gap
            // is exactly one tile wide and can be bridged.
            Index index = target.Index.GetNext(direction);

            if (GameField.IsWithinBoundaries(index))
            {
                var indirectTarget = GameField.GetTile(index);

                if (indirectTarget != null && indirectTarget.PlatformTile != null)
                {
                    TargetTile = target;
                    FallingDirection = direction;
                    _sidewardsClosingGap = true;
                    Debug.Log("Sidewards Close Gap! " + FallingDirection);

                    return ToppleMode.Sidewards;
                }
            }

            // Scans down from the empty neighbour until it finds a tile with a platform or runs
            // off the field (null), and the null case becomes DownwardsFailure.
            do
            {
                target = target.GetNeighbour(Direction.Down);
            } while ((target != null) && (target.PlatformTile == null));

            TargetTile = target;
            FallingDirection = direction;

            Debug.Log("Downwards " + FallingDirection);
            return target != null ? ToppleMode.Downwards : ToppleMode.DownwardsFailure;
        }
    }
}
