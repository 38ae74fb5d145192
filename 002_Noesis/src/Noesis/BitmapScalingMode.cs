/*
 * Noesis scaling modes with aliases: Linear equals LowQuality (1), Fant equals HighQuality (2),
 * NearestNeighbor is 3.
 */
namespace Noesis
{
	public enum BitmapScalingMode
	{
		Unspecified,
		LowQuality,
		HighQuality,
		Linear = 1,
		Fant = 2,
		NearestNeighbor = 3
	}
}
