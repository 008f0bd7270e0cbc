// Stand-in for the Unity engine's saved preferences, console, keys, camera, sound and coroutine waits.
// Only the members that the game's scripts and the start call. Not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A small store in the text file PlayerPrefs.txt in the working folder, one key=value a
    /// line: read at first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));

        /// <summary>Empties the store, the file too.</summary>
        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { A, Q }

    public static class Input
    {
        /// <summary>True while the host holds the key.</summary>
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera of the object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    /// <summary>Plays nothing; tells whether it would be playing.</summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        /// <summary>The clip's length in seconds.</summary>
        public float length = 1;
        double startedAt = double.NegativeInfinity;

        public void Play() => startedAt = Engine.now;
        public void Stop() => startedAt = double.NegativeInfinity;
        public bool isPlaying => loop ? !double.IsNegativeInfinity(startedAt) : Engine.now < startedAt + length;
    }

    /// <summary>A blank placeholder for art, known by its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
