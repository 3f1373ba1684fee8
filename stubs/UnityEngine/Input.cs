// Stand-in for UnityEngine.Input: the keys, mouse buttons, mouse position and axes that the host
// sets. A pressed key is down for one frame, held during it, and up the frame after; a held key is
// down on its first frame, held until it is released, and up the frame after.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Space, H, LeftShift, Mouse0, Mouse1, Mouse2,
        Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), current = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>Set by the host: the key goes down at the start of the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        /// <summary>Set by the host: the key goes down at the start of the next frame and stays held until Release.</summary>
        public static void Hold(KeyCode key) => held.Add(key);

        public static void Release(KeyCode key) => held.Remove(key);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void BeginFrame()
        {
            pressed.UnionWith(held);
            up.Clear();
            up.UnionWith(current);
            up.ExceptWith(pressed);
            down.Clear();
            down.UnionWith(pressed);
            down.ExceptWith(current);
            current.Clear();
            current.UnionWith(pressed);
            pressed.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => current.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static bool anyKeyDown => down.Count > 0;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}
