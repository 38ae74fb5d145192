/*
 * Camera modes, from None through free movement and first and third person to following.
 */
namespace Taldaza.Unity.Cameras
{
	public enum CameraMode
	{
		None,
		FreeMovement,
		FirstPerson,
		ThirdPerson,
		Follow
	}
}
