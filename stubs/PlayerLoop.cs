// Stand-in for Unity's scene loading and player loop: every object of a scene exists before the
// first Awake; Awake and OnEnable run in creation order, Start before an object's first Update;
// frames of a given length; OnApplicationPause, SetActive (OnEnable/OnDisable), Destroy at the
// end of the frame (OnDisable/OnDestroy) and Instantiate of registered prefabs. The host (the
// example, or a test) builds the scene and drives the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int building;

        /// <summary>Drops the old scene, builds the new one with BUILD, then wakes its objects.</summary>
        public static void LoadScene(Action build)
        {
            foreach (GameObject obj in objects)
                obj.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            LeanTween.clear();
            buildThenWake(build);
        }

        static void buildThenWake(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0)
                wakePending();
        }

        internal static void Register(GameObject obj) => objects.Add(obj);

        internal static void Added(Component component)
        {
            pendingAwake.Add(component);
            if (building == 0)
                wakePending();
        }

        static void wakePending()
        {
            Component[] pending = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (Component component in pending)
                if (component.gameObject.activeInHierarchy)
                    enable(component);
        }

        static void enable(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            Call(component, "OnEnable");
        }

        /// <summary>The scene's objects, in creation order.</summary>
        public static IReadOnlyList<GameObject> sceneObjects => objects;

        /// <summary>The components of OBJ and of its children that are active themselves.</summary>
        static IEnumerable<Component> activeTree(GameObject obj) =>
            obj.components.Concat(obj.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => activeTree(c.gameObject)));

        internal static void SetActive(GameObject obj, bool value)
        {
            bool was = obj.activeInHierarchy;
            obj.activeSelfValue = value;
            if (was == obj.activeInHierarchy)
                return;
            foreach (Component component in activeTree(obj).ToArray())
            {
                if (value)
                    enable(component);
                else if (component.awoken)
                    Call(component, "OnDisable");
            }
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            if (!(original is GameObject prefab) || prefab.prefabBuild == null)
                throw new ArgumentException("only registered prefabs can be instantiated here");
            GameObject copy = null;
            buildThenWake(() =>
            {
                copy = prefab.prefabBuild();
                copy.name = prefab.name + "(Clone)";
            });
            return (T)(Object)copy;
        }

        internal static void Destroy(Object obj) => destroyQueue.Add(obj);

        static void flushDestroyed()
        {
            Object[] queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (GameObject obj in queue.OfType<GameObject>().Where(o => !o.destroyed))
            {
                foreach (Component component in activeTree(obj).Where(c => c.awoken && obj.activeInHierarchy).ToArray())
                    Call(component, "OnDisable");
                foreach (GameObject gone in tree(obj).ToArray())
                {
                    foreach (Component component in gone.components.Where(c => c.awoken))
                        Call(component, "OnDestroy");
                    gone.destroyed = true;
                    objects.Remove(gone);
                }
                obj.transform.parent = null;
            }
        }

        static IEnumerable<GameObject> tree(GameObject obj) =>
            new[] { obj }.Concat(obj.transform.children.SelectMany(c => tree(c.gameObject)));

        /// <summary>One frame: Start where due, every Update, the tweens, then the frame's Destroy calls.</summary>
        public static void Frame(float deltaTime)
        {
            Component[] live = awakeComponents();
            foreach (Component component in live.Where(c => !c.started))
            {
                component.started = true;
                Call(component, "Start");
            }
            foreach (Component component in live)
                if (component.gameObject.activeInHierarchy && !component.gameObject.destroyed)
                    Call(component, "Update");
            LeanTween.update(deltaTime);
            flushDestroyed();
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool paused)
        {
            foreach (Component component in awakeComponents())
                Call(component, "OnApplicationPause", paused);
        }

        static Component[] awakeComponents() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => c.awoken).ToArray();

        /// <summary>Calls a method of any access by name, with no argument or with VALUE; false when it has none.</summary>
        internal static bool Call(Component component, string name, object value = null)
        {
            int count = value == null ? 0 : 1;
            var key = (component.GetType(), name, count);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = component.GetType(); type != null && method == null; type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
                methods[key] = method;
            }
            if (method == null)
                return false;
            try { method.Invoke(component, count == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }
    }
}
