// Stand-in for ProCamera2D (namespace Com.LuisPedroFonseca.ProCamera2D), the 2D camera library:
// the camera component and its numeric-boundaries, pan-and-zoom and zoom-to-fit parts. They move
// Camera.main at once (no easing, no following) and keep the values set. The "screen size" is half
// the height of the view on the plane z = 0.
using System;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        private static ProCamera2D _instance;

        // The component on Camera.main's object, with the parts the scene gives it.
        public static ProCamera2D Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject cameraObject = Camera.main.gameObject;
                    _instance = cameraObject.GetComponent<ProCamera2D>() ?? cameraObject.AddComponent<ProCamera2D>();
                    if (cameraObject.GetComponent<ProCamera2DNumericBoundaries>() == null) cameraObject.AddComponent<ProCamera2DNumericBoundaries>();
                    if (cameraObject.GetComponent<ProCamera2DPanAndZoomManual>() == null) cameraObject.AddComponent<ProCamera2DPanAndZoomManual>();
                }
                return _instance;
            }
        }

        public bool FollowHorizontal { get; set; } = true;

        public bool FollowVertical { get; set; } = true;

        private Camera Camera { get { return GetComponent<Camera>(); } }

        public float CameraDepthPos { get { return transform.position.z; } }

        internal float ScreenSize
        {
            get
            {
                Camera camera = Camera;
                return camera.orthographic ? camera.orthographicSize : -CameraDepthPos * (float)Math.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            }
        }

        // Half the width and half the height of the view on the plane z = 0.
        public Vector2 ScreenSizeInWorldCoordinates { get { return new Vector2(ScreenSize * Camera.aspect, ScreenSize); } }

        public void UpdateScreenSize(float newSize, float duration, EaseType easeType)
        {
            Camera camera = Camera;
            if (camera.orthographic)
            {
                camera.orthographicSize = newSize;
                return;
            }
            Vector3 position = transform.position;
            position.z = -newSize / (float)Math.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            transform.position = position;
        }

        public void MoveCameraInstantlyToPosition(Vector2 cameraPos)
        {
            transform.position = new Vector3(cameraPos.x, cameraPos.y, transform.position.z);
        }

        // Nothing is followed or eased here, so there is no movement state to clear.
        public void Reset(bool centerOnTargets)
        {
        }
    }

    public class BasePC2D : MonoBehaviour
    {
        public ProCamera2D ProCamera2D { get { return GetComponent<ProCamera2D>() ?? ProCamera2D.Instance; } }
    }

    public class ProCamera2DNumericBoundaries : BasePC2D
    {
        public bool UseNumericBoundaries { get; set; }

        public float LeftBoundary { get; set; }

        public float RightBoundary { get; set; }

        public float TopBoundary { get; set; }

        public float BottomBoundary { get; set; }
    }

    public class ProCamera2DPanAndZoomManual : BasePC2D
    {
        public float MaxZoomInAmount = 2f;

        // The screen size when the camera was set up.
        public float InitialCamSize { get; private set; }

        private void Awake() { InitialCamSize = ProCamera2D.ScreenSize; }

        public void PanBy(Vector2 delta) { PanBy((Vector3)delta); }

        public void PanBy(Vector3 delta)
        {
            ProCamera2D.MoveCameraInstantlyToPosition(transform.position + new Vector3(delta.x, delta.y, 0f));
        }

        public void PanTo(Vector2 position) { ProCamera2D.MoveCameraInstantlyToPosition(position); }

        // Changes the screen size by that fraction, no closer than MaxZoomInAmount allows.
        public void ZoomBy(float amount)
        {
            float size = Mathf.Max(ProCamera2D.ScreenSize * (1f + amount), InitialCamSize / MaxZoomInAmount);
            ProCamera2D.UpdateScreenSize(size, 0f, EaseType.Linear);
        }
    }

    public class ProCamera2DZoomToFitTargets : BasePC2D
    {
    }
}
