/*
 * The last block of a run, which can't be dragged or selected. On its first Sidewards step it
 * reports FinisherWasNotLast if any other unsettled block is resting, and FinisherMustFallFlat if
 * the tile it falls toward holds a block. On its first Finished step with no such error, it marks
 * itself settled for win, but only if no other block already is.
 */
using System.Linq;

using DominoRun.Data;

using UnityEngine;
namespace DominoRun.GameObjects
{
    public class Finisher : Block
    {
        private bool _isSettledForWin;

        private bool _hasError;
        private bool _handledErrorCheck;
        private bool _handledFinished;

        public override bool CanBeDragged
        {
            get { return false; }
        }

        public override bool IsSelectable
        {
            get { return false; }
        }

        public override bool IsSettledForWin
        {
            get { return _isSettledForWin; }
        }

        /// <summary>
        /// SetType also clears the win and error flags that the HandlePhysics checks latch.
        /// </summary>
        protected override void SetType()
        {
            Type = BlockType.Finisher;
            _isSettledForWin = false;
            _handledFinished = false;
            _handledErrorCheck = false;
            _hasError = false;
        }

        protected override void HandlePhysics()
        {
            base.HandlePhysics();

            // The _handled flags make both checks one-shot, so later HandlePhysics calls skip
            // them.
            if ((ToppleMode == ToppleMode.Finished) && !_handledFinished)
            {
                if (!_hasError)
                {
                    var otherSettledCount = GameField.Blocks.Items.Where(i => i.IsSettledForWin && (i != this)).Count();

                    if (otherSettledCount == 0)
                    {
                        _isSettledForWin = true;
                    }
                }

                _handledFinished = true;
            }
            else
            {
                if ((ToppleMode == ToppleMode.Sidewards) && !_handledErrorCheck)
                {
                    GameFieldTile target = GameFieldTile.GetNeighbour(FallingDirection);
                    bool targetHasBlock = (target != null) && target.Blocks.HasBlock;

                    var otherRestingCount = GameField.Blocks.Items.Where(i => (i.State == BlockState.Resting) && !i.IsSettledForWin && (i != this)).Count();

                    if (otherRestingCount != 0)
                    {
                        GameField.Logic.ReportError(LoseCauses.FinisherWasNotLast);
                        _hasError = true;
                    }

                    if (targetHasBlock)
                    {
                        GameField.Logic.ReportError(LoseCauses.FinisherMustFallFlat);
                        _hasError = true;
                    }

                    _handledErrorCheck = true;
                }
            }
        }
    }
}
