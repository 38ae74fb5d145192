// Stand-in for UnityEngine.Camera (Unity engine): perspective or orthographic projection maths
// between world, screen (pixels, origin bottom left) and viewport (0..1) points. Camera.main is the
// camera tagged "MainCamera"; when the scene has none, one is made at (0, 0, -10) looking along +z.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float? _aspect;

        public float fieldOfView { get; set; } = 60f;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float aspect { get { return _aspect ?? (float)Screen.width / Screen.height; } set { _aspect = value; } }

        /// <summary>
        /// This is always the whole screen in this stub; Unity scales it by the camera's viewport
        /// rect.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }

        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in EngineHost.gameObjects)
                {
                    if (!gameObject.isDestroyed && gameObject.tag == "MainCamera" && gameObject.activeInHierarchy)
                    {
                        Camera camera = gameObject.GetComponent<Camera>();
                        if ((object)camera != null && camera.enabled) return camera;
                    }
                }
                // Unity's Camera.main gives null when no enabled camera is tagged MainCamera; this
                // stub makes and returns a new camera instead.
                GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
                cameraObject.transform.position = new Vector3(0f, 0f, -10f);
                return cameraObject.AddComponent<Camera>();
            }
        }

        // Half the height of the view at the given depth.
        private float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeight(local.z);
            return new Vector3(0.5f + local.x / (halfHeight * aspect) * 0.5f, 0.5f + local.y / halfHeight * 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * pixelWidth, viewport.y * pixelHeight, viewport.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeight(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfHeight * aspect, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        // From the near plane through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }
}
