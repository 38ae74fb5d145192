// Stand-in for LeanTween (global namespace), the tweening library: a tween applies its target value
// at once instead of over the given time.
using UnityEngine;

public class LeanTween
{
    public static void move(GameObject gameObject, Vector3 to, float time)
    {
        gameObject.transform.position = to;
    }

    // Sets the local rotation about z, in degrees.
    public static void rotateZ(GameObject gameObject, float to, float time)
    {
        Vector3 angles = gameObject.transform.localEulerAngles;
        gameObject.transform.localEulerAngles = new Vector3(angles.x, angles.y, to);
    }
}
