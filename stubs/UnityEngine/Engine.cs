// Stand-in for the Unity engine: the player loop (scene loads, messages, fixed steps, coroutines,
// destroys) and EngineHost, the host-only calls for the example and the tests. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const float FrameTime = 1f / 60f;
        internal const float FixedStep = 0.02f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

        internal static bool building, inFixedStep, quit;
        internal static int activeScene = -1, pendingScene = -1, frameCount;
        internal static float time, realtime, timeScale = 1f, fixedAccumulator;
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static Touch[] touches = new Touch[0];
        internal static int screenWidth = 1920, screenHeight = 1080;
        internal static float screenDpi = 400f;
        internal static string persistentDataPath = "";

        /// <summary>
        /// Every frame lasts exactly 1/60 s of game time, scaled by timeScale, where Unity measures
        /// each frame's real length.
        /// </summary>
        internal static float deltaTime { get { return inFixedStep ? FixedStep : FrameTime * timeScale; } }

        internal static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) Kill(go);
            scene.Clear(); builders.Clear(); resources.Clear(); coroutines.Clear(); destroys.Clear();
            held.Clear(); down.Clear(); up.Clear();
            touches = new Touch[0];
            building = inFixedStep = quit = false;
            activeScene = pendingScene = -1;
            frameCount = 0;
            time = realtime = fixedAccumulator = 0f;
            timeScale = 1f;
            Physics2D.contacts.Clear();
            Physics2D.gravity = new Vector2(0f, -9.81f);
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.ResetInstance();
            // A fixed seed makes every run repeat the same random numbers, where Unity starts from
            // a varying seed.
            Random.InitState(0);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed); }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        internal static void RemoveFromScene(GameObject go)
        {
            foreach (Transform t in go.transform.Tree())
            {
                t.gameObject.inScene = false;
                scene.Remove(t.gameObject);
            }
        }

        internal static void Added(Component c)
        {
            if (!building && c.gameObject.inScene && c is MonoBehaviour m) Wake(m);
        }

        static void Wake(MonoBehaviour m)
        {
            if (m.awoken || m.destroyed || m.gameObject.destroyed) return;
            m.awoken = true;
            Call(m, "Awake", new object[0]);
            if (m.enabled && !m.destroyed) Call(m, "OnEnable", new object[0]);
        }

        static void WakeAll(IEnumerable<GameObject> objects)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour m) Wake(m);
                }
            }
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(mi => mi.Name == name));
                }
                found = list.ToArray();
                methods[key] = found;
            }
            return found;
        }

        // Calls a message on a behaviour by reflection, whatever its access; a message that
        // returns IEnumerator runs as a coroutine unless the caller starts it itself.
        internal static object Call(MonoBehaviour m, string name, object[] args, bool runCoroutine = true)
        {
            MethodInfo[] candidates = Methods(m.GetType(), name);
            MethodInfo method = candidates.FirstOrDefault(mi => mi.GetParameters().Length == args.Length)
                ?? candidates.FirstOrDefault(mi => mi.GetParameters().Length == 0);
            if (method == null) return null;
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                object a = args[i];
                Type p = parameters[i].ParameterType;
                values[i] = a is string s && p != typeof(string) ? Convert.ChangeType(s, p, System.Globalization.CultureInfo.InvariantCulture) : a;
            }
            object result;
            try
            {
                result = method.Invoke(method.IsStatic ? null : m, values);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (runCoroutine && result is IEnumerator routine) StartCoroutine(m, routine, null);
            return result;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            if (routine == null || owner.destroyed || owner.gameObject.destroyed)
            {
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Step(c, false);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && c.methodName == name)) c.done = true;
        }

        static void Step(Coroutine c, bool endPhase)
        {
            bool more = c.routine.MoveNext();
            if (!more || c.done)
            {
                c.done = true;
                return;
            }
            // Waiting coroutines resume in the order they last yielded, as in Unity.
            coroutines.Remove(c);
            coroutines.Add(c);
            c.wait = c.routine.Current;
            c.waitStart = c.wait is WaitForSecondsRealtime ? realtime : time;
            c.frame = frameCount;
            c.endPhase = endPhase;
        }

        static bool Ready(Coroutine c, bool endPhase)
        {
            object w = c.wait;
            if (w is WaitForEndOfFrame) return endPhase && (c.frame < frameCount || !c.endPhase);
            if (endPhase || c.frame >= frameCount) return false;
            if (w is WaitForSeconds s) return time >= c.waitStart + s.seconds;
            if (w is WaitForSecondsRealtime r) return realtime >= c.waitStart + r.seconds;
            if (w is Coroutine other) return other.done;
            return true;
        }

        static void RunCoroutines(bool endPhase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                // Only destruction stops a coroutine here; Unity also stops them when the object
                // is deactivated.
                if (c.owner.destroyed || c.owner.gameObject.destroyed)
                {
                    c.done = true;
                    continue;
                }
                if (Ready(c, endPhase)) Step(c, endPhase);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, float>(obj, time + t));
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent to the destroyed behaviours, unlike Unity.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Transform t in go.transform.Tree())
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                }
                RemoveFromScene(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void RunDestroys()
        {
            var due = destroys.Where(d => d.Value <= time).ToList();
            destroys.RemoveAll(d => d.Value <= time);
            foreach (var d in due) Kill(d.Key);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject root = CopyTree(source, null, map);
            building = wasBuilding;
            root.objName = source.objName + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (!building) WakeAll(root.transform.Tree().Select(t => t.gameObject));
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.objName) { tag = source.tag, layer = source.layer };
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.components)
            {
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private ones included, and references to
                    // anything that is not an engine object are shared rather than copied, where
                    // Unity copies only serialized fields and duplicates serializable classes.
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o && map.TryGetValue(o, out mapped)) return mapped;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        internal static void LoadPending()
        {
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.kept).ToArray()) Kill(go);
            Physics2D.contacts.Clear();
            activeScene = index;
            building = true;
            try
            {
                // A build index with no registered builder throws KeyNotFoundException here, after
                // the old scene is already gone, where Unity logs an error for a scene that is not
                // in the build.
                builders[index]();
            }
            finally
            {
                building = false;
            }
            WakeAll(scene);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects().ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
        }

        internal static void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m.enabled && !m.destroyed && !m.gameObject.destroyed && m.started) Call(m, message, args);
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m.awoken && !m.started && m.enabled && !m.destroyed && !m.gameObject.destroyed)
                {
                    m.started = true;
                    Call(m, "Start", new object[0]);
                }
            }
        }

        internal static void Frame()
        {
            LoadPending();
            frameCount++;
            // Real time also advances by a fixed 1/60 s per frame rather than by the wall clock,
            // so WaitForSecondsRealtime counts frames.
            realtime += FrameTime;
            RunStarts();
            fixedAccumulator += FrameTime * timeScale;
            while (fixedAccumulator >= FixedStep - 1e-6f)
            {
                fixedAccumulator -= FixedStep;
                inFixedStep = true;
                Send("FixedUpdate");
                Physics2D.Step(FixedStep);
                inFixedStep = false;
                RunStarts();
            }
            time += FrameTime * timeScale;
            Send("Update");
            RunCoroutines(false);
            RunCoroutines(true);
            RunDestroys();
            LoadPending();
            // Touches last one frame: a finger held down must be set again before each frame,
            // where Unity keeps reporting it until it lifts.
            touches = new Touch[0];
            down.Clear();
            up.Clear();
        }
    }

    /// <summary>
    /// Host-only calls, not Unity's: what the engine itself would do, for the example and the tests.
    /// </summary>
    public static class EngineHost
    {
        /// <summary>Forgets every scene, object, resource, input and clock: a fresh engine.</summary>
        public static void Reset() { Engine.Reset(); }

        public static void RegisterScene(int buildIndex, Action build) { Engine.builders[buildIndex] = build; }

        public static void AddResource(string path, Object resource) { Engine.resources[path] = resource; }

        /// <summary>A new object that is not in the scene: no lookup finds it and it gets no messages.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            Engine.RemoveFromScene(go);
            return go;
        }

        /// <summary>A child of parent, in the scene or not as its parent is.</summary>
        public static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f)
        {
            var go = new GameObject(name);
            if (!parent.inScene) Engine.RemoveFromScene(go);
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, 0f);
            return go;
        }

        public static void SetScreen(int width, int height, float dpi)
        {
            Engine.screenWidth = width;
            Engine.screenHeight = height;
            Engine.screenDpi = dpi;
        }

        public static string PersistentDataPath { get { return Engine.persistentDataPath; } set { Engine.persistentDataPath = value; } }

        /// <summary>One finger on the screen at pixel x, y for the next frame.</summary>
        public static void Touch(float x, float y, TouchPhase phase)
        {
            Engine.touches = new[] { new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase } };
        }

        /// <summary>A button or key (Jump, Fire, Escape) down or up from the next frame on.</summary>
        public static void SetButton(string name, bool pressed)
        {
            if (pressed && Engine.held.Add(name)) Engine.down.Add(name);
            if (!pressed && Engine.held.Remove(name)) Engine.up.Add(name);
        }

        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause to every behaviour.</summary>
        public static void ApplicationPause(bool paused) { Engine.Send("OnApplicationPause", paused); }

        /// <summary>Where the Play Games stand-in keeps its saved games as files; null keeps them in memory for the run.</summary>
        public static void SetCloudFolder(string folder) { GooglePlayGames.PlayGamesPlatform.cloudFolder = folder; }

        public static void Frame() { Engine.Frame(); }

        /// <summary>Runs frames of 1/60 s for the given seconds of real time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Engine.FrameTime);
            for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        }

        public static bool QuitRequested { get { return Engine.quit; } }

        /// <summary>Every object of the active scene and the kept ones, in the order they were made.</summary>
        public static GameObject[] SceneObjects() { return Engine.SceneObjects().ToArray(); }
    }
}
