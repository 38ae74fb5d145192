/*
 * Contract that replaces a float size for each step and exposes an order value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public interface ISizeOverrider
	{
		int SOOrder { get; set; }

		float OverrideSize(float deltaTime, float originalSize);
	}
}
