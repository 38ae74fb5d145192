/*
 * Names the three axis planes a grid can lie in: XY, XZ and YZ.
 */
namespace Taldaza.Grid
{
	public enum GridPlane
	{
		XY,
		XZ,
		YZ
	}
}
