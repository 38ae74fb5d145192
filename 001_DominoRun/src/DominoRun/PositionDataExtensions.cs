/*
 * Copies a position record's X and Y into a new Index, so stored grid positions can be used
 * wherever an Index is expected.
 */
namespace DominoRun
{
	using DominoRun.Data;

    public static class PositionDataExtensions
    {
        /// <summary>
        /// Gets an Index structure from BasePositionData
        /// </summary>
        public static Index GetIndex(this BasePositionData positionData)
        {
            return new Index(positionData.X, positionData.Y);
        }
    }
}
