/*
 * Enumerations for the easing curve, the followed axes, the movement plane and which update call
 * is used.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum EaseType
	{
		EaseInOut,
		EaseOut,
		EaseIn,
		Linear
	}

	public enum FollowMode
	{
		BothAxis,
		HorizontalAxis,
		VerticalAxis
	}

	public enum MovementAxis
	{
		XY,
		XZ,
		YZ
	}

	public enum UpdateType
	{
		LateUpdate,
		FixedUpdate,
		ManualUpdate
	}
}
