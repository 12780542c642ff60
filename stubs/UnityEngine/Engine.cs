// Stand-in for the Unity player: the scene's objects, the frame loop (Start, Update, coroutines,
// physics, animation events, destroys, scene loads), messages found by name, and what the host
// registers (scenes, prefabs, animator controllers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Object> endOfFrameDestroys = new List<Object>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading, buildingPrefab;
        static string sceneToLoad;

        public static float time { get; private set; }
        public static string scene { get; private set; }
        public static readonly List<string> log = new List<string>();

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Builds a prefab outside the scene; one with a path is what Resources.Load finds there.</summary>
        public static GameObject AddPrefab(string path, Func<GameObject> build)
        {
            buildingPrefab = true;
            try
            {
                GameObject prefab = build();
                if (path != null) resources[path] = prefab;
                return prefab;
            }
            finally { buildingPrefab = false; }
        }

        public static void AddController(string path, params (float time, string function)[] events)
        {
            resources[path] = new RuntimeAnimatorController { name = path, events = events };
        }

        internal static Object Resource(string path)
        {
            Object found;
            return resources.TryGetValue(path, out found) ? found : null;
        }

        internal static void Remember(string path, Object placeholder)
        {
            resources[path] = placeholder;
        }

        public static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(go => go.activeInHierarchy).ToList();
        }

        public static void Log(string message)
        {
            log.Add(message);
            Console.Error.WriteLine(message);
        }

        /// <summary>Removes every object and all engine state, so that a test starts afresh.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            routines.Clear();
            timedDestroys.Clear();
            endOfFrameDestroys.Clear();
            pendingAwake.Clear();
            Physics2D.contacts.Clear();
            Input.Clear();
            log.Clear();
            time = 0;
            sceneToLoad = null;
        }

        internal static void Created(GameObject go)
        {
            go.isPrefab = buildingPrefab;
            if (!buildingPrefab) objects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            if (component is Transform transform)
            {
                Transform old = go.transform;
                transform.parentTransform = old.parentTransform;
                transform.children = old.children;
                transform.local = old.local;
                transform.localRotation = old.localRotation;
                transform.localScale = old.localScale;
                foreach (Transform child in old.children) child.parentTransform = transform;
                if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = transform;
                go.components[go.components.IndexOf(old)] = transform;
                transform.gameObject = go;
                go.transform = transform;
                return transform;
            }
            go.Attach(component);
            if (component is MonoBehaviour behaviour) Wake(behaviour);
            return component;
        }

        static void Wake(MonoBehaviour behaviour)
        {
            GameObject go = behaviour.gameObject;
            if (go.isPrefab || behaviour.awoken || !go.activeInHierarchy) return;
            if (loading) { pendingAwake.Add(behaviour); return; }
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList()) Wake(behaviour);
            foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, copies);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            bool wasLoading = loading;
            loading = false;
            AwakeTree(copy);
            loading = wasLoading;
            return copies[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActiveQuietly(source.activeSelf);
            copies[source] = copy;
            Transform t = copy.transform;
            if (source.transform is RectTransform) t = (Transform)AddComponent(copy, typeof(RectTransform));
            t.local = source.transform.local;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            copies[source.transform] = t;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                CopyFields(component, made);
                copy.Attach(made);
                copies[component] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, copies);
                childCopy.transform.parentTransform = t;
                t.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Stand-in components keep all their state; a script keeps its public fields, as Unity
        // serializes them.
        static void CopyFields(Component from, Component to)
        {
            // Unlike Unity's serialization, a private field marked SerializeField is not copied
            // here, while a public field of any type, even one Unity cannot serialize, is copied.
            // A field that points into the original's own hierarchy still points there, where
            // Unity points it at the matching part of the copy.
            bool stub = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                if (type == typeof(MonoBehaviour)) continue;
                BindingFlags flags = BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public | (stub ? BindingFlags.NonPublic : 0);
                foreach (FieldInfo field in type.GetFields(flags))
                {
                    object value = field.GetValue(from);
                    if (value is Array array) value = array.Clone();
                    field.SetValue(to, value);
                }
            }
        }

        public static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            if (delay > 0) timedDestroys.Add(new KeyValuePair<Object, float>(obj, time + delay));
            else endOfFrameDestroys.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.destroyed = true;
                foreach (Component component in go.components) component.destroyed = true;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.keepOnLoad = true;
        }

        internal static void RequestScene(string name)
        {
            sceneToLoad = name;
        }

        /// <summary>Builds the scene that the host registered under that name, and wakes it.</summary>
        public static void LoadScene(string name)
        {
            sceneToLoad = null;
            foreach (GameObject go in objects.ToList())
            {
                if (!go.keepOnLoad && go.transform.parent == null) DestroyNow(go);
            }
            routines.RemoveAll(r => r.owner.destroyed);
            timedDestroys.RemoveAll(d => d.Key.destroyed);
            Physics2D.contacts.Clear();
            scene = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            List<MonoBehaviour> toWake = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (MonoBehaviour behaviour in toWake) Wake(behaviour);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
        }

        static bool Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Log(e.ToString());
                return false;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            // Only WaitForSeconds delays a coroutine; any other yielded value, a nested
            // IEnumerator included, resumes on the next frame, where Unity waits for a nested
            // coroutine to finish.
            routine.resumeAt = time + (wait != null ? wait.seconds : 0f);
            return true;
        }

        static bool Running(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame(Action beforeUpdate = null)
        {
            List<MonoBehaviour> toStart;
            while ((toStart = Behaviours().Where(b => !b.started && Running(b)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in toStart)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            if (beforeUpdate != null) beforeUpdate();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
            {
                if (Running(behaviour)) Send(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                // A coroutine ends here when its behaviour is disabled, where Unity keeps it
                // running until the object is deactivated or the behaviour is destroyed.
                if (!Running(routine.owner)) routines.Remove(routine);
                else if (time + 1e-4f >= routine.resumeAt && !Step(routine)) routines.Remove(routine);
            }
            // Physics runs after Update and coroutines in this frame, where Unity steps physics
            // before Update.
            Physics2D.Step();
            foreach (Animator animator in ActiveObjects().SelectMany(go => go.components.OfType<Animator>()).ToList())
            {
                animator.SendEvents(time);
            }
            foreach (KeyValuePair<Object, float> timed in timedDestroys.Where(d => time + 1e-4f >= d.Value).ToList())
            {
                timedDestroys.Remove(timed);
                endOfFrameDestroys.Add(timed.Key);
            }
            foreach (Object obj in endOfFrameDestroys.ToList()) DestroyNow(obj);
            endOfFrameDestroys.Clear();
            time += Time.deltaTime;
            if (sceneToLoad != null) LoadScene(sceneToLoad);
        }

        /// <summary>Quitting: OnApplicationQuit to every script, then PlayerPrefs saved.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Behaviours().ToList()) Send(behaviour, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(go => go.components.OfType<MonoBehaviour>());
        }

        internal static void SendMessage(GameObject go, string name, params object[] args)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, name, args);
            }
        }

        // Messages are found by name, private ones too, and an exception in one is logged while
        // the frame goes on.
        static void Send(MonoBehaviour behaviour, string name, params object[] args)
        {
            string key = behaviour.GetType().FullName + "." + name + "/" + args.Length;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            // A name that no method answers is skipped silently, where Unity's SendMessage and
            // animation events log an error when nothing receives them.
            if (method == null) return;
            try
            {
                object result = method.Invoke(behaviour, args);
                if (result is IEnumerator routine) StartCoroutine(behaviour, routine);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException.ToString());
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Here deltaTime is a constant 1/60, where Unity's is a property that measures the last
        /// frame.
        /// </summary>
        public const float deltaTime = 1f / 60f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message == null ? "Null" : message.ToString());
        }

        /// <summary>
        /// Draws nothing, where Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.Resource(path);
        }

        // What the host registered under the path; else a blank placeholder named after it for
        // art, or null for a prefab, as in Unity.
        public static T Load<T>(string path) where T : Object
        {
            Object found = Engine.Resource(path);
            if (found is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return go.components.OfType<T>().FirstOrDefault();
            }
            if (found is T match) return match;
            if (found != null || typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T))) return null;
            // Art that was never registered comes back as a new placeholder cached under its path,
            // where Unity's Resources.Load returns null for a path with no asset.
            T placeholder = (T)Activator.CreateInstance(typeof(T), true);
            placeholder.name = path;
            Engine.Remember(path, placeholder);
            return placeholder;
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // The folder comes from PERSISTENT_DATA_PATH or from a folder under the user's
                // home, and it is created on each read, where Unity gives a fixed path for each
                // application.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spaceshooter");
                }
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }
    }
}
