// Stand-in for the engine's services that the game's scripts call: saved prefs, resources, log, time,
// screen, application, input, camera, physics, audio, attributes and coroutine waits. The engine is not
// here; these plain stand-ins work in memory and are driven by the host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
    }

    public static class Resources
    {
        internal static List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

        public static Object[] LoadAll(string path) => assets.Where(a => a.Key.StartsWith(path)).Select(a => a.Value).ToArray();
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path).OfType<T>().ToArray();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time => (float)World.time;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public static class Application
    {
        internal static string openedUrl;
        public static int targetFrameRate;
        public static bool isEditor => false;
        public static void OpenURL(string url) => openedUrl = url;
    }

    public enum KeyCode { I, J, K, L, O }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static bool down, up;
        internal static Vector3 pointer;
        internal static KeyCode? key;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static Vector3 mousePosition => pointer;
        public static Touch[] touches => down || up ? new[] { new Touch { position = pointer } } : new Touch[0];
        public static bool GetKeyDown(KeyCode k) => key == k;

        internal static void EndFrame()
        {
            down = up = false;
            key = null;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    /// <summary>Waits scaled time (Time.timeScale).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    /// <summary>An orthographic camera; the renderer is not there, so Render only counts.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int renderCount { get; private set; }

        public static Camera main => World.gameObjects
            .Where(g => g.InScene && g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var at = transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(at.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                               at.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, at.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);

        public void Render() => renderCount++;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 normal;
        public float distance;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
    }

    public class BoxCollider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>Collisions are not simulated: the host delivers one with SendMessage("OnCollisionEnter", ...).</summary>
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 velocity, angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mode);

        Vector3 Change(Vector3 v, ForceMode mode) => mode == ForceMode.Force ? v * (Time.fixedDeltaTime / mass) : v / mass;

        /// <summary>Moves the object each fixed step.</summary>
        internal void Step(float dt)
        {
            if (useGravity) { velocity += Physics.gravity * dt; }
            transform.position += velocity * dt;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>Casts against the scene's active sphere colliders; the nearest hit wins.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            bool found = false;
            foreach (var sphere in World.gameObjects.Where(g => g.InScene && g.activeInHierarchy).Select(g => g.GetComponent<SphereCollider>()).Where(s => s != null))
            {
                var scale = sphere.transform.lossyScale;
                var center = sphere.transform.position + sphere.center;
                float radius = sphere.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
                var oc = ray.origin - center;
                float b = Vector3.Dot(oc, ray.direction), disc = b * b - (Vector3.Dot(oc, oc) - radius * radius);
                if (disc < 0) { continue; }
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0) { t = -b + (float)Math.Sqrt(disc); }
                if (t < 0 || t > maxDistance || (found && t > hit.distance)) { continue; }
                var point = ray.origin + ray.direction * t;
                hit = new RaycastHit { collider = sphere, normal = (point - center).normalized, distance = t };
                found = true;
            }
            return found;
        }
    }
}
