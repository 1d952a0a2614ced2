// Stand-in for the Unity engine's scene life and frame loop: scene loading by name or build index,
// OnEnable, deferred Start, Update, coroutines, LateUpdate and a plain physics step, and the
// Application, Time, Screen, Input and Debug statics. Not the engine: nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        class Scene { public string name; public Action build; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double resumeAt; public int frame; }

        static List<Scene> scenes = new List<Scene>();
        static List<Routine> routines = new List<Routine>();
        static List<GameObject> doomed = new List<GameObject>();
        internal static bool building;
        static string pendingLoad;
        internal static int frameCount;
        internal static int loadedIndex;

        /// <summary>The objects of the loaded scene, in creation order (for the host).</summary>
        public static List<GameObject> Objects = new List<GameObject>();

        /// <summary>Adds a scene to the build order (for the host); build creates its objects.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new Scene { name = name, build = build }); }

        public static void LoadScene(int index) { pendingLoad = scenes[index].name; }
        public static void LoadScene(string name) { pendingLoad = name; }

        /// <summary>Loads a scene now: builds its objects, then OnEnable and Start (for the host).</summary>
        public static void Load(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) { Debug.Log("error: no scene " + name); return; }
            // Old objects are only marked destroyed: no OnDisable or OnDestroy reaches them,
            // unlike Unity, which sends both when a scene is unloaded.
            foreach (GameObject go in Objects) go.destroyed = true;
            TouchScript.TouchManager.Clear();
            Objects.Clear();
            routines.Clear();
            doomed.Clear();
            loadedIndex = index;
            Debug.Write("scene " + name);
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            // This stub sends no Awake; Unity sends Awake to each behaviour before its OnEnable.
            EnableAll(Behaviours());
            StartAll();
        }

        public static string SceneName(int index) { return scenes[index].name; }

        internal static void Add(GameObject go) { Objects.Add(go); }

        internal static void Added(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (!building && b != null && c.gameObject.activeInHierarchy) b.Send("OnEnable");
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
                found.AddRange(go.GetComponents<MonoBehaviour>());
            return found;
        }

        /// <summary>OnEnable for each enabled behaviour on an active object.</summary>
        static void EnableAll(IEnumerable<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour b in behaviours)
                if (b.enabled && b.gameObject.activeInHierarchy) b.Send("OnEnable");
        }

        static void StartAll()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Send("Start");
                }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) b.Send(message);
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, the physics step, then the end of frame.</summary>
        public static void Frame()
        {
            // No FixedUpdate is sent and the physics step runs after LateUpdate, whereas Unity
            // steps physics before Update.
            frameCount++;
            Time.Advance();
            Input.BeginFrame();
            StartAll();
            Each("Update");
            foreach (Routine r in routines.ToArray())
                if (r.frame < frameCount && Time.now >= r.resumeAt - 1e-6 && r.owner.gameObject.activeInHierarchy) Step(r);
            Each("LateUpdate");
            foreach (GameObject go in Objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && go.activeInHierarchy) body.Step(Time.deltaTime);
            }
            Input.EndFrame();
            EndOfFrame();
        }

        /// <summary>Removes destroyed objects and switches scene if one was asked for.</summary>
        public static void EndOfFrame()
        {
            foreach (GameObject go in doomed.ToArray()) Remove(go);
            doomed.Clear();
            if (pendingLoad == null) return;
            string name = pendingLoad;
            pendingLoad = null;
            Load(name);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body, frame = frameCount };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            // Only WaitForSeconds is honoured; any other yielded value, including a nested
            // coroutine, resumes next frame, where Unity would wait for the nested coroutine to
            // finish.
            r.resumeAt = Time.now + (wait == null ? 0 : wait.seconds);
            r.frame = frameCount;
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (building) return;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
            if (!active) routines.RemoveAll(r => r.owner.gameObject == go);
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                if (b.enabled) b.Send(active ? "OnEnable" : "OnDisable");
        }

        internal static void Destroy(GameObject go) { if (go != null && !doomed.Contains(go)) doomed.Add(go); }

        /// <summary>
        /// No OnDestroy is sent here, unlike Unity.
        /// </summary>
        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) ActiveChanged(go, false);
            go.transform.SetParent(null, false);
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            foreach (Transform child in go.transform.children) Forget(child.gameObject);
            go.destroyed = true;
            Objects.Remove(go);
        }

        /// <summary>Copies an object with its children and components into the scene, as Instantiate does.</summary>
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (Object o in map.Values)
            {
                Component c = o as Component;
                if (c == null) continue;
                // Every instance field, private ones too, is copied, where Unity copies only
                // serialized fields and leaves the rest at their defaults.
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, CopyValue(f.GetValue(c), map));
                c.Cloned();
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(null, false);
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            if (!building) EnableAll(map.Values.OfType<MonoBehaviour>());
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Delegate) return null;
            Object mapped;
            if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
            IList list = value as IList;
            if (list == null || !value.GetType().IsGenericType) return value;
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list) copy.Add(CopyValue(item, map));
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            copy.components.Clear();
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component cc = c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            copy.transform = (Transform)copy.components[0];
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, map);
            return copy;
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>Set by Quit; the host ends the run.</summary>
        public static bool quitting;

        public static int loadedLevel { get { return SceneManager.loadedIndex; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

        public static void Quit()
        {
            Debug.Write("quit");
            quitting = true;
        }
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 1/60 second scaled by timeScale, not the measured frame time as in Unity:
        /// timeScale 0.5 gives 1/120.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
        public static float time { get { return (float)now; } }
        internal static void Advance() { now += deltaTime; }
    }

    public enum ScreenOrientation { LandscapeLeft }

    public static class Screen
    {
        public const int width = 1280, height = 800;
        public static ScreenOrientation orientation;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>The key is down for the next frame (for the host).</summary>
        public static void Press(KeyCode key) { pending.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void BeginFrame() { down = pending; pending = new HashSet<KeyCode>(); }
        internal static void EndFrame() { down.Clear(); }
    }

    public static class Debug
    {
        /// <summary>Where the run's lines go (for the host and the tests).</summary>
        public static TextWriter Output = Console.Out;

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogException(Exception e) { Write("error: " + e.GetType().Name + ": " + e.Message); }
        internal static void Write(string line) { Output.WriteLine(line); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
