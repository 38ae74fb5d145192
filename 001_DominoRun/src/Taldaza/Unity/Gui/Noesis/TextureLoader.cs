using Noesis;
using UnityEngine;
using Color = UnityEngine.Color;

namespace Taldaza.Unity.Gui.Noesis
{
    public static class TextureLoader
    {
        /// <summary>
        ///     Loads a TextureSource from a texture under the Resources folder (converts the pixels
        ///     to premultiplied alpha values when loading the texture).
        /// </summary>
        public static TextureSource LoadTextureSourceFromResources(string path)
        {
            return LoadTextureSourceFromResources(path, true);
        }

        public static TextureSource LoadTextureSourceFromResources(string path, bool convertToPremultipliedAlpha)
        {
            var tex = LoadTexture2DFromResources(path, convertToPremultipliedAlpha);

            if (tex != null) return new TextureSource(tex);
            return null;
        }

        /// <summary>
        ///     Loads a Texture2D from the Resources folder (converts the pixels
        ///     to premultiplied alpha values when loading the texture).
        /// </summary>
        public static Texture2D LoadTexture2DFromResources(string path)
        {
            return LoadTexture2DFromResources(path, true);
        }

        public static Texture2D LoadTexture2DFromResources(string path, bool convertToPremultipliedAlpha)
        {
            var tex = Resources.Load<Texture2D>(path);

            if (tex != null) return convertToPremultipliedAlpha ? ConvertToPremultipliedAlpha(tex) : tex;
            Debug.LogWarning("Resource not found: " + path);
            return null;
        }

        public static Texture2D ConvertToPremultipliedAlpha(Texture2D source)
        {
            var colors = source.GetPixels();
            var premultipliedColors = new Color[colors.Length];
            for (var i = 0; i < colors.Length; i++)
            {
                var c = colors[i];
                var a = c.a;
                premultipliedColors[i] = new Color(c.r * a, c.g * a, c.b * a, a);
            }

            var premultipliedTexture = new Texture2D(source.width, source.height, TextureFormat.ARGB32, false);
            premultipliedTexture.SetPixels(premultipliedColors);
            premultipliedTexture.Apply();

            return premultipliedTexture;
        }
    }
}
