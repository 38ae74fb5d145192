/*
 * String constants naming the sound for each gameplay event.
 */
namespace DominoRun
{
	public static class SoundNames
	{
		/// <summary>
		/// PlacePlatform, PlaceBlock and PlaceRemotePusher all hold the same string, so all three
		/// placements share one sound name.
		/// </summary>
		public const string PlacePlatform = "BlockPlacement";
		public const string PlaceBlock = "BlockPlacement";
		public const string PlaceRemotePusher = "BlockPlacement";
		public const string BlockHitGround = "BlockHitGround";
		public const string BlockRest = "BlockRest";
		public const string BlockTouch = "BlockTouch";
		public const string Bridger = "Bridger";
		public const string Explosion = "Explosion";
		public const string PusherPush = "PusherPush";
		public const string Rubble = "Rubble";
		public const string Splitter = "Splitter";
		public const string Vanish = "Vanish";
	}
}
