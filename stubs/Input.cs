// Stand-in for Unity's Input: the host presses and releases keys with SetKey; a key counts as
// "down" in the first frame after it went down.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // The stand-in's own call, for the host.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) held.Add(key);
            else held.Remove(key);
        }

        internal static void ReleaseAll()
        {
            held.Clear();
            heldLastFrame.Clear();
            down.Clear();
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(held.Where(k => !heldLastFrame.Contains(k)));
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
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
