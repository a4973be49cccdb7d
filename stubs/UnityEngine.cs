// Stand-in for the Unity engine's core (UnityEngine) and its events (UnityEngine.Events):
// objects, components, transforms, the maths types, sprites, text assets and the debug log. Only
// the members that the scripts and the example call. The player loop that runs a scene is in
// PlayerLoop.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // false for null and for a destroyed object, as in Unity
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

        public static void Destroy(Object obj) => PlayerLoop.Destroy(obj);

        /// <summary>
        /// Only a GameObject built as a prefab, with a build function, can be copied here, and
        /// anything else throws ArgumentException, unlike Unity, which clones any object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => PlayerLoop.Instantiate(original);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal readonly Func<GameObject> prefabBuild;

        public Transform transform { get; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A scene object; typeof(RectTransform) among the components makes it a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            attach(transform);
            PlayerLoop.Register(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        /// <summary>A prefab: kept out of the scene; Instantiate builds a fresh copy with BUILD.</summary>
        internal GameObject(string name, Func<GameObject> build)
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            prefabBuild = build;
        }

        void attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            attach(component);
            PlayerLoop.Added(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public void SetActive(bool value) => PlayerLoop.SetActive(this, value);

        /// <summary>Calls METHODNAME, public or not, on every component that has it, as Unity does.</summary>
        public void SendMessage(string methodName, object value = null) => SendMessage(methodName, value, false);

        /// <summary>SendMessage here, and on each object above when UPWARDS.</summary>
        internal void SendMessage(string methodName, object value, bool upwards)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = upwards ? t.parent : null)
                foreach (Component component in t.gameObject.components.ToArray())
                    received |= PlayerLoop.Call(component, methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active scene object of that name.</summary>
        public static GameObject Find(string name) =>
            PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && !o.destroyed);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        public void SendMessageUpwards(string methodName, object value = null) => gameObject.SendMessage(methodName, value, true);
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;

        public Transform parent
        {
            get => parentValue;
            // Setting the parent keeps the local position and angles, so the world ones change,
            // unlike Unity's parent property, which keeps the world position.
            set
            {
                parentValue?.children.Remove(this);
                parentValue = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are searched, and a name with a slash is matched as a plain name,
        /// unlike Unity, which follows it as a path down the hierarchy.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        // a 2D stand-in: a child's world place and angle add to its parent's
        public Vector3 position
        {
            // The parent's rotation and scale play no part here, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 localEulerAngles { get => normalized(euler); set => euler = value; }

        public Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : normalized(parent.eulerAngles + euler);
            set => euler = parent == null ? value : value - parent.eulerAngles;
        }

        public Quaternion localRotation { get => Quaternion.Euler(localEulerAngles); set => euler = value.eulerAngles; }

        // Unity reads angles back in 0 to 360
        static Vector3 normalized(Vector3 v) => new Vector3(wrap(v.x), wrap(v.y), wrap(v.z));
        static float wrap(float a) => ((a % 360f) + 360f) % 360f;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        // approximate equality, as Unity's
        public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector2 v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector3 v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        /// <summary>
        /// Only the angles are stored, unwrapped, so Euler(v).eulerAngles gives v back as it is,
        /// unlike Unity, which builds a real rotation and reads the angles back in 0 to 360.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    /// <summary>A blank placeholder: only its name stands for the art.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Debug
    {
        /// <summary>The player log: standard error, so that the screen on standard output stays plain.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0, T1>
    {
        UnityAction<T0, T1> listeners;

        public void AddListener(UnityAction<T0, T1> call) => listeners += call;

        public void Invoke(T0 arg0, T1 arg1) => listeners?.Invoke(arg0, arg1);
    }
}
