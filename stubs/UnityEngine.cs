// Stand-in for the Unity engine: only the members that the game's scripts call, with Unity's meaning,
// and Host, the player loop that a host program drives in Unity's place. It draws nothing and runs no
// physics: the host feeds the pointer and the collisions. Camera.main maps world units 1:1 to pixels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// The player loop. Scenes are registered by build index as code that builds their objects.
    /// </summary>
    public static class Host
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> log = new List<string>();
        public static int active = -1;
        public static int pending = -1;
        public static float time;
        // Pointer state for the next frame: a press or release lasts one frame.
        public static Vector3 pointer;
        public static bool down, up, overUI;
        static List<(IEnumerator routine, float until)> routines = new List<(IEnumerator, float)>();

        /// <summary>
        /// Drops the scene's objects and coroutines and builds the scene with this build index.
        /// </summary>
        public static void load(int index)
        {
            pending = -1;
            if (!scenes.ContainsKey(index))
            {
                Debug.Log("Scene with build index " + index + " couldn't be loaded");
                return;
            }
            objects.Clear();
            routines.Clear();
            active = index;
            scenes[index]();
        }

        public static void frame(float seconds = 0.02f)
        {
            time += seconds;
            foreach (MonoBehaviour b in live().Where(b => !b.started))
            {
                b.started = true;
                call(b, "Start");
            }
            foreach (MonoBehaviour b in live().Where(b => b.started))
            {
                if (b.gameObject.activeInHierarchy)
                {
                    call(b, "Update");
                }
            }
            foreach (var r in routines.Where(r => r.until <= time).ToList())
            {
                routines.Remove(r);
                run(r.routine);
            }
            down = up = false;
            if (pending >= 0)
            {
                load(pending);
            }
        }

        /// <summary>
        /// A contact between two objects, reported to the scripts on both as the physics would.
        /// </summary>
        public static void collide(GameObject a, GameObject b)
        {
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
            {
                // Scripts on both objects get the call whether or not they have colliders; Unity
                // needs a collider on each and a Rigidbody2D on one.
                call(m, "OnCollisionEnter2D", new Collision2D { gameObject = b });
            }
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
            {
                call(m, "OnCollisionEnter2D", new Collision2D { gameObject = a });
            }
        }

        internal static void run(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal static void call(Component c, string method, params object[] args)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static List<MonoBehaviour> live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
        }
    }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// The object leaves Host.objects at once and no OnDestroy is called; Unity's Destroy waits
        /// until the end of the frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.SetActive(false);
            obj.transform.parent = null;
            Host.objects.Remove(obj);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        bool active = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is called here, unlike Unity.
            active = value;
        }

        /// <summary>
        /// The first active object with this name; inactive ones are skipped.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Host.call(c, "Awake");
            return c;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        internal GameObject copy(Transform parent)
        {
            GameObject c = new GameObject(name) { tag = tag, active = active };
            c.transform.parent = parent;
            c.transform.position = transform.position;
            foreach (Component k in components)
            {
                // Clones get no Awake call and copy each component field by field, started
                // included, so a clone of a started script never gets Start; Unity calls Awake and
                // Start on clones and points references inside the copied hierarchy at the copies.
                c.components.Add(k.copy(c));
            }
            foreach (Transform t in transform.children)
            {
                t.gameObject.copy(c.transform);
            }
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component copy(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return up; }
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// A direct child by name, inactive ones too.
        /// </summary>
        public Transform Find(string name)
        {
            // Unity's Transform.Find also follows paths such as a/b; this one matches only a
            // direct child's name.
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.run(routine);
        }
    }

    public class Rigidbody2D : Component
    {
        public bool freezeRotation;
        // The force applied since the last physics step, which the host reads back.
        public Vector2 totalForce;

        public void AddForce(Vector2 force)
        {
            // totalForce only grows here; Unity clears it after each physics step.
            totalForce = new Vector2(totalForce.x + force.x, totalForce.y + force.y);
        }
    }

    public class AudioSource : Component
    {
        public bool mute;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true; in Unity it turns false when the clip ends or Stop is called.
            isPlaying = true;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Camera
    {
        public static Camera main = new Camera();

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1 };

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(half);
            return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = MathF.Cos(half) };
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        public const float Deg2Rad = MathF.PI / 180;

        public static float Atan2(float y, float x)
        {
            return MathF.Atan2(y, x);
        }
    }

    public struct Touch
    {
        public int fingerId;
    }

    /// <summary>
    /// Reads the pointer that the host set; the pointer is a mouse, so no finger is down.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition => Host.pointer;

        public static int touchCount => 0;

        /// <summary>
        /// The button number is ignored; Unity tells buttons 0, 1 and 2 apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return Host.down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return Host.up;
        }

        // No finger is ever down, so every index is out of bounds.
        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Host.log.Add(message?.ToString());
        }
    }

    /// <summary>
    /// Shows what was asked: it opens no page and ends no program.
    /// </summary>
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        public bool IsPointerOverGameObject(int pointerId)
        {
            return Host.overUI;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>
    /// A load is applied at the end of the frame, as in Unity.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Host.active };
        }
    }
}
