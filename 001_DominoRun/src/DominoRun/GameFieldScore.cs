/*
 * Holds a level's targets and best results, and turns a won run's time and moves into a score and
 * medal through ScoreCalculator. Targets and previous bests are loaded from the level data on each
 * LevelLoaded event, subscribed in the constructor; the logic class calls UpdateScore when a level
 * is won.
 */
using System;

using Taldaza;

using DominoRun.Data;

using UnityEngine;

namespace DominoRun
{
	public class GameFieldScore : BaseGameFieldExtension
	{
		public GameFieldScore(GameField gameField)
			: base(gameField)
		{
			gameField.Manager.LevelLoaded += Manager_LevelLoaded;
		}


		public float AimTime { get; private set; }

		public float BestTime { get; private set; }

		public int AimMoves { get; private set; }

		public int BestMoves { get; private set; }

		public int Score { get; private set; }

		public int BestScore { get; private set; }

		public Medal Medal { get; private set; }

		public Medal BestMedal { get; private set; }


		public void UpdateScore(float currentTime, int currentMoves)
		{
			// A best of 0 means none recorded yet, so the first result becomes the best; lower
			// time and fewer moves count as better.
			if (BestTime == 0 || currentTime < BestTime)
				BestTime = currentTime;

			if (BestMoves == 0 || currentMoves < BestMoves)
				BestMoves = currentMoves;

			Debug.Log(String.Format(
				"AimTime: {0}, CurrentTime: {1}, AimMoves: {2}, CurrentMoves: {3}",
				AimTime,
				currentTime,
				AimMoves,
				currentMoves));

			Debug.Log("Time: " + currentTime + ", TimeString: " + currentTime.ToTimeString());

			float secondsOfMinute = currentTime % 60;

			Debug.Log("Mod: " + secondsOfMinute);

			Score = ScoreCalculator.CalculateScore(AimTime, currentTime, AimMoves, currentMoves);
			Medal = ScoreCalculator.CalculateMedal(Score);

			// Here higher counts as better, with 0 again meaning none recorded yet.
			if (BestScore == 0 || Score > BestScore)
				BestScore = Score;

			if (BestMedal == 0 || Medal > BestMedal)
				BestMedal = Medal;
			
			// Increases the statistic that the earned medal converts to.
			GameField.IncreaseGameStatisticValue(Medal.Convert());
		}

		/// <summary>
		/// Clears only best moves and best time; best score and medal stay.
		/// </summary>
		public void ResetBest()
		{
            BestMoves = 0;
            BestTime = 0;
		}


		private void Manager_LevelLoaded(object sender, LevelLoadedEventArgs e)
		{
			AimTime = e.Level.AimTime;
			BestTime = e.Level.BestTime;

			AimMoves = e.Level.AimMoves;
			BestMoves = e.Level.BestMoves;

			BestScore = e.Level.Score;
			BestMedal = (Medal)e.Level.Medal;

			// Clears the last run's result so a new level starts with no score or medal.
			Score = 0;
			Medal = Medal.None;
		}
	}
}
