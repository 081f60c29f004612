// Stand-in for the Unity engine, which can't run here: only the members this game's scripts call,
// each doing the plain real thing, and the engine's frame loop (EngineLoop) for the host and tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Checks only for a null reference; Unity's operator also gives false for an object that
        /// has been destroyed.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }
    }

    public class Texture : Object
    {
    }

    public class GameObject : Object
    {
        // Every live object of the loaded level; a level load drops them.
        public static List<GameObject> g_lis_All = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string _name)
        {
            name = _name;
            transform = AddComponent<Transform>();
            g_lis_All.Add(this);
        }

        public static GameObject Find(string _name)
        {
            return g_lis_All.Find(obj => obj.name == _name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T comp = new T();
            comp.gameObject = this;
            comp.name = name;
            components.Add(comp);
            return comp;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.Find(comp => comp is T) as T;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 right = new Vector3(1, 0, 0);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class AudioSource : Component
    {
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    // A box of the object's position and size, for Physics.Raycast.
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        /// <summary>
        /// A zero vector gives NaN components here, as 0 × (1/0) is NaN; Unity's normalized returns
        /// the zero vector instead.
        /// </summary>
        public Vector3 normalized { get { return this * (1.0f / magnitude); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float _x, float _y, float _width, float _height)
        {
            x = _x;
            y = _y;
            width = _width;
            height = _height;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum KeyCode
    {
        None, LeftArrow, RightArrow, Escape
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Clamp(float f, float min, float max) { return Math.Min(Math.Max(f, min), max); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
    }

    public class GUIContent
    {
        public string text = "";
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class GUIStyle
    {
        public RectOffset padding = new RectOffset();
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1.0f;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static bool[] mouseButtons = new bool[3];
        public static KeyCode heldKey = KeyCode.None;

        public static bool GetMouseButton(int button) { return mouseButtons[button]; }
        public static bool GetKey(KeyCode key) { return key != KeyCode.None && key == heldKey; }
    }

    public static class Resources
    {
        // A texture named by the path, when a file of that name lies under Resources/.
        public static Object Load(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", path));
            if (Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length > 0)
                return new Texture { name = path };
            return null;
        }
    }

    public static class Application
    {
        // The repo's Assets folder, found upward from the working folder.
        public static string dataPath = Find_Assets();
        // The level the code asked for; the host loads it before the next frame.
        public static int loadedLevel;
        public static string loadedLevelName;
        public static bool isLoadingLevel;

        public static string persistentDataPath
        {
            // Unity returns a platform-chosen folder; here it is the GAME_SAVE_DIR variable, or a
            // save folder under the working directory.
            get { return Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "save"); }
        }

        static string Find_Assets()
        {
            for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "Assets")))
                    return Path.Combine(dir.FullName, "Assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }

        public static void LoadLevel(int level)
        {
            loadedLevel = level;
            loadedLevelName = null;
            isLoadingLevel = true;
        }

        public static void LoadLevel(string level)
        {
            loadedLevel = -1;
            loadedLevelName = level;
            isLoadingLevel = true;
        }

        public static void OpenURL(string url)
        {
            // Only prints the address; Unity opens it in the system browser.
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Physics
    {
        // Hits the nearest box of a GameObject that has a BoxCollider.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            Vector3 dir = ray.direction.normalized;
            foreach (GameObject obj in GameObject.g_lis_All)
            {
                BoxCollider box = obj.GetComponent<BoxCollider>();
                if (box == null)
                    continue;
                Vector3 min = obj.transform.position - box.size * 0.5f;
                Vector3 max = obj.transform.position + box.size * 0.5f;
                // tNear starts at 0, so a ray whose origin is inside a box hits it at the origin.
                // Unity's Raycast does not detect a collider the ray starts inside.
                float tNear = 0, tFar = best;
                if (Slab(ray.origin.x, dir.x, min.x, max.x, ref tNear, ref tFar)
                    && Slab(ray.origin.y, dir.y, min.y, max.y, ref tNear, ref tFar)
                    && Slab(ray.origin.z, dir.z, min.z, max.z, ref tNear, ref tFar))
                {
                    best = tNear;
                    hit.point = ray.origin + dir * tNear;
                    found = true;
                }
            }
            return found;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float tNear, ref float tFar)
        {
            if (dir == 0)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            tNear = Math.Max(tNear, Math.Min(t1, t2));
            tFar = Math.Min(tFar, Math.Max(t1, t2));
            return tNear <= tFar;
        }
    }

    // The engine's loop: Awake and Start once, then Update each frame, on every behaviour of every
    // live GameObject, by reflection as Unity does.
    public static class EngineLoop
    {
        public static void Frame(float frameTime)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            foreach (GameObject obj in GameObject.g_lis_All.ToArray())
            {
                foreach (Component comp in obj.components.ToArray())
                {
                    MonoBehaviour behaviour = comp as MonoBehaviour;
                    if (behaviour == null)
                        continue;
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Awake");
                        Call(behaviour, "Start");
                    }
                    Call(behaviour, "Update");
                }
            }
        }

        public static void Clear()
        {
            GameObject.g_lis_All.Clear();
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null)
                info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
