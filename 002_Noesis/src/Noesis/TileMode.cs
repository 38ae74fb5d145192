/*
 * Noesis tiling modes None, Tile, FlipX, FlipY and FlipXY, numbered 0 to 4.
 */
namespace Noesis
{
	public enum TileMode
	{
		None,
		Tile,
		FlipX,
		FlipY,
		FlipXY
	}
}
