// Stand-in for Unity's runtime services (Time, Input, Screen, Application, PlayerPrefs, Debug, Random), its
// yield instructions, attributes, and the renderer and asset types the game names. A renderer stand-in: nothing is
// drawn, and a screenshot is a blank placeholder PNG. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
        public static int captureFramerate { get; set; }

        internal static void Reset()
        {
            deltaTime = time = unscaledTime = 0;
            timeScale = 1;
            frameCount = captureFramerate = 0;
        }
    }

    public enum KeyCode { Space }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => EngineRunner.keys.Contains(key);
        public static float GetAxis(string axisName) => EngineRunner.axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => EngineRunner.buttons.Contains(buttonName);
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public static class Application
    {
        public static void Quit() => EngineRunner.QuitRequested = true;

        /// <summary>Nothing is rendered here: the shot is a blank 1 by 1 PNG placeholder.</summary>
        public static void CaptureScreenshot(string filename) =>
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
    }

    /// <summary>Integer preferences kept as key=value lines in a file, so they last between runs.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file; PLAYERPREFS_PATH overrides the default in the working folder.</summary>
        public static readonly string Path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class AudioClip : Object { }
    public class Texture2D : Object { }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public int sortingLayerID;
        public int sortingOrder;
    }

    /// <summary>Missing art is a blank placeholder: a sprite renderer with nothing to draw.</summary>
    public class SpriteRenderer : Renderer { }

    public static class SortingLayer
    {
        public static int NameToID(string name) => name.GetHashCode();
    }
}
