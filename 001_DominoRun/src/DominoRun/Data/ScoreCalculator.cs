/*
 * Turns a finished run's time and move count into a score and a medal. CalculateScore starts from
 * a base of 5000 and walks the gap to each target one whole unit at a time. For each unit it looks
 * up points in one of two static threshold tables, which the static constructor fills. Rows for
 * beating a target give bonuses, and rows for missing it give penalties. A leftover fraction of a
 * second adds a proportional share, the total is clamped at zero, and CalculateMedal maps that
 * score onto medal bands.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DominoRun.Data
{
    public class ScoreCalculator
    {
        #region Private class

        /// <summary>
        /// One table row. A unit at distance d from the target earns ScorePoints when d &gt;
        /// GreaterThan. IsLess decides whether the row applies to beating the target (true) or to
        /// missing it (false).
        /// </summary>
        private class ScoreEntry<T>
        {
            #region Constructor

            public ScoreEntry(T greaterThan, int scorePoints, bool isLess)
            {
                GreaterThan = greaterThan;
                ScorePoints = scorePoints;
                IsLess = isLess;
            }

            public ScoreEntry(T greaterThan, int scorePoints)
                : this(greaterThan, scorePoints, false)
            {
            }

            #endregion

            #region Properties

            public bool IsLess { get; private set; }

            public T GreaterThan { get; private set; }

            public int ScorePoints { get; private set; }

            #endregion
        }

        #endregion

        #region Constants

        private static int _baseScore;

        private static List<ScoreEntry<int>> _moves;

        private static List<ScoreEntry<float>> _times;

        #endregion

        #region Constructor

        static ScoreCalculator()
        {
            _baseScore = 5000;

            _moves = new List<ScoreEntry<int>>();
            _times = new List<ScoreEntry<float>>();

            // (moves) Less than
            _moves.Add(new ScoreEntry<int>(35, 1, true));
            // Within each IsLess group the thresholds must stay in descending order. The lookups
            // take the first row whose threshold is below the distance, so a row placed out of
            // order would shadow other rows or be shadowed by them.
            _moves.Add(new ScoreEntry<int>(25, 5, true));
            _moves.Add(new ScoreEntry<int>(15, 10, true));
            _moves.Add(new ScoreEntry<int>(5, 20, true));
            _moves.Add(new ScoreEntry<int>(0, 100, true));

            // (moves) Greater than:
            _moves.Add(new ScoreEntry<int>(50, -1));
            _moves.Add(new ScoreEntry<int>(25, -5));
            _moves.Add(new ScoreEntry<int>(20, -10));
            _moves.Add(new ScoreEntry<int>(15, -25));
            _moves.Add(new ScoreEntry<int>(10, -50));
            _moves.Add(new ScoreEntry<int>(5, -100));
            _moves.Add(new ScoreEntry<int>(0, -200));

            // (time) Less than
            _times.Add(new ScoreEntry<float>(135, 1, true));
            _times.Add(new ScoreEntry<float>(35, 5, true));
            _times.Add(new ScoreEntry<float>(10, 10, true));
            _times.Add(new ScoreEntry<float>(5, 25, true));
            _times.Add(new ScoreEntry<float>(0, 50, true));

            // (time) Greater than:
            _times.Add(new ScoreEntry<float>(120, -1));
            _times.Add(new ScoreEntry<float>(60, -2));
            _times.Add(new ScoreEntry<float>(40, -5));
            _times.Add(new ScoreEntry<float>(30, -10));
            _times.Add(new ScoreEntry<float>(20, -20));
            _times.Add(new ScoreEntry<float>(10, -50));
            _times.Add(new ScoreEntry<float>(6, -100));
            _times.Add(new ScoreEntry<float>(0, -150));
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Moves example: 7 over the target adds -200 for each of units 1 to 5, where only the 0
        /// row matches. It then adds -100 for units 6 and 7, for a total of -1200. Three under adds
        /// +100 three times. Equal values give a zero distance and leave the base untouched.
        /// </summary>
        public static int CalculateScore(float aimTime, float time, int aimMoves, int moves)
        {
            var score = _baseScore;

            // Moves calculation:
            var deltaMoves = Math.Abs(moves - aimMoves);
            var isMovesLess = moves <= aimMoves;
            for (var deltaMovesFrag = 1; deltaMovesFrag <= deltaMoves; deltaMovesFrag++) {
                score += GetMovesScore(deltaMovesFrag, isMovesLess);
            }

            // Time calculation:
            var deltaTime = Math.Abs(time - aimTime);
            var isTimeLess = time <= aimTime;
            // After this loop deltaTimeFrag is the first whole step past deltaTime, and the
            // fast-forward below relies on that.
            var deltaTimeFrag = (float) 1;
            for (; deltaTimeFrag <= deltaTime; deltaTimeFrag++) {
                score += GetTimeScore(deltaTimeFrag, isTimeLess);
            }

            // Time fast-forward:
            var res = deltaTimeFrag - deltaTime;
            // A whole-number gap leaves res at exactly 1, so nothing is added; only a res strictly
            // between Epsilon and 1 counts.
            if (res > float.Epsilon && res < 1) {
                score += GetTimeScoreFragment(1 - res, isTimeLess);
            }

            // The score never goes below 0, so a badly missed run gets Medal.None from
            // CalculateMedal.
            if (score < 0) {
                score = 0;
            }

            return score;
        }

        /// <summary>
        /// Bands are checked from the top. The base score or more is Platinum, so any net penalty
        /// drops a run below it. Scores under 1 get no medal.
        /// </summary>
        public static Medal CalculateMedal(int score)
        {
            if (score >= 5000) {
                return Medal.Platinum;
            }
            if (score >= 4000) {
                return Medal.Gold;
            }
            if (score >= 2000) {
                return Medal.Silver;
            }
            if (score >= 1) {
                return Medal.Bronze;
            }

            return Medal.None;
        }

        #endregion

        #region Private methods

        private static int GetMovesScore(int deltaMoves, bool isLess)
        {
            // Takes the first row in the matching group whose threshold the distance exceeds, and
            // returns 0 when no row matches.
            var entry = _moves.FirstOrDefault(m => m.IsLess == isLess && deltaMoves > m.GreaterThan);

            return entry != null ? entry.ScorePoints : 0;
        }

        private static int GetTimeScore(float deltaTime, bool isLess)
        {
            var entry = _times.FirstOrDefault(m => m.IsLess == isLess && deltaTime > m.GreaterThan);

            return entry != null ? entry.ScorePoints : 0;
        }

        private static int GetTimeScoreFragment(float deltaTime, bool isLess)
        {
            var entry = _times.FirstOrDefault(m => m.IsLess == isLess && deltaTime > m.GreaterThan);
            if (entry == null) {
                return 0;
            }

            // The fraction is below 1, so only a 0-threshold row can match: +50 when beating the
            // target, -150 when missing it. Those points are scaled by the fraction and rounded
            // with Math.Round's default round-half-to-even rule.
            return (int)Math.Round((double) entry.ScorePoints * deltaTime, 0);
        }

        #endregion
    }
}
