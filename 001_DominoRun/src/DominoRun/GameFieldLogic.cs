/*
 * Tracks the player's move and push counts and decides when a level is won or lost.
 * EvaluateBlockStates is the end check: once no block is active, it reports a win if no block is
 * still waiting unsettled, otherwise a loss. ReportError merges a loss cause and runs the loss
 * handling only once until Reset clears the flags. Both outcomes log the waiting blocks and raise
 * LevelWon or LevelLost; a win first computes the score from the timer's current time and the move
 * count.
 */
using System;
using System.Linq;

using UnityEngine;

using DominoRun.Data;
using DominoRun.GameObjects;

using Taldaza;

namespace DominoRun
{
	public class GameFieldLogic : BaseGameFieldExtension
	{
		/// <summary>
		/// Makes ReportError raise the loss statistic and LevelLost only once, even when several
		/// errors arrive; later causes are still merged into LevelStatus.
		/// </summary>
		private bool _wasLostHandled;
		private int _currentMoves;
		private int _currentPushCount;


		public event EventHandler<LevelWonEventArgs> LevelWon;
        public event EventHandler<LevelLostEventArgs> LevelLost;
        public event Action<int> CurrentMovesChanged;
		public event Action<int> CurrentPushCountChanged;


        public GameFieldLogic(GameField gameField)
            : base(gameField)
        {
		}


		/// <summary>
		/// Gets or sets the current moves made by the player. Only dragged blocks count as move.
		/// </summary>
		public int CurrentMoves
		{
			get { return _currentMoves; }
			set
			{
				// The event fires only on a real change, so setting the same value again raises
				// nothing.
				if (value != _currentMoves)
				{
					_currentMoves = value;

					if (CurrentMovesChanged != null)
						CurrentMovesChanged(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the current pushes made by the player. Toppled blocks count as push.
		/// </summary>
		public int CurrentPushCount
		{
			get { return _currentPushCount; }
			set
			{
				if (value != _currentPushCount)
				{
					_currentPushCount = value;

					if (CurrentPushCountChanged != null)
						CurrentPushCountChanged(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum amount of pushes by the player. Upon reaching this max count, no more blocks can be toppled.
		/// </summary>
		public int MaxPushCount { get; set; }

		/// <summary>
		/// Gets a flag indicating whether another push is possible by the player.
		/// </summary>
		public bool IsPushPossible
		{
			// Example: with MaxPushCount 1 a push is possible at count 0 but not at 1. The manager
			// sets MaxPushCount from the level on load; while it is 0 no push is possible.
			get { return CurrentPushCount < MaxPushCount; }
		}

		public bool IsFinished => IsWin || IsLose;

		public bool IsWin { get; private set; }

		public bool IsLose { get; private set; }

		/// <summary>
		/// Flags of every loss cause reported since the last Reset, combined with bitwise OR.
		/// </summary>
		public LoseCauses LevelStatus { get; set; }

        /// <summary>
        /// The move count is cleared only on request; a restore to the last save passes false and
        /// keeps the moves already made.
        /// </summary>
        public void Reset(bool resetCurrentMoves)
		{
            if (resetCurrentMoves)
			    CurrentMoves = 0;

            _wasLostHandled = false;

			CurrentPushCount = 0;

			IsWin = false;
			IsLose = false;

			LevelStatus = LoseCauses.None;
		}

        public void ReportError(LoseCauses causes)
        {
            // Merged before the handled check, so an error after the loss still adds its cause.
            LevelStatus |= causes;

            if (_wasLostHandled)
                return;

            // A loss overrides a win already set.
            IsLose = true;
            IsWin = false;

            Debug.LogWarning("IsLose");

            GameField.IncreaseGameStatisticValue(StatisticType.LevelsFailed);

            HandleLevelLost();

            _wasLostHandled = true;
        }
        
		/// <summary>
		/// Example: with one Active block it returns at once; with none active and one Waiting
		/// block not settled for win it reports NotAllStonesResting; with no such block it reports
		/// a win.
		/// </summary>
		public void EvaluateBlockStates()
		{
            if (IsFinished)
                return;

            var activeCount = GameField.Blocks.Items.Count(b => b.State == BlockState.Active);

		    if (activeCount > 0)
                return;         // there are still active blocks

            var waitingCount = GameField.Blocks.Items.Count(b => b.IsSettledForWin == false && b.State == BlockState.Waiting);

		    Debug.Log("EvaluateBlockStates waiting = " + waitingCount);

            if (waitingCount > 0)
		        ReportError(LoseCauses.NotAllStonesResting);
            else
                ReportWin();
        }

        private void ReportWin()
        {
            IsLose = false;
            IsWin = true;

            Debug.LogWarning("IsWin");

            GameField.IncreaseGameStatisticValue(StatisticType.LevelsWon);

            HandleLevelWon();
        }


        private void HandleLevelWon()
        {
            // Must run before LevelWon is raised, since the event carries Score and Medal.
            GameField.Score.UpdateScore(GameField.Timer.CurrentTime, CurrentMoves);

            LogLevelFinished();

            if (LevelWon != null)
				LevelWon(this, new LevelWonEventArgs(Singleton<GameConfig>.Instance.CurrentWorld, Singleton<GameConfig>.Instance.CurrentLevel, GameField.Score.Score, GameField.Score.Medal));
        }

        private void HandleLevelLost()
        {
            LogLevelFinished();
            
            if (LevelLost != null)
                LevelLost(this, new LevelLostEventArgs(GameField.Manager.LevelData));
        }

        private void LogLevelFinished()
        {
            var waitingBlocks = GameField.Blocks.Items.Where(b => b.IsSettledForWin == false && b.State == BlockState.Waiting);

            foreach (var b in waitingBlocks) {
                Debug.LogWarning("Waiting Block " + b.Type + " State " + b.State + " TM " + b.ToppleMode + " ID " + b.BlockIndex);
            }

		    Debug.LogWarning("Level finished");
        }
    }
}
