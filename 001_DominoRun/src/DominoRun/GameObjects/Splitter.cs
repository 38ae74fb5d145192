/*
 * A block that, when hit from above, replaces itself with two standard blocks on the same tile,
 * set a tiny distance apart. The first topples right and the second left, and the split is
 * counted.
 */
using DominoRun.Data;
using Taldaza;
using UnityEngine;

namespace DominoRun.GameObjects
{
    public class Splitter : Block
    {
        protected override void SetType()
        {
            Type = BlockType.Splitter;
        }

        protected override void OnHitFromAbove()
        {
            // The tiny offset, scaled by the size factor, separates the two new blocks along x
            // while leaving both essentially at the tile's block position.
            const float offset = 0.000001f;

            Vector3 leftPosition =
                GameField.GetPositionForBlock(GameFieldTile.Index)
                - new Vector3(offset * Singleton<GameConfig>.Instance.SizeFactor, 0f, 0f);
            Vector3 rightPosition =
                GameField.GetPositionForBlock(GameFieldTile.Index)
                + new Vector3(offset * Singleton<GameConfig>.Instance.SizeFactor, 0f, 0f);

            Block myBlock = GameFieldTile.Blocks.FirstBlock;
            myBlock.Remove();
            GameFieldTile.RemoveFromTile(myBlock);
            Destroy(myBlock);

            Delete();

            GameField.Blocks.Add(BlockType.Standard, GameFieldTile.Index);

            // Indices 0 and 1 rely on the tile's block list being empty after this block was
            // removed, and on each Add appending to it.
            Block block = GameFieldTile.Blocks[0];

            block.transform.position = rightPosition;
            block.ApplyToppleDirect(Direction.Right);

            Debug.Log("Created Block " + block.BlockIndex);

            GameField.Blocks.Add(BlockType.Standard, GameFieldTile.Index);

            Block block2 = GameFieldTile.Blocks[1];

            block2.transform.position = leftPosition;
            block2.ApplyToppleDirect(Direction.Left);

            GameField.IncreaseGameStatisticValue(StatisticType.BlocksSplit);
            PlaySound(SoundNames.Splitter);
        }
    }
}
