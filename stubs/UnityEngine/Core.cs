// Stand-in for the Unity engine's core (UnityEngine): objects, components, transforms,
// coroutines and the frame loop, so that the game's scripts run on .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Any non-null object is true here; in Unity, a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => o is object;

        /// <summary>
        /// The stub casts to GameObject, so passing a component throws, while Unity's Instantiate
        /// also copies a component together with its object.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>() where T : Component =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        /// <summary>
        /// Awake waits for the next frame here, whereas Unity calls Awake at once when the object
        /// is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component c in components) copy.components.Add(c.Clone(copy));
            foreach (Transform child in transform) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool awoken, started;
        internal List<Routine> routines = new List<Routine>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();

        /// <summary>Calls the method on every component of this object, enabled or not.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in gameObject.components.ToArray()) c.Call(methodName, value);
        }

        internal void Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal Component Clone(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            copy.routines = new List<Routine>();
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing this sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            if (r.Advance()) routines.Add(r);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StartCoroutine(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Call(methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>A coroutine goes on at a later frame once game time reaches wake.</summary>
    internal class Routine
    {
        internal IEnumerator body;
        internal double wake;
        internal int frame;

        internal bool Advance()
        {
            if (!body.MoveNext()) return false;
            wake = Time.now + ((body.Current as WaitForSeconds)?.seconds ?? 0);
            frame = Time.frame;
            return true;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles;

        /// <summary>A new parent keeps the world position and rotation, as in Unity.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, e = eulerAngles;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                eulerAngles = e;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Rotate(parent.eulerAngles, localPosition);
            set => localPosition = parent == null ? value : Rotate(parent.eulerAngles, value - parent.position, true);
        }

        /// <summary>World angles add the parents' Euler angles, which is exact for turns about one axis.</summary>
        internal Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public Vector3 TransformDirection(Vector3 direction) => Rotate(eulerAngles, direction);
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        // Unity turns by z, then x, then y degrees; the inverse turns back in the reverse order.
        static Vector3 Rotate(Vector3 e, Vector3 v, bool inverse = false)
        {
            if (!inverse) { Turn(ref v.x, ref v.y, e.z); Turn(ref v.y, ref v.z, e.x); Turn(ref v.z, ref v.x, e.y); }
            else { Turn(ref v.z, ref v.x, -e.y); Turn(ref v.y, ref v.z, -e.x); Turn(ref v.x, ref v.y, -e.z); }
            return v;
        }

        static void Turn(ref float a, ref float b, float degrees)
        {
            double r = degrees * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
            (a, b) = ((float)(a * cos - b * sin), (float)(a * sin + b * cos));
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    /// <summary>A rotation, kept as Euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        /// <summary>
        /// Gives a colour with no channels, not Unity's opaque red.
        /// </summary>
        public static Color red => new Color();
    }

    /// <summary>The frame loop that Unity runs; the host calls Step once a frame.</summary>
    public static class Engine
    {
        internal static bool stepping;

        public static void Step(float seconds)
        {
            try { Frame(seconds); }
            finally { stepping = false; }
            SceneManager.Apply();
        }

        static void Frame(float seconds)
        {
            stepping = true;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.frame++;
            foreach (Component c in Live().Where(c => !c.awoken)) { c.awoken = true; c.Call("Awake"); }
            foreach (Component c in Live().Where(c => Enabled(c) && !c.started)) { c.started = true; c.Call("Start"); }
            // FixedUpdate runs once per frame with the frame's deltaTime, while Unity runs it at a
            // fixed timestep that can repeat or skip it within a frame.
            Send("FixedUpdate");
            Physics.Contacts();
            Send("Update");
            foreach (GameObject g in GameObject.all.ToArray())
                foreach (Component c in g.components.ToArray())
                    foreach (Routine r in c.routines.ToArray())
                    {
                        if (!g.activeInHierarchy) c.routines.Clear();
                        else if (Time.frame > r.frame && Time.now >= r.wake && !r.Advance()) c.routines.Remove(r);
                    }
            Input.keyUp = null;
        }

        static IEnumerable<Component> Live() =>
            GameObject.all.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray());

        static bool Enabled(Component c) => !(c is Behaviour b) || b.enabled;

        static void Send(string message)
        {
            foreach (Component c in Live().Where(c => c.started && Enabled(c))) c.Call(message);
        }
    }
}
