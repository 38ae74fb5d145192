/*
 * Noesis key time kinds Uniform, Percent, TimeSpan and Paced, numbered 0 to 3.
 */
namespace Noesis
{
	public enum KeyTimeType
	{
		Uniform,
		Percent,
		TimeSpan,
		Paced
	}
}
