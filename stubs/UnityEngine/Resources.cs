// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset (Unity engine): text resources are
// read from the shipped Assets/Resources beside the program. A resource is named without its file
// extension ("Database/v1.0.0.0.sql" is Database/v1.0.0.0.sql.txt). Other assets (textures,
// materials, prefabs, mixers) are not shipped, except blank placeholders: Load gives a blank object
// of the asked type for a placeholder file of that name, else null.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        private static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path);
            string found = File.Exists(file + ".txt") ? file + ".txt" : null;
            string folder = Path.GetDirectoryName(file);
            if (found == null && Directory.Exists(folder))
            {
                found = Array.Find(Directory.GetFiles(folder), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(file));
            }
            if (found == null && File.Exists(file)) found = file;
            if (found == null) return null;
            if (!type.IsAssignableFrom(typeof(TextAsset)))
            {
                return type.GetConstructor(Type.EmptyTypes) != null ? (Object)Activator.CreateInstance(type) : null;
            }
            return new TextAsset(File.ReadAllText(found)) { name = Path.GetFileName(path) };
        }
    }
}
