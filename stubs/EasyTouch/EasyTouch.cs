// Stand-in for EasyTouch (global namespace), the touch gesture library: the static gesture events
// the project subscribes to and the Gesture they carry. No touches are read here: the host raises
// each event with EasyTouch.Raise and a Gesture whose picked object and positions it has set.
using UnityEngine;

public class Gesture
{
    public GameObject pickedObject;

    // Screen position in pixels.
    public Vector2 position;

    public EasyTouch.SwipeDirection swipe;

    public int touchCount = 1;

    public float deltaPinch;

    public Vector3 GetTouchToWorldPoint(float z)
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
    }
}

public class EasyTouch
{
    public enum SwipeDirection
    {
        None,
        Left,
        Right,
        Up,
        Down
    }

    public enum GestureEvent
    {
        TouchStart,
        TouchUp,
        SwipeStart,
        Swipe,
        SwipeEnd,
        DragStart,
        Drag,
        DragEnd
    }

    public delegate void GestureHandler(Gesture gesture);

    public static event GestureHandler On_TouchStart;
    public static event GestureHandler On_TouchUp;
    public static event GestureHandler On_SwipeStart;
    public static event GestureHandler On_Swipe;
    public static event GestureHandler On_SwipeEnd;
    public static event GestureHandler On_DragStart;
    public static event GestureHandler On_Drag;
    public static event GestureHandler On_DragEnd;
    public static event GestureHandler On_Pinch;
    public static event GestureHandler On_PinchEnd;

    public static Camera GetCamera(int index) { return Camera.main; }

    /// <summary>The host's side: raises one gesture event.</summary>
    public static void Raise(GestureEvent gestureEvent, Gesture gesture)
    {
        GestureHandler[] handlers = { On_TouchStart, On_TouchUp, On_SwipeStart, On_Swipe, On_SwipeEnd, On_DragStart, On_Drag, On_DragEnd };
        GestureHandler handler = handlers[(int)gestureEvent];
        if (handler != null) handler(gesture);
    }

    // Called by EngineHost.Reset: a new start subscribes afresh.
    internal static void RemoveAllHandlers()
    {
        On_TouchStart = On_TouchUp = On_SwipeStart = On_Swipe = On_SwipeEnd = null;
        On_DragStart = On_Drag = On_DragEnd = On_Pinch = On_PinchEnd = null;
    }
}
