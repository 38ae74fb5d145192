/*
 * Extension method that turns an EasyTouch swipe direction into the game's Direction, handling
 * only the left, right, up and down swipes.
 */
using DominoRun.Data;
using UnityEngine;

namespace DominoRun
{
	public static class InteractionHelper
	{
		public static Direction ConvertToDirection(this EasyTouch.SwipeDirection swipeDirection)
		{
			if (swipeDirection == EasyTouch.SwipeDirection.Left)
			{
				return Direction.Left;
			}
			if (swipeDirection == EasyTouch.SwipeDirection.Right)
			{
				return Direction.Right;
			}
			if (swipeDirection == EasyTouch.SwipeDirection.Up)
			{
				return Direction.Up;
			}
			if (swipeDirection == EasyTouch.SwipeDirection.Down)
			{
				return Direction.Down;
			}

			// Any other swipe value maps to Direction.None.
			return Direction.None;
		}
	}
}
