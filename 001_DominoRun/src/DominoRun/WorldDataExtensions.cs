/*
 * Classifies a world record by casting its stored integer WorldType to the enum and comparing it
 * with a single member. It also returns the world's Android leaderboard ID.
 */
namespace DominoRun
{
	using DominoRun.Data;
	using DominoRun.Data.Embedded;

    public static class WorldDataExtensions
    {
        /// <summary>
        /// Checks if the world data is in Standard, Free or Paid type
        /// </summary>
        /// <param name="world"></param>
        /// <returns></returns>
        public static bool IsStandardOrFreeOrPaid(this WorldData world)
        {
            // ContentManager indexes only the worlds that pass this test, so own-created and
            // downloaded worlds never get a WorldContent.
            return world.IsStandard() || world.IsFree() || world.IsPaid();
        }

        /// <summary>
        /// Checks if the world data is in Standard type
        /// </summary>
        /// <param name="world"></param>
        /// <returns></returns>
        public static bool IsStandard(this WorldData world)
        {
            // Each predicate matches exactly one member, so a stored value that is not a defined
            // WorldType makes all of them false.
            return (WorldType) world.WorldType == WorldType.Standard;
        }

        /// <summary>
        /// Checks if the world data is in Free type
        /// </summary>
        /// <param name="world"></param>
        /// <returns></returns>
        public static bool IsFree(this WorldData world)
        {
            return (WorldType)world.WorldType == WorldType.Free;
        }

        /// <summary>
        /// Checks if the world data is in Paid type
        /// </summary>
        /// <param name="world"></param>
        /// <returns></returns>
        public static bool IsPaid(this WorldData world)
        {
            return (WorldType)world.WorldType == WorldType.Paid;
        }
        /// <summary>
        /// Checks if the world data is own created content
        /// </summary>
        /// <param name="world"></param>
        /// <returns></returns>
        public static bool IsOwnCreatedContent(this WorldData world)
        {
            // Own-created content is excluded from IsStandardOrFreeOrPaid.
            return (WorldType)world.WorldType == WorldType.OwnCreatedContent;
        }
        /// <summary>
        /// Checks if the world data is downloaded content
        /// </summary>
        /// <param name="world"></param>
        /// <returns></returns>
        public static bool IsDownloadedUserContent(this WorldData world)
        {
            // Downloaded user content is also excluded from IsStandardOrFreeOrPaid.
            return (WorldType)world.WorldType == WorldType.DownloadedUserContent;
        }

        public static string GetPlatformLeaderboardID(this WorldData world)
        {
            // Returns the Android leaderboard ID for this world.
            return world.AndroidLeaderboardID;
        }
    }
}
