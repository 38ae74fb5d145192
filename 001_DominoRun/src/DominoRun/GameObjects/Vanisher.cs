/*
 * A block that disappears as soon as it falls sidewards or downwards: it removes and deletes
 * itself, plays the vanish sound, re-evaluates block states and counts the vanish.
 */
using DominoRun.Data;

using UnityEngine;

namespace DominoRun.GameObjects
{
    public class Vanisher : Block
    {
        protected override void SetType()
        {
            Type = BlockType.Vanisher;
        }

        protected override void HandleSidewards()
        {
            Vanish();
        }

        protected override void HandleDownwards()
        {
            Vanish();
        }

        private void Vanish()
        {
            Remove();
            Destroy(this);
            Delete();

            PlaySound(SoundNames.Vanish);

            GameField.Logic.EvaluateBlockStates();
            GameField.IncreaseGameStatisticValue(StatisticType.BlocksVanished);
        }
    }
}
