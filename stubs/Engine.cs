// Stand-in for the Unity engine's object model and player loop (Unity is the host and is not here):
// GameObject, Component, MonoBehaviour, Transform, Camera, Time, Application and EngineLoop, which
// runs one frame per call the way Unity's loop does. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>Resets a fresh copy's own engine state after Instantiate.</summary>
        internal virtual void Cloned() { }

        internal void Call(string method)
        {
            // A missing method is skipped silently here, whereas Unity's SendMessage by default
            // logs an error when no component has that method.
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { m?.Invoke(this, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
        }

        /// <summary>A running copy of a GameObject with its children and components; fields that
        /// pointed into the original point into the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = ((GameObject)original).CopyTree(null, map);
            foreach (var c in map.Values.OfType<Component>())
            {
                for (var t = c.GetType(); t != null; t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            // The rotation argument is ignored and the copy always gets yaw 0, unlike Unity, which
            // applies the given rotation.
            copy.transform.eulerAngles = Vector3.zero;
            // The copy is always set active here, unlike Unity, where a copy of an inactive object
            // stays inactive.
            copy.SetActive(true);
            return copy;
        }

        public static void Destroy(Object obj, float t)
        {
            // Only GameObjects work here: passing a component throws InvalidCastException when the
            // timer runs, whereas Unity would destroy just that component.
            EngineLoop.After(t, obj, null, () => EngineLoop.Remove((GameObject)obj));
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, as Unity would run on adding; the new behaviour's
            // Start waits for the next Frame.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>Calls the method of that name on each component, as animation events arrive.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var c in components.ToArray())
            {
                c.Call(methodName);
            }
        }

        public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { layer = layer, activeSelf = activeSelf };
            map[this] = copy;
            copy.components = components.Select(c => (Component)c.Copy()).ToList();
            for (int i = 0; i < components.Count; i++)
            {
                map[components[i]] = copy.components[i];
                copy.components[i].gameObject = copy;
                copy.components[i].Cloned();
            }
            copy.transform.SetParent(parent);
            foreach (var child in transform.children)
            {
                child.gameObject.CopyTree(copy.transform, map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal override void Cloned() => started = false;

        public void Invoke(string methodName, float time)
        {
            EngineLoop.After(time, this, methodName, () => Call(methodName));
        }

        public void CancelInvoke(string methodName) => EngineLoop.Cancel(this, methodName);
    }

    /// <summary>Position and a turn about y; a turn of 180 mirrors local x.</summary>
    public class Transform : Component
    {
        Vector3 local;
        float yaw;
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        internal override void Cloned() => children = new List<Transform>();

        float worldYaw => yaw + (_parent == null ? 0 : _parent.worldYaw);

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
        }

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                var p = position;
                SetParent(value);
                position = p;
            }
        }

        internal void SetParent(Transform value)
        {
            _parent?.children.Remove(this);
            _parent = value;
            _parent?.children.Add(this);
        }

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            get => _parent == null ? local : _parent.position + Turn(local, _parent.worldYaw);
            set => local = _parent == null ? value : Turn(value - _parent.position, -_parent.worldYaw);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, (worldYaw % 360 + 360) % 360, 0);
            set => yaw = value.y - (_parent == null ? 0 : _parent.worldYaw);
        }

        public void Translate(Vector3 translation) => position += Turn(translation, worldYaw);
    }

    public class Camera : Component
    {
        /// <summary>
        /// Returns the first live Camera, whereas Unity's Camera.main looks for the camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => EngineLoop.Live<Camera>().FirstOrDefault();
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        /// <summary>The scene's build index, set by the scene.</summary>
        public static int loadedLevel;
    }

    /// <summary>The player loop: each Frame call runs one frame of the given length.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        sealed record Timer(float due, Object owner, string name, Action run);
        static readonly List<Timer> timers = new List<Timer>();

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void After(float delay, Object owner, string name, Action run) => timers.Add(new Timer(Time.time + delay, owner, name, run));

        internal static void Cancel(Object owner, string name) => timers.RemoveAll(t => t.owner == owner && t.name == name);

        internal static void Remove(GameObject obj)
        {
            obj.transform.SetParent(null);
            objects.RemoveAll(o => Below(o, obj));
            timers.RemoveAll(t => t.owner is Component c && !objects.Contains(c.gameObject));
        }

        static bool Below(GameObject o, GameObject root)
        {
            for (var t = o.transform; t != null; t = t.parent)
            {
                if (t.gameObject == root) return true;
            }
            return false;
        }

        static bool Running(Component c) => c.gameObject.activeInHierarchy && objects.Contains(c.gameObject);

        /// <summary>Runs one frame: game time moves on by seconds times Time.timeScale, Start runs once
        /// before a behaviour's first Update, then Update, animation clips, and due timers.</summary>
        public static void Frame(float seconds)
        {
            Time.smoothDeltaTime = seconds * Time.timeScale;
            Time.time += Time.smoothDeltaTime;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in Live<MonoBehaviour>().Where(b => b.started))
            {
                if (Running(b)) b.Call("Update");
            }
            foreach (var a in Live<Animator>())
            {
                if (Running(a)) a.Advance(Time.smoothDeltaTime);
            }
            Timer next;
            while ((next = timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).FirstOrDefault()) != null)
            {
                timers.Remove(next);
                next.run();
            }
        }

        /// <summary>Empties the scene and resets time, for tests.</summary>
        public static void Clear()
        {
            objects.Clear();
            timers.Clear();
            Time.time = 0;
            Time.smoothDeltaTime = 0;
            Time.timeScale = 1;
        }
    }
}
