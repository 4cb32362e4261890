// Stand-in for the Unity engine: vectors, time, screen, input, logging, player prefs, the
// application and the device, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 left
        {
            get { return new Vector2(-1, 0); }
        }

        public static Vector2 right
        {
            get { return new Vector2(1, 0); }
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return a + (b - a) * t;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        /// <summary>
        /// An int from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }
    }

    public static class Time
    {
        private static Stopwatch _clock = Stopwatch.StartNew();
        private static float _last;

        public static float deltaTime { get; private set; }

        public static float realtimeSinceStartup
        {
            // Counts from when the Time class is first initialized, not from application start as
            // in Unity.
            get { return (float)_clock.Elapsed.TotalSeconds; }
        }

        internal static void tick()
        {
            float now = realtimeSinceStartup;
            // Plain real time between ticks, with no time scale and no cap, unlike Unity's
            // Time.deltaTime.
            deltaTime = now - _last;
            _last = now;
        }
    }

    public static class Screen
    {
        public static int width
        {
            // Fixed at 1080 × 1920, where Unity reports the real screen.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public enum KeyCode
    {
        RightControl
    }

    public static class Input
    {
        internal static HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool multiTouchEnabled = true;

        public static Vector3 mousePosition;

        /// <summary>
        /// True in the frame the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Always false, where Unity gives true in the editor and in development builds.
            get { return false; }
        }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>
    /// Kept in a file whose path the host sets, so a restart keeps them as the device does.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values = new Dictionary<string, string>();
        private static string _path;

        public static void open(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split(' ')).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]))
                : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            // Values are kept as untyped text, so GetString on an int key returns its digits and
            // GetInt on a non-numeric string throws in int.Parse; Unity keeps the types apart and
            // returns the default.
            return HasKey(key) ? int.Parse(_values[key]) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return HasKey(key) ? _values[key] : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
            // Every set rewrites the whole file at once, where Unity keeps changes until
            // PlayerPrefs.Save or quitting.
            if (_path != null)
                File.WriteAllLines(_path, _values.Select(p => Uri.EscapeDataString(p.Key) + " " + Uri.EscapeDataString(p.Value)));
        }

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }
    }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string bundleIdentifier
        {
            get { return "com.example.egg"; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("URL opened: " + url);
        }

        /// <summary>
        /// No renderer: writes a blank placeholder file of that name.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, new byte[0]);
            Console.WriteLine("Screenshot " + filename + " at " + superSize + "x");
        }
    }

    /// <summary>
    /// The device's android.os.Build values: each from an environment variable such as
    /// ANDROID_BUILD_MODEL, else a plain handset's value.
    /// </summary>
    public class AndroidJavaClass : IDisposable
    {
        private static readonly Dictionary<string, string> _handset = new Dictionary<string, string>
        {
            { "MODEL", "Handset 5" },
            { "FINGERPRINT", "phone/handset/handset:13/TQ3A/1:user/release-keys" },
            { "DEVICE", "handset" },
            { "BRAND", "phone" },
            { "HARDWARE", "qcom" },
            { "SERIAL", "R58N90ABCDE" }
        };

        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)(Environment.GetEnvironmentVariable("ANDROID_BUILD_" + fieldName) ?? _handset[fieldName]);
        }

        public void Dispose()
        {
        }
    }
}
