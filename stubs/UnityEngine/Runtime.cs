// Stand-in for the engine's runtime services: Time, Random, Input, Application, Debug, Resources,
// Sprite, TextAsset and the inspector attributes, each doing what the game relies on.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        public static void InitState(int seed) { _random = new System.Random(seed); }

        /// <summary>Max excluded, as in the engine.</summary>
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }

        /// <summary>Both ends included, as in the engine.</summary>
        public static float Range(float min, float max) { return min + _random.Next(0, 1000001) / 1000000f * (max - min); }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        /// <summary>The host presses a key; it reads as down for the next frame.</summary>
        public static void Press(KeyCode key) { _down.Add(key); }
        internal static void Clear() { _down.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
    }

    public static class Application
    {
        public static string version = "1.0";
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");

        public static void Quit() { Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Engine.Print("[open url] " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public static class Resources
    {
        /// <summary>The Resources folder beside the program.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path.Replace('\\', '/'));
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".xml"))
            {
                return new TextAsset { name = path, text = File.ReadAllText(file + ".xml") } as T;
            }
            if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
            {
                var bytes = File.ReadAllBytes(file + ".png");
                // Width and height stand big-endian at bytes 16 and 20 of a PNG; 100 pixels a unit.
                int w = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
                int h = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
                return new Sprite { name = path, bounds = new Bounds { size = new Vector3(w / 100f, h / 100f, 0) } } as T;
            }
            return null;
        }
    }

    public enum TextAnchor
    {
        MiddleLeft = 3,
        MiddleCenter = 4
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
