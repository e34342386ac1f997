// Stand-in for the engine's Time, Input, Application, Cursor, Debug, ScriptableObject and TextAsset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            unscaledTime += seconds;
            time += deltaTime;
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        Pause,
        Space,
        Return
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        /// <summary>
        /// A public field the host writes directly, unlike Unity, where mousePosition is read-only
        /// and comes from the real pointer.
        /// </summary>
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        /// <summary>
        /// The host presses a key for the next frame; it is released after that frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            _down.Add(key);
        }

        internal static void EndFrame()
        {
            _down.Clear();
        }
    }

    public static class Application
    {
        public static string version { get; set; } = "1.0";

        /// <summary>
        /// Only logs the address, while Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public enum CursorLockMode
    {
        None
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Makes the object and runs its OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only OnEnable is run here; Unity also calls Awake before it.
            T so = (T)Activator.CreateInstance(typeof(T), true);
            so.name = typeof(T).Name;
            Host.Call(so, "OnEnable");
            return so;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
