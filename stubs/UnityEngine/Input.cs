// Stand-in for the Unity engine: Input, fed by the host (keys, mouse buttons, touches, axes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds input state that the host sets and game code reads back; a key press is stamped with
    /// the next frame number, so GetKeyDown is true for exactly that one frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> pressFrames = new Dictionary<KeyCode, int>();
        static readonly HashSet<int> mouseButtons = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] currentTouches = new Touch[0];

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; set; }

        // Host: a key going down counts as pressed (GetKeyDown) on the next frame.
        public static void SetKey(KeyCode key, bool held)
        {
            if (held && !keys.Contains(key)) pressFrames[key] = Time.frameCount + 1;
            if (held) keys.Add(key);
            else keys.Remove(key);
        }

        public static void SetMouseButton(int button, bool held)
        {
            if (held) mouseButtons.Add(button);
            else mouseButtons.Remove(button);
        }

        public static void SetTouches(params Touch[] touches)
        {
            currentTouches = touches ?? new Touch[0];
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return pressFrames.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        // Unity's key names: "space", "escape", "up", "a", ...
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }

        static KeyCode KeyFromName(string name)
        {
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
            }
            KeyCode key;
            if (Enum.TryParse(name, true, out key)) return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetMouseButton(int button) { return mouseButtons.Contains(button); }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis never set reads 0 here, whereas Unity throws an ArgumentException for an
            // axis missing from its Input settings.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static int touchCount { get { return currentTouches.Length; } }
        public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
        public static Touch GetTouch(int index) { return currentTouches[index]; }

        internal static void Clear()
        {
            keys.Clear();
            pressFrames.Clear();
            mouseButtons.Clear();
            axes.Clear();
            currentTouches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    // Fields are settable so the host can make touches.
    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }
}
