// Stand-in for UnityEngine.QualitySettings (Unity engine): the names of the graphics quality levels
// and the current level, kept (nothing is drawn).
namespace UnityEngine
{
    public static class QualitySettings
    {
        private const int DefaultLevel = 2;
        private static int _level = DefaultLevel;

        public static string[] names { get { return new[] { "Low", "Medium", "High" }; } }

        public static int GetQualityLevel() { return _level; }

        public static void SetQualityLevel(int index) { _level = Mathf.Clamp(index, 0, names.Length - 1); }

        internal static void Reset() { _level = DefaultLevel; }
    }
}
