// Stand-in for the Unity engine: the host's part, written for this project. It steps frames,
// gives taps, loads scenes (built in code by SceneBuilder, as no scene files exist) and sends the
// lifetime messages (Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy,
// OnLevelWasLoaded). Coroutines, Invoke and deferred Destroy run here too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The real seconds that one frame lasts.</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>Builds a scene's objects when it loads. Awake and OnEnable follow once it returns.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Exceptions that scripts threw; each is printed and the frame goes on, as in Unity.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Where Application.persistentDataPath points: GAME_DATA_DIR, else a folder in the user's data.</summary>
        public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ??
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-game");

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static bool tapNext;
        internal static bool tapNow;
        internal static string activeScene = "", sceneToLoad;

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float rate;
            internal float at;
            internal bool cancelled;

            internal Invocation(MonoBehaviour owner, string method, float time, float rate)
            {
                this.owner = owner; this.method = method; this.rate = rate; at = Time.time + time;
            }
        }

        /// <summary>A tap (mouse button 0 and a began touch) during the next frame.</summary>
        public static void Tap() => tapNext = true;

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Steps as many frames as fill that many real seconds.</summary>
        public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-4));

        /// <summary>Objects made inside build wake after it, as a scene's objects do when it loads.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            GameObject[] made = pending.ToArray();
            pending.Clear();
            foreach (GameObject go in made)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) Enable(b);
        }

        /// <summary>Destroys every object and starts time, input, the scene and PlayerPrefs afresh, as a
        /// restart of the app does; the saved file stays.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent is null).ToArray()) DestroyNow(go);
            PlayerPrefs.Flush();
            PlayerPrefs.Forget();
            coroutines.Clear(); invokes.Clear(); destroys.Clear(); pending.Clear(); Errors.Clear();
            tapNext = tapNow = false;
            activeScene = ""; sceneToLoad = null;
            Time.Restart();
            Screen.width = 1920; Screen.height = 1080;
        }

        static void Frame()
        {
            // Each frame advances time by exactly FrameTime, however much real time passes, where
            // Unity measures the real length of each frame.
            Time.Advance(FrameTime);
            tapNow = tapNext;
            tapNext = false;
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            // FixedUpdate runs exactly once per frame here, before Update, where Unity runs it on
            // its own fixed timestep, zero or several times in a frame.
            foreach (MonoBehaviour b in all) if (b.started && Live(b)) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in all) if (b.started && Live(b)) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.yieldFrame < Time.frameCount && Ready(c)) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.ToArray())
                while (!i.cancelled && i.at <= Time.time)
                {
                    if (i.owner.destroyed) { i.cancelled = true; break; }
                    if (i.rate < 0f) i.cancelled = true; else i.at += Math.Max(i.rate, 1e-3f);
                    Call(i.owner, i.method);
                }
            invokes.RemoveAll(i => i.cancelled);
            if (sceneToLoad != null) LoadNow();
            var due = destroys.Where(d => d.at <= Time.time).ToArray();
            destroys.RemoveAll(d => d.at <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
            PlayerPrefs.Flush();
            tapNow = false;
        }

        static bool Live(Behaviour b) => !b.destroyed && b.awoken && b.on && b.gameObject.activeInHierarchy;

        static void LoadNow()
        {
            string scene = sceneToLoad;
            sceneToLoad = null;
            GameObject[] roots = objects.Where(o => o.transform.parent is null && !o.destroyed).ToArray();
            foreach (GameObject go in roots.Where(o => !o.kept)) DestroyNow(go);
            activeScene = scene;
            Build(() => SceneBuilder?.Invoke(scene));
            foreach (GameObject go in roots.Where(o => o.kept && !o.destroyed && o.activeInHierarchy))
                foreach (Behaviour b in go.GetComponentsInHierarchy()) if (Live(b)) Call(b, "OnLevelWasLoaded", 0);
        }

        static IEnumerable<Behaviour> GetComponentsInHierarchy(this GameObject go) =>
            go.components.OfType<Behaviour>().Concat(go.transform.children.SelectMany(t => t.gameObject.GetComponentsInHierarchy())).ToArray();

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building > 0) pending.Add(go);
        }

        internal static void Attach(GameObject go, Component c, bool wake)
        {
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb && new[] { "Start", "Update", "FixedUpdate" }.Any(m => Find(c.GetType(), m) != null))
                behaviours.Add(mb);
            if (wake && building == 0 && go.activeInHierarchy && c is Behaviour b) Enable(b);
        }

        /// <summary>Awake once, then OnEnable, for a behaviour on an object that is now active.</summary>
        internal static void Enable(Behaviour b)
        {
            if (building > 0 || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (!b.destroyed && b.on && !b.enabledCalled && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            Call(b, "OnDisable");
        }

        internal static void Wake(GameObject go)
        {
            if (building > 0) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) Enable(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active) Wake(child.gameObject);
        }

        /// <summary>OnDisable for what an object's deactivation turns off; its coroutines stop, as in Unity.</summary>
        internal static void Sleep(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                Disable(b);
                foreach (Coroutine c in coroutines) if (c.owner == b) c.done = true;
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active) Sleep(child.gameObject);
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if (!(obj is null)) destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Sleep(go);
                go.transform.SetParent(null, true);
                DestroyTree(go);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b) Disable(b);
                if (c is Behaviour a && a.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components)
            {
                if (c is Behaviour b && b.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        /// <summary>Copies an object with its children and components, as Instantiate does.</summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject root;
            building++;
            try
            {
                root = CloneTree(source, null, map, pairs);
                foreach (var (from, to) in pairs) CopyFields(from, to, map);
            }
            finally { building--; }
            if (building == 0) pending.Clear();
            root.name = source.name + "(Clone)";
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            if (root.activeInHierarchy) Wake(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, k, false);
                if (c is Behaviour b) ((Behaviour)k).on = b.on;
                map[c] = k;
                pairs.Add((c, k));
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        /// <summary>Public and [SerializeField] fields, as Unity serialises them; references into the copied tree follow it.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // A field holding an ordinary class object is shared with the original here, where
            // Unity's Instantiate gives the clone its own copy of a serializable class.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return !(o is null) && map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = owner };
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return false;
            }
            return c.current is Coroutine inner ? inner.done : Time.time >= c.resumeAt;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
                return;
            }
            c.current = c.routine.Current;
            c.yieldFrame = Time.frameCount;
            // Any yielded value other than WaitForSeconds or a Coroutine waits one frame and
            // resumes after Update, where Unity resumes WaitForEndOfFrame and WaitForFixedUpdate
            // at those points in the frame.
            c.resumeAt = c.current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message method if the component has one; an exception is reported, not thrown.</summary>
        internal static object Call(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }
    }
}
