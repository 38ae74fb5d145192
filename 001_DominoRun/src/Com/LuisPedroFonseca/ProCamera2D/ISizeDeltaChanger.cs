/*
 * Contract that maps a float size delta to an adjusted one, with an order value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public interface ISizeDeltaChanger
	{
		int SDCOrder { get; set; }

		float AdjustSize(float deltaTime, float originalDelta);
	}
}
