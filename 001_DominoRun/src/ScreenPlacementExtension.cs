/*
 * Moves a GameObject or Transform to one of nine screen anchor points, optionally inset by a pixel
 * offset, while keeping its depth relative to the camera. Every overload passes its arguments to
 * DoScreenPlacement, using a zero offset and Camera.main when those arguments are omitted. The
 * anchor is built in screen pixels and converted to a world point by the camera. That point is
 * written straight to the world position, so any parent offset is overridden.
 */
using UnityEngine;
public static class ScreenPlacementExtension
{
	public static void ScreenPlacement(this GameObject target, ScreenPosition position)
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position)
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}

	/// <summary>
	/// Builds a screen point from the anchor and the offset, then converts it to world space.
	/// Offset x is measured inward from the left or right edge, or rightward from the centre.
	/// Offset y is measured down from the top, down from the centre, or up from the bottom.
	/// Example: on an 800x600 screen, UpperRight with offset (20, 10) gives screen point (780,
	/// 590).
	/// </summary>
	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		Vector3 newPosition = Vector3.zero;
		// The world z difference between target and camera is the depth: a camera at z -10 and a
		// target at z 0 give 10, so the target keeps its z when the camera faces along the z axis.
		float distanceFromCamera = -renderingCamera.transform.position.z + target.position.z;
		switch (position)
		{
            case ScreenPosition.UpperLeft:
                newPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width and Screen.height are ints, so halving rounds down: an
                // 801-pixel-wide screen centres at 400.
                newPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.UpperRight:
                newPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.Left:
                newPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.Middle:
                newPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.Right:
                newPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.LowerLeft:
                newPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.LowerMiddle:
                newPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.LowerRight:
                newPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, distanceFromCamera));
                break;
		}
		// A position value that no case matches leaves newPosition at Vector3.zero, which moves
		// the target to the world origin.
		target.transform.position = newPosition;
	}
}
