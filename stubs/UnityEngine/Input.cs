// Stand-in for UnityEngine.Input and UnityEngine.KeyCode (Unity engine): the keys that the host
// (EngineHost) holds for a frame; there is no mouse, so its position stays at the origin.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        B,
        D,
        I,
        P,
        S,
        Y,
        Z,
        LeftAlt,
        RightAlt,
        LeftControl,
        RightControl
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }

        // Keys are held for one frame only.
        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
            held.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            heldBefore.Clear();
        }
    }
}
