// Stand-in for the Unity engine: only the members that the game's scripts and the example call.
// No rendering, physics simulation or sound; the host (example/) lays out the scene, runs frames
// through PlayerLoop and hands the scripts touches and collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object counts as null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (bool)a || (bool)b ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Clones a GameObject with copies of its components into the scene, and wakes them.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here, and component fields are copied shallowly, so
            // a reference from one of the prefab's components to another still points at the
            // prefab; Unity redirects such references to the clone.
            GameObject source = (GameObject)original;
            GameObject clone = new GameObject(source.name + "(Clone)");
            clone.tag = source.tag;
            clone.components = source.components.Select(c => c.Copy(clone)).ToList();
            clone.transform = (Transform)clone.components[0];
            foreach (Component component in clone.components.ToArray())
            {
                component.Call("Awake", null);
            }
            return clone;
        }

        /// <summary>
        /// Destruction takes effect at once here, while Unity carries it out at the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            if (obj is GameObject gameObject)
            {
                PlayerLoop.objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        public static T FindObjectOfType<T>() where T : Object => PlayerLoop.Active<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // The host's, while it lays out the scene: no Awake, as Unity sets a scene's fields first.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A message that no component receives is silently ignored here, whereas Unity's default
        /// logs an error for it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                component.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !destroyed)
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(this, routine);
    }

    /// <summary>
    /// What Unity does between frames: Awake for a scene just laid out; each Frame advances the
    /// time, sends Start once and Update to enabled components of active objects, and resumes
    /// the coroutines that are due.
    /// </summary>
    public static class PlayerLoop
    {
        public static List<GameObject> objects = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        internal static IEnumerable<T> Active<T>() => objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>();

        public static void Awake()
        {
            foreach (Component component in objects.SelectMany(g => g.components).ToArray())
            {
                component.Call("Awake", null);
            }
        }

        public static void Frame()
        {
            // Game time grows by a fixed 0.02 s per frame, scaled by timeScale, so 50 frames make
            // one second; Unity advances it by the real time elapsed.
            Time.time += 0.02f * Time.timeScale;
            var due = routines.Where(r => r.at <= Time.time).ToList();
            MonoBehaviour[] live = Active<MonoBehaviour>().Where(b => b.enabled).ToArray();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start", null);
            }
            foreach (MonoBehaviour behaviour in live)
            {
                behaviour.Call("Update", null);
            }
            foreach (var r in due)
            {
                routines.Remove(r);
                if (r.owner)
                {
                    Step(r.owner, r.routine);
                }
            }
        }

        // Runs a coroutine to its next yield; a WaitForSeconds waits game time, anything else a frame.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        // No parents here, so local and world positions are the same.
        public Vector3 localPosition { get { return position; } set { position = value; } }

        // The rotation read back in Unity's order (see Quaternion.Euler), each angle 0 to 360.
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = rotation;
                return new Vector3(
                    Degrees(Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1))),
                    Degrees(Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y))),
                    Degrees(Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z))));
            }
        }

        static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

        // Turns forward (+z) toward the target, about the axis across the two.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = (worldPosition - position).normalized;
            Vector3 axis = new Vector3(-d.y, d.x, 0);
            if (axis.sqrMagnitude > 0)
            {
                rotation = Quaternion.AngleAxis((float)(Math.Acos(d.z) * 180 / Math.PI), axis);
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public float sqrMagnitude => x * x + y * y;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        // Unity's order: z, then x, then y, in degrees.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 a = axis.normalized * (float)Math.Sin(angle * Math.PI / 360);
            return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(angle * Math.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public struct Ray
    {
        public Vector3 origin;
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            dir = direction.normalized;
        }

        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }

        public Vector3 GetPoint(float distance) => origin + dir * distance;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // Rays look along +z, so a box is hit when it holds the ray's x and y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            hitInfo.collider = PlayerLoop.Active<Collider>().FirstOrDefault(c =>
                Math.Abs(ray.origin.x - c.transform.position.x) <= c.size.x / 2 &&
                Math.Abs(ray.origin.y - c.transform.position.y) <= c.size.y / 2);
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any active Camera qualifies here; Unity's main is the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        // One screen unit is one world unit; the camera looks along +z.
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position + new Vector3(pos.x, pos.y, 0), new Vector3(0, 0, 1));

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class Collider : Component
    {
        public Vector3 size;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
    }

    public class SpringJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class LineRenderer : Component
    {
        public Material material;
        Vector3[] positions = new Vector3[2];

        /// <summary>
        /// Widths are ignored in this stub, while Unity's SetWidth sets the line's start and end
        /// widths.
        /// </summary>
        public void SetWidth(float start, float end)
        {
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Material : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        // Plays from the start, as Unity's playAutomatically does.
        public bool isPlaying { get; private set; } = true;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// max is never returned here, since NextDouble stays below 1, whereas Unity's float Range
        /// includes both ends.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => ints[key] = value;

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // The touches and the mouse position are set by the host.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // The host's: puts an asset under path. A prefab is no scene object, so it leaves the scene.
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject gameObject)
            {
                PlayerLoop.objects.Remove(gameObject);
            }
        }

        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;

        public static Object Load(string path, Type systemTypeInstance) => systemTypeInstance.IsInstanceOfType(Load(path)) ? Load(path) : null;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Ends the objects of the current scene; the host lays out the next.
        public static void LoadScene(string sceneName)
        {
            // Destroys at once and loads nothing, whereas Unity loads the named scene after the
            // current frame.
            foreach (GameObject gameObject in PlayerLoop.objects.ToArray())
            {
                Object.Destroy(gameObject);
            }
        }
    }
}

// BuyingStoreArrows only names this namespace.
namespace UnityEngine.EventSystems
{
}
