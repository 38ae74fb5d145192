/*
 * Enumerations for transition effect direction, its side, and the shader style used for
 * transitions.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TransitionFXDirection
	{
		Horizontal,
		Vertical
	}

	public enum TransitionFXSide
	{
		Left,
		Right,
		Up,
		Down
	}

	public enum TransitionsFXShaders
	{
		Fade,
		Circle,
		Shutters,
		Wipe,
		Blinds
	}
}
