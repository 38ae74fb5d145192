/*
 * Noesis font weight names, Thin 0 through UltraBlack 15, each with its own value.
 */
namespace Noesis
{
	public enum FontWeight
	{
		Thin,
		ExtraLight,
		UltraLight,
		Light,
		Normal,
		Regular,
		Medium,
		DemiBold,
		SemiBold,
		Bold,
		ExtraBold,
		UltraBold,
		Black,
		Heavy,
		ExtraBlack,
		UltraBlack
	}
}
