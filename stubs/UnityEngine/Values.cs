// Stand-in for the Unity engine, not Unity: values, time, randomness, saved prefs, resources, sound and
// scene loading, with only the members that the game's scripts and the example host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds plain values, frame time, seedable randomness, prefs kept in a dictionary, and assets
    /// by key. Sound and animation here only record their last clip or state.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    // Kept as Euler angles: nothing here composes rotations.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Kept as a device keeps them; Load and Save read and write a file of key=value lines.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
        static string path;

        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value.ToString(); }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }

        public static void Load(string file)
        {
            prefs.Clear();
            path = file;
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                    prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        public static void Save()
        {
            if (!string.IsNullOrEmpty(path)) File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    // What the host put into the build's Resources folder.
    public static class Resources
    {
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object { return Assets.TryGetValue(path, out Object o) ? o as T : null; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed;
        /// <summary>
        /// Plays nothing, unlike Unity: it only records the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.WorldSpace;
    }

    public static class Application
    {
        /// <summary>
        /// Loads at once, before the call returns, unlike Unity, where a scene load finishes in the
        /// next frame.
        /// </summary>
        public static void LoadLevel(string name) { Engine.Load(name); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.Load(sceneName); }
    }
}
