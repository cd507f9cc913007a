// Stand-in for the Unity engine's player loop: the scene's objects, the frame (Awake, Start,
// Update, OnMouseDown, coroutines), deferred Destroy, scene loading, Instantiate's copy, and the
// small public surface (Engine) through which a host builds scenes and prefabs, runs frames and
// gives input. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly List<Component> pendingAwake = new List<Component>();
        static string sceneToLoad;
        static bool buildingScene;
        internal static bool buildingPrefab;
        internal static AsyncOperation pendingAsync;
        internal static GameObject mouseDownTarget;
        internal static int frameCount;

        public static string sceneName { get; private set; }

        /// <summary>Registers the code that builds a scene under its name.</summary>
        public static void addScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Builds objects out of the scene: they are never updated, found or unloaded.</summary>
        public static GameObject prefab(Func<GameObject> build)
        {
            buildingPrefab = true;
            try { return build(); } finally { buildingPrefab = false; }
        }

        /// <summary>Destroys every object and forgets every scene, prefab and resource; time starts at 0.</summary>
        public static void reset()
        {
            foreach (GameObject go in new List<GameObject>(objects)) destroyNow(go);
            objects.Clear(); toDestroy.Clear(); scenes.Clear(); pendingAwake.Clear();
            Resources.assets.Clear();
            sceneToLoad = null; pendingAsync = null; sceneName = null; mouseDownTarget = null;
            Time.time = 0; Time.deltaTime = 0; Input.reset();
        }

        /// <summary>Runs the RuntimeInitializeOnLoadMethods of the given assembly, then loads a scene.</summary>
        public static void start(Assembly game, string firstScene)
        {
            foreach (Type type in game.GetTypes())
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null) m.Invoke(null, null);
            loadNow(firstScene);
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            Input.beginFrame();
            runAwakes();
            foreach (Component c in live())
                if (c is MonoBehaviour mb && !mb.started && mb.isActiveAndEnabled) { mb.started = true; call(mb, "Start"); }
            if (mouseDownTarget)
                foreach (Component c in mouseDownTarget.GetComponents<MonoBehaviour>())
                    if (((MonoBehaviour)c).isActiveAndEnabled) call(c, "OnMouseDown");
            mouseDownTarget = null;
            foreach (Component c in live())
                if (c is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled) call(mb, "Update");
            foreach (Component c in live())
                foreach (Coroutine co in new List<Coroutine>(c.coroutines))
                {
                    if (!c || !c.gameObject.activeInHierarchy || !c.coroutines.Contains(co)) continue;
                    if (co.yieldFrame < frameCount && co.ready()) co.step();
                    if (co.done) c.coroutines.Remove(co);
                }
            endOfFrame();
        }

        /// <summary>Runs frames of dt seconds until the given time has passed.</summary>
        public static void run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - dt / 2; t += dt) frame(dt);
        }

        public static IEnumerable<GameObject> sceneObjects() { return objects.FindAll(o => !o.destroyed); }

        static List<Component> live()
        {
            List<Component> all = new List<Component>();
            foreach (GameObject go in objects)
                if (!go.destroyed) foreach (Component c in go.components) if (!c.destroyed) all.Add(c);
            return all;
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static void call(Component c, string message)
        {
            if (!messages.TryGetValue((c.GetType(), message), out MethodInfo m))
                messages[(c.GetType(), message)] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void register(GameObject go) { objects.Add(go); }

        internal static void awakeIfActive(Component c)
        {
            if (buildingScene || !c.gameObject.activeInHierarchy) pendingAwake.Add(c);
            else call(c, "Awake");
        }

        static void runAwakes()
        {
            foreach (Component c in new List<Component>(pendingAwake))
                if (c && c.gameObject.activeInHierarchy) { pendingAwake.Remove(c); call(c, "Awake"); }
        }

        internal static void destroyLater(Object obj) { toDestroy.Add(obj); }

        internal static void stopCoroutinesBelow(GameObject go)
        {
            foreach (Component c in go.components) c.coroutines.Clear();
            foreach (Transform child in go.transform) stopCoroutinesBelow(child.gameObject);
        }

        static void destroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) destroyNow(child.gameObject);
                foreach (Component c in go.components) { c.destroyed = true; c.coroutines.Clear(); }
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.coroutines.Clear();
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void endOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                List<Object> now = new List<Object>(toDestroy);
                toDestroy.Clear();
                foreach (Object o in now) destroyNow(o);
            }
            if (sceneToLoad == null && pendingAsync != null && pendingAsync.allowSceneActivation) sceneToLoad = pendingAsync.sceneName;
            if (sceneToLoad != null) { string name = sceneToLoad; sceneToLoad = null; loadNow(name); }
            Input.endFrame();
        }

        internal static void requestLoad(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            sceneToLoad = name;
        }

        static void loadNow(string name)
        {
            if (pendingAsync != null) { pendingAsync.done = true; pendingAsync = null; }
            foreach (GameObject go in new List<GameObject>(objects))
                if (go.transform.parent == null && !go.keptOnLoad) destroyNow(go);
            sceneName = new List<string>(scenes.Keys).Find(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            Console.WriteLine("[scene] " + sceneName);
            buildingScene = true;
            try { scenes[sceneName](); } finally { buildingScene = false; }
            runAwakes();
        }

        /// <summary>Fills what the engine's serialiser leaves in a new component: "" for strings,
        /// empty arrays and lists.</summary>
        internal static void serialisedDefaults(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && !f.FieldType.IsInterface)
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        /// <summary>Copies an object with its children and components; references into the copied
        /// tree point into the copy.</summary>
        internal static GameObject copyTree(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasPrefab = buildingPrefab;
            buildingPrefab = false;
            GameObject copy;
            try { copy = copyObjects(source, map); } finally { buildingPrefab = wasPrefab; }
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is Component c && !(c is Transform)) remapFields(c, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is Component c && !(c is Transform)) awakeIfActive(c);
            return copy;
        }

        static GameObject copyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)c.cloneShallow();
                cc.gameObject = copy;
                cc.started = false;
                cc.coroutines = new List<Coroutine>();
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform)
                copyObjects(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void remapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) f.SetValue(c, remap(f.GetValue(c), map));
        }

        static object remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(remap(item, map));
                return copy;
            }
            if (value is Events.UnityEventBase e) return e.copyFor(map);
            if (value is Delegate d) return remapDelegate(d, map);
            return value;
        }

        internal static Delegate remapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            if (d.Target is Object o && map.TryGetValue(o, out Object mapped))
                return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
            return d;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Debug.Log discards the message in this stub, unlike Unity, which writes it to the
        /// console and the player log.
        /// </summary>
        public static void Log(object message) { }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
        /// <summary>
        /// The load type is ignored here: Engine.start invokes every method with this attribute
        /// before the first scene is built, whereas Unity runs AfterSceneLoad methods, which is the
        /// default, only after the first scene has loaded.
        /// </summary>
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }

    public class AsyncOperation : CustomYield
    {
        internal string sceneName;
        internal bool done;
        public bool allowSceneActivation = true;
        /// <summary>
        /// Progress here is fixed at 0.9 until the load has run, then 1. In Unity it rises from 0
        /// towards 0.9 as the scene loads.
        /// </summary>
        public float progress { get { return done ? 1f : 0.9f; } }
        internal override bool isDone { get { return done; } }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host side: makes an asset loadable under a path.</summary>
        public static void register(string path, Object asset) { assets[path] = asset; }

        /// <summary>
        /// Assets come only from what the host registered with register under the exact path, not
        /// from Resources folders in the project as in Unity. A path with nothing registered gives
        /// null, as it does in Unity.
        /// </summary>
        public static Object Load(string path) { return assets.TryGetValue(path, out Object a) ? a : null; }
        public static Object Load(string path, Type type) { Object a = Load(path); return type.IsInstanceOfType(a) ? a : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.requestLoad(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.pendingAsync = op;
            return op;
        }
    }
}
