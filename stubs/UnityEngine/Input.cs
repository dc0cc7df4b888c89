// Stands in for Unity's engine: keyboard and mouse input. The start holds keys down for frames;
// axes are read from the project's input settings (ProjectSettings/InputManager.txt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadPlus, KeypadMinus, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow,
        PageUp, PageDown, Home, End, Insert,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static readonly Dictionary<string, KeyValuePair<KeyCode, KeyCode>> axes = new Dictionary<string, KeyValuePair<KeyCode, KeyCode>>();
        static bool clickNow;

        public static Vector3 mousePosition { get; set; }

        /// <summary>Reads the input settings: a line an axis, "Name: negative key, positive key".</summary>
        public static void ReadSettings(string path)
        {
            axes.Clear();
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var parts = line.Split(':');
                var keys = parts[1].Split(',');
                axes[parts[0].Trim()] = new KeyValuePair<KeyCode, KeyCode>(
                    (KeyCode)Enum.Parse(typeof(KeyCode), keys[0].Trim()), (KeyCode)Enum.Parse(typeof(KeyCode), keys[1].Trim()));
            }
        }

        /// <summary>The keys the player holds from the next frame on.</summary>
        public static void Hold(IEnumerable<KeyCode> keys) { held = new HashSet<KeyCode>(keys); }
        /// <summary>The left mouse button goes down in the next frame.</summary>
        public static void Click() { clickNow = true; }

        internal static void Reset() { held.Clear(); before.Clear(); clickNow = false; mousePosition = Vector3.zero; }
        internal static void BeginFrame() { }
        internal static void EndFrame() { before = new HashSet<KeyCode>(held); clickNow = false; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        /// <summary>
        /// Only enum names such as "LeftShift" parse here, ignoring case. Unity's own key names
        /// such as "left shift" throw in this stub.
        /// </summary>
        public static bool GetKey(string key) => GetKey(Parse(key));
        public static bool GetKeyDown(string key) => GetKeyDown(Parse(key));
        static KeyCode Parse(string key) => (KeyCode)Enum.Parse(typeof(KeyCode), key, true);

        /// <summary>
        /// Returns exactly -1, 0 or 1 at once, like Unity's GetAxisRaw. Unity's GetAxis eases
        /// keyboard axes toward those values over several frames.
        /// </summary>
        public static float GetAxis(string name)
        {
            if (!axes.TryGetValue(name, out var keys)) throw new ArgumentException("Input Axis " + name + " is not setup.");
            return (GetKey(keys.Value) ? 1f : 0f) - (GetKey(keys.Key) ? 1f : 0f);
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && clickNow;
    }
}
