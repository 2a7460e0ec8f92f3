// Stand-in for the Unity engine's runtime services (time, input, logging, prefs, application, screen, random, physics, resources, web, social); not the game's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            frameCount = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum KeyCode { Space, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        /// <summary>
        /// True for as long as the key is held, unlike Unity, where it is true only in the frame
        /// the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key); }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void DeleteAll() { values.Clear(); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void SetInt(string key, int value) { values[key] = value; }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Taken from an environment variable or a temp folder and created on every read,
                // unlike Unity's fixed per-platform path.
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "unity-game", "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { Console.WriteLine("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 150;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static float value { get { return (float)random.NextDouble(); } }
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            // Always succeeds at once, unlike Unity, where sign-in depends on the platform and can
            // fail.
            authenticated = true;
            callback(true);
        }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        public static void ShowLeaderboardUI() { Console.WriteLine("Social: leaderboard UI"); }
        public static void ShowAchievementsUI() { Console.WriteLine("Social: achievements UI"); }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // T is ignored here: only a PNG beside the binary is read, always into a Sprite, and
            // the request is already done. Unity instead loads built assets of any type
            // asynchronously.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            ResourceRequest request = new ResourceRequest { isDone = true };
            if (File.Exists(file))
            {
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(File.ReadAllBytes(file));
                texture.name = Path.GetFileName(path);
                request.asset = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                request.asset.name = texture.name;
            }
            return request;
        }

        public static void UnloadAsset(Object asset)
        {
            if (!ReferenceEquals(asset, null)) asset.destroyed = true;
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> task;

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                task = uri.IsFile ? Task.FromResult(File.ReadAllBytes(uri.LocalPath)) : client.GetByteArrayAsync(uri);
            }
            catch (Exception e)
            {
                task = Task.FromException<byte[]>(e);
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : new byte[0]; } }
        public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            // Unknown names become new layers here; Unity returns -1 for them.
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) { return layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n)); }
    }

    public static class Physics
    {
        /// <summary>
        /// Only enabled BoxColliders count, treated as axis-aligned boxes, and a ray starting
        /// inside one hits it at distance 0. Unity checks every collider, rotation included, and
        /// ignores colliders that hold the origin.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled && (layerMask & 1 << b.gameObject.layer) != 0))
            {
                Vector3 c = box.transform.TransformPoint(box.center), s = Vector3.Scale(box.transform.lossyScale, box.size);
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis], min = c[axis] - Mathf.Abs(s[axis]) / 2, max = c[axis] + Mathf.Abs(s[axis]) / 2;
                    if (Mathf.Abs(d) < 1e-6f)
                    {
                        if (o < min || o > max) far = -1;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { distance = near, collider = box };
            }
            return hitInfo.collider != null;
        }
    }
}
