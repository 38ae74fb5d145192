// Stand-in for UnityEngine.Input and UnityEngine.KeyCode (Unity engine): the keys and mouse
// position that the host (EngineHost) sets for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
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

        public static Vector3 mousePosition { get; internal set; }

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
            mousePosition = Vector3.zero;
        }
    }
}
