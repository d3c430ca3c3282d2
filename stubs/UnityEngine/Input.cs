// Stand-in for the Unity engine: keyboard, mouse, display, clock and console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Space, LeftShift,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The pointer's position in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Holds or releases a key; a key newly held counts as pressed in the next frame.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (!held)
                Input.held.Remove(key);
            else if (Input.held.Add(key))
                pressed.Add(key);
        }

        /// <summary>Sets an axis such as "Mouse X" or "Mouse Y", the mouse's motion per frame.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void Clear()
        {
            held.Clear();
            pressed.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetButton(string buttonName) => GetKey(Button(buttonName));
        public static bool GetButtonDown(string buttonName) => GetKeyDown(Button(buttonName));

        /// <summary>
        /// Horizontal and Vertical read only W, A, S and D here, while Unity's default axes also
        /// take the arrow keys. An axis never given to SetAxis reads 0 here, whereas Unity throws
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.A),
            "Vertical" => Axis(KeyCode.W, KeyCode.S),
            _ => axes.GetValueOrDefault(axisName)
        };

        static KeyCode Button(string buttonName) => buttonName == "Fire1" ? KeyCode.Mouse0 : KeyCode.None;
        static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public struct RefreshRate
    {
        public double value;
    }

    public struct Resolution
    {
        public int width, height;
        public RefreshRate refreshRateRatio;
        public int refreshRate => (int)Math.Round(refreshRateRatio.value);
    }

    public static class Screen
    {
        internal static Resolution[] standard => new[] { new Resolution { width = 1920, height = 1080, refreshRateRatio = new RefreshRate { value = 60 } } };

        /// <summary>The display's modes; settable to stand for another display.</summary>
        public static Resolution[] resolutions { get; set; } = standard;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}
