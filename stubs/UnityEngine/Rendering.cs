// Stand-in for the Unity engine's drawing types (UnityEngine.Renderer, MeshRenderer, SpriteRenderer,
// MeshFilter, Mesh, Material, Shader, Texture, Texture2D, TextureFormat, Sprite and
// UnityEngine.Rendering's ShadowCastingMode and ReflectionProbeUsage). Nothing is drawn: they keep
// what is set.
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }

    public enum ReflectionProbeUsage
    {
        Off,
        BlendProbes
    }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;

        public Material sharedMaterial { get; set; }

        // The renderer's own material: a copy of the shared one (or a blank one) made on first use.
        public Material material
        {
            get
            {
                // Unlike Unity, the copy doesn't replace sharedMaterial, which still returns the
                // old material, and the copy keeps the source's name without Unity's " (Instance)"
                // suffix.
                if ((object)_material == null) _material = (object)sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                return _material;
            }
            set { _material = value; }
        }

        public bool receiveShadows { get; set; } = true;

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        public bool useLightProbes { get; set; } = true;

        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;

        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }

        public Vector3[] normals { get; set; }

        public Vector2[] uv { get; set; }

        public int[] triangles { get; set; }

        public Bounds bounds { get; private set; }

        public void RecalculateBounds()
        {
            if (vertices == null || vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 min = vertices[0], max = vertices[0];
            foreach (Vector3 v in vertices)
            {
                min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>
        /// Does nothing here; Unity reorders the mesh's vertex and index data for faster drawing.
        /// </summary>
        public void Optimize()
        {
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here; Unity gives null when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material() { color = new Color(1f, 1f, 1f); }

        public Material(Shader shader) : this() { this.shader = shader; }

        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }

        public Shader shader { get; set; }

        public Color color { get; set; }

        public Texture mainTexture { get; set; }
    }

    public enum TextureFormat
    {
        ARGB32
    }

    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] _pixels;

        /// <summary>
        /// format and mipmap are ignored here; in Unity they set the storage format and whether
        /// mipmaps are made.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public Color[] GetPixels() { return (Color[])_pixels.Clone(); }

        public void SetPixels(Color[] colors) { _pixels = (Color[])colors.Clone(); }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public Vector2 pivot { get; private set; }

        public float pixelsPerUnit { get; private set; }

        // Its size in world units is the rectangle in pixels divided by pixelsPerUnit.
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
                Vector3 center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }
}
