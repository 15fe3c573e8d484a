// Stand-in for the Unity engine (UnityEngine.Input): there is no input device here: no key, button or touch is ever down, axes are 0.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only a few KeyCode values exist here, and every query reports idle input: keys and buttons
    /// up, axes and mouse position zero, no touches.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Tab = 9, Return = 13, Space = 32, BackQuote = 96, A = 97, D = 100, F = 102, O = 111, S = 115, W = 119,
        LeftShift = 304, LeftControl = 306, LeftAlt = 308
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

        public static float GetAxis(string axisName) { return 0f; }

        public static bool GetKey(KeyCode key) { return false; }

        public static bool GetKey(string name) { return false; }

        public static bool GetKeyDown(KeyCode key) { return false; }

        public static bool GetKeyDown(string name) { return false; }

        public static bool GetKeyUp(string name) { return false; }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }
    }
}
