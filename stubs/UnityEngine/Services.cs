// Stand-in for the Unity engine's static services (time, input, screen, application, saved
// settings, physics settings, random numbers, log, immediate GUI) and its social platform, where
// nobody is signed in.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 1 with no setter in this stub, unlike Unity, where timeScale can be set to slow
        /// down, stop or speed up time.
        /// </summary>
        public static float timeScale => 1f;
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Input
    {
        public static int touchCount => Engine.TouchCount;
        /// <summary>
        /// An axis or button that has not been set gives 0 or false in this stub, unlike Unity,
        /// which throws for a name that is not defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.Axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => Engine.Buttons.Contains(buttonName) && !Engine.heldBefore.Contains(buttonName);
    }

    public static class Screen
    {
        public static int width, height;
        public static float dpi;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static NetworkReachability internetReachability;

        public static void LoadLevel(int index) => Engine.levelToLoad = index;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            Engine.OpenedUrls.Add(url);
        }

        /// <summary>Writes a blank greyscale PNG of the screen's size times superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int width = Screen.width * superSize, height = Screen.height * superSize;
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                for (int row = 0; row < height; row++) z.Write(new byte[width + 1]);
            using var png = File.Create(filename);
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
        }

        static void BigEndian(byte[] buffer, int at, int value)
        {
            for (int i = 0; i < 4; i++) buffer[at + i] = (byte)(value >> (24 - 8 * i));
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var bytes = new byte[data.Length + 12];
            BigEndian(bytes, 0, data.Length);
            for (int i = 0; i < 4; i++) bytes[4 + i] = (byte)type[i];
            data.CopyTo(bytes, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= bytes[i];
                for (int bit = 0; bit < 8; bit++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            BigEndian(bytes, data.Length + 8, (int)~crc);
            png.Write(bytes);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this in-memory dictionary, unlike Unity, which keeps PlayerPrefs in
        /// storage across runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Random
    {
        static readonly System.Random numbers = new System.Random();
        public static int Range(int min, int max) => numbers.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Keeps what the last OnGUI drew for the host; a button answers true once after the host clicked it.</summary>
    public static class GUILayout
    {
        public static void Label(string text) => Engine.Drawn.Add(text);
        public static bool Button(string text)
        {
            Engine.Drawn.Add(text);
            return Engine.Clicked.Remove(text);
        }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }

    public static class Social
    {
        /// <summary>Nobody is signed in here, so the leaderboard has no scores.</summary>
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) => callback(new IScore[0]);

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Engine.Achievements[achievementID] = Math.Max(progress, Engine.Achievements.GetValueOrDefault(achievementID));
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        long value { get; }
    }
}
