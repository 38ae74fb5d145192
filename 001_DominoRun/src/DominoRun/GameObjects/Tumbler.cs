/*
 * A block that rolls instead of lying flat. Each time a sideways fall comes to rest, it moves to
 * the next tile if that tile has neither a block nor a special object, flips its upside-down flag,
 * tweens position and Z rotation, and raises up to fall again. If the next tile is occupied, it
 * settles as resting. The exception is a tile holding a block that isn't resting, settled or
 * blocking; then it waits.
 */
using System;
using DominoRun.Data;
using Taldaza;
using UnityEngine;
using Index = DominoRun.Data.Index;

namespace DominoRun.GameObjects
{
    public class Tumbler : Block
    {
        protected override void SetType()
        {
            Type = BlockType.Tumbler;
        }

        protected override void HandlePhysics()
        {
            base.HandlePhysics();

            if (ToppleMode == ToppleMode.Sidewards)
            {
                // A sleeping body means the current sideways fall has come to rest, so a roll
                // starts only between falls.
                if (Rigidbody.IsSleeping())
                {
                    Index nextIndex = GameFieldTile.Index.GetNext(FallingDirection);
                    GameFieldTile target = GameField.GetTile(nextIndex);

                    if (!target.Blocks.HasBlock && target.SpecialObject == null)
                    {
                        OnMoveTo(target);
                        IsUpsideDown = !IsUpsideDown;

                        const float tumbleTime = 0.6f;

                        LeanTween.move(gameObject,
                            GameField.GetPositionForBlock(GameFieldTile.Index), tumbleTime);

                        float rotationValue = 0;

                        if (IsUpsideDown)
                        {
                            rotationValue = 180;
                        }

                        // This leaves the block one degree off upright toward its fall direction.
                        // For example, upside down and falling right gives 180 - 1 = 179, and
                        // upright and falling right gives -1, which wraps to 359.
                        rotationValue += IsFallingLeft ? 1f : -1f;

                        if (rotationValue < 0)
                        {
                            rotationValue += 360;
                        }

                        LeanTween.rotateZ(gameObject, rotationValue, tumbleTime);

                        ToppleMode = ToppleMode.SidewardsRaiseUp;
                        FellFlat = false;

                        GameField.IncreaseGameStatisticValue(StatisticType.BlocksTumbled);
                      
                    }
                    else
                    {
                        if (target.Blocks.HasBlock && !target.Blocks.HasAnyState(BlockState.Resting)
                            && !target.Blocks.IsSettledForWin && !target.Blocks.IsAnyBlocking)
                        {
                            return;
                        }

                        PlayRestSound();

                        State = BlockState.Resting;
                        ToppleMode = ToppleMode.Finished;
                        GameField.IncreaseGameStatisticValue(StatisticType.BlocksToppledFlat);

                        GameField.Logic.EvaluateBlockStates();
                    }
                }
            }
        }

        protected override void OnSidewardsFinished()
        {
        }
    }
}
