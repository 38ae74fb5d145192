/*
 * Easing curve kinds, from Step and Linear through Sine to polynomial powers up to Quintic.
 */
namespace Taldaza
{
	public enum EasingType
	{
		Step,
		Linear,
		Sine,
		Quadratic,
		Cubic,
		Quartic,
		Quintic
	}
}
