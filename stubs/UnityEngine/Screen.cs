// Stand-in for UnityEngine.Screen (Unity engine): 1280x720 unless the host sets another size.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1280;

        public static int height { get; internal set; } = 720;

        public static float dpi { get { return 96f; } }

        internal static void Reset()
        {
            width = 1280;
            height = 720;
        }
    }
}
