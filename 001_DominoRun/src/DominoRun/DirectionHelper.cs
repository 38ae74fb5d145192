/*
 * Maps each of the four directions to its opposite, so Left gives Right and Up gives Down.
 */
using DominoRun.Data;
using UnityEngine;

namespace DominoRun
{
	public static class DirectionHelper
	{
		public static Direction GetOppositeDirection(Direction direction)
		{
			if (direction == Direction.Left)
			{
				return Direction.Right;
			}
			if (direction == Direction.Right)
			{
				return Direction.Left;
			}
			if (direction == Direction.Up)
			{
				return Direction.Down;
			}
			if (direction == Direction.Down)
			{
				return Direction.Up;
			}

			// Reached for Direction.None or any value other than the four handled ones.
			return Direction.None;
		}
	}
}
