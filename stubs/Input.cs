// Stand-in for Unity's Input: the host presses and releases keys with SetKey; a key counts as
// "down" in the first frame after it went down.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // The stand-in's own call, for the host.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) pressed.Add(key);
            else if (!down) held.Remove(key);
        }

        internal static void ReleaseAll()
        {
            held.Clear();
            pressed.Clear();
            down.Clear();
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool anyKeyDown => down.Count > 0;

        public static float GetAxisRaw(string axis)
        {
            if (axis != "Horizontal") return 0;
            return (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0);
        }

        public static float GetAxis(string axis) => GetAxisRaw(axis);

        public static bool GetButtonDown(string button) => button switch
        {
            "Jump" => GetKeyDown(KeyCode.Space),
            "Fire1" => GetKeyDown(KeyCode.LeftControl),
            _ => false
        };
    }
}
