// Stands in for Unity's engine: the player loop (scenes, Awake/Start/Update, fixed steps,
// coroutines, Destroy, Instantiate), Time, and the serializer's rules. The start (example/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
    }

    public static class Engine
    {
        /// <summary>
        /// Every frame advances Time.time by exactly this 1/60 s, and Update sees it as deltaTime,
        /// unlike Unity, where a frame's deltaTime is the measured real time.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        public static TextWriter Out = Console.Out;
        public static bool QuitRequested { get; internal set; }
        public static int ActiveScene { get; private set; } = -1;

        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static List<GameObject> objects = new List<GameObject>();
        static List<Behaviour> behaviours = new List<Behaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
        static int pendingScene = -1;
        static bool loading;
        static float fixedTime;

        public static void AddScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        public static void Print(string line) { Out.WriteLine(line); }

        /// <summary>Prints a script's exception as Unity's console does; the loop goes on.</summary>
        public static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Out.WriteLine(e.GetType().Name + ": " + e.Message);
            // Only the first four stack lines are printed, while Unity's console keeps the whole
            // trace.
            foreach (var line in (e.StackTrace ?? "").Split('\n').Take(4)) Out.WriteLine("  " + line.Trim());
        }

        /// <summary>Forgets every object, scene and key, for a new run.</summary>
        public static void Reset()
        {
            // the last run's objects are gone, as when Unity stops playing: a script's static
            // reference to one of them reads as null
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects = new List<GameObject>();
            behaviours = new List<Behaviour>();
            coroutines = new List<Coroutine>();
            timedDestroys = new List<KeyValuePair<float, Object>>();
            scenes.Clear();
            pendingScene = -1;
            ActiveScene = -1;
            loading = false;
            fixedTime = 0;
            QuitRequested = false;
            Time.time = 0;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            RenderSettings.skybox = null;
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.InScene).ToList();
        public static IEnumerable<GameObject> AllSceneObjects() => SceneObjects();

        /// <summary>A prefab: an asset outside the scene, found by nothing until Instantiate copies it in.</summary>
        public static GameObject NewPrefab(string name, params Type[] types) => AsPrefab(new GameObject(name, types));
        public static GameObject AsPrefab(GameObject go)
        {
            go.transform.root.gameObjectRef.isAsset = true;
            return go;
        }

        internal static void Register(GameObject go)
        {
            go.sceneIndex = ActiveScene;
            objects.Add(go);
        }

        internal static void LoadScene(int index)
        {
            if (!scenes.ContainsKey(index)) throw new ArgumentException("Scene " + index + " couldn't be loaded: it is not in the build settings");
            pendingScene = index;
        }

        static void DoLoad(int index)
        {
            pendingScene = -1;
            foreach (var go in objects.Where(g => !g.transform.root.gameObjectRef.keepOnLoad && g.transform.parentRef == null).ToList())
                DestroyNow(go);
            coroutines.RemoveAll(c => c.owner == null);
            timedDestroys.Clear();
            ActiveScene = index;
            loading = true;
            try { scenes[index](); }
            finally { loading = false; }
            // Unity prints nothing when a scene loads; this line marks each load in the output.
            Print("scene: " + index);
            foreach (var go in objects.Where(g => g.transform.parentRef == null && g.InScene).ToList())
                Wake(go);
        }

        /// <summary>Runs one frame: the fixed steps that fall due, Start, Update, coroutines, LateUpdate.</summary>
        public static void Frame()
        {
            if (pendingScene >= 0) DoLoad(pendingScene);
            Input.BeginFrame();
            float next = Time.time + FrameTime;
            while (fixedTime + Time.fixedDeltaTime <= next + 1e-6f)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                RunStarts();
                foreach (var b in Live()) if (b.fixedUpdate != null) Call(b.fixedUpdate);
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.time = next;
            Time.deltaTime = FrameTime;
            RunStarts();
            foreach (var b in Live()) if (b.update != null) Call(b.update);
            RunCoroutines();
            foreach (var b in Live()) if (b.lateUpdate != null) Call(b.lateUpdate);
            foreach (var d in timedDestroys.Where(d => d.Key <= Time.time + 1e-6f).ToList())
            {
                timedDestroys.Remove(d);
                DestroyNow(d.Value);
            }
            Input.EndFrame();
            if (pendingScene >= 0) DoLoad(pendingScene);
        }

        static List<Behaviour> Live() => behaviours.Where(b => b.started && b.enabledValue && !b.destroyed && b.gameObjectRef.InScene && b.gameObjectRef.activeInHierarchy).ToList();

        static void Call(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        static void RunStarts()
        {
            foreach (var b in behaviours.Where(b => b.awoken && !b.started && b.enabledValue && !b.destroyed && b.gameObjectRef.activeInHierarchy && b.gameObjectRef.InScene).ToList())
            {
                b.started = true;
                var start = b.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (start == null) continue;
                try
                {
                    var r = start.Invoke(b, null);
                    if (r is IEnumerator e) StartCoroutine((MonoBehaviour)b, e);
                }
                catch (Exception e) { Report(e); }
            }
        }

        internal static void Send(Behaviour b, string method, object value)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (Exception e) { Report(e); }
        }

        static Action Bind(Behaviour b, string name)
        {
            var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return m == null || m.ReturnType != typeof(void) ? null : (Action)Delegate.CreateDelegate(typeof(Action), b, m);
        }

        /// <summary>A new behaviour: a script's messages bound, an engine behaviour counted as woken and started.</summary>
        static void Prepare(Behaviour b)
        {
            b.enableSent = false;
            b.awoken = b.started = !(b is MonoBehaviour);
            if (!(b is MonoBehaviour)) return;
            b.update = Bind(b, "Update");
            b.fixedUpdate = Bind(b, "FixedUpdate");
            b.lateUpdate = Bind(b, "LateUpdate");
        }

        internal static void Added(Component c)
        {
            if (!(c is Behaviour b)) return;
            Prepare(b);
            behaviours.Add(b);
            if (!loading && c.gameObjectRef.InScene && c.gameObjectRef.activeInHierarchy) WakeOne(b);
        }

        static void WakeOne(Behaviour b)
        {
            if (!(b is MonoBehaviour)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake", null);
            }
            if (b.enabledValue && !b.enableSent && !b.destroyed)
            {
                b.enableSent = true;
                Send(b, "OnEnable", null);
            }
        }

        static void Wake(GameObject go)
        {
            if (loading || !go.InScene || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) WakeOne(b);
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObjectRef);
        }

        static void Sleep(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.enableSent)
                {
                    b.enableSent = false;
                    Send(b, "OnDisable", null);
                }
            coroutines.RemoveAll(c => c.owner != null && c.owner.gameObjectRef == go);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObjectRef.activeSelfValue) Sleep(child.gameObjectRef);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (loading || !go.InScene) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Wake(go);
            else if (!now && wasActive) Sleep(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (loading || !b.gameObjectRef.InScene || !b.gameObjectRef.activeInHierarchy || !b.awoken) return;
            if (b.enabledValue) WakeOne(b);
            else if (b.enableSent)
            {
                b.enableSent = false;
                Send(b, "OnDisable", null);
            }
        }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutine(Coroutine c) { if (c != null) { c.done = true; coroutines.Remove(c); } }
        internal static void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in coroutines.Where(c => c.stack.Contains(routine)).ToList()) StopCoroutine(c);
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.owner == null || !c.owner.gameObjectRef.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.waitFor != null && !c.waitFor.done) continue;
                if (c.wakeAt > Time.time + 1e-6f) continue;
                Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            c.waitFor = null;
            c.wakeAt = 0;
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; c.stack.Clear(); break; }
                if (!more) { c.stack.Pop(); continue; }
                var y = top.Current;
                if (y is WaitForSeconds w) { c.wakeAt = Time.time + w.seconds; return; }
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                if (y is Coroutine other) { c.waitFor = other; return; }
                // Any other yielded value, null included, resumes the coroutine after the next
                // frame's Update; Unity gives WaitForFixedUpdate, WaitForEndOfFrame and custom
                // yield instructions their own timing, which this stub does not.
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        // ---------------------------------------------------------------- destroy
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0) timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else DestroyNow(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && go.InScene) Sleep(go);
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObjectRef);
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken) Send(b, "OnDestroy", null);
                foreach (var c in go.components) { c.destroyed = true; if (c is Behaviour b) behaviours.Remove(b); }
                go.transform.parentRef?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObjectRef);
            else if (obj is Component comp)
            {
                if (comp is Behaviour b)
                {
                    if (b.enableSent) { b.enableSent = false; Send(b, "OnDisable", null); }
                    if (b.awoken) Send(b, "OnDestroy", null);
                    behaviours.Remove(b);
                }
                comp.gameObjectRef.components.Remove(comp);
                comp.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---------------------------------------------------------------- instantiate
        internal static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot, bool worldStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)so.Shallow();
                copy.instanceId = Object.NextId();
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var srcRoot = original as GameObject ?? ((Component)original).gameObjectRef;
            var all = new List<GameObject>();
            Gather(srcRoot.transform, all);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (var g in all)
            {
                var gc = (GameObject)g.Shallow();
                map[g] = gc;
                foreach (var c in g.components)
                    map[c] = c.GetType().Assembly == typeof(Engine).Assembly ? c.Shallow() : (Component)Activator.CreateInstance(c.GetType(), true);
            }
            var newBehaviours = new List<Behaviour>();
            foreach (var g in all)
            {
                var gc = (GameObject)map[g];
                gc.instanceId = Object.NextId();
                gc.components = g.components.Select(c => (Component)map[c]).ToList();
                gc.isAsset = false;
                gc.keepOnLoad = false;
                gc.destroyed = false;
                gc.sceneIndex = ActiveScene;
                foreach (var c in g.components)
                {
                    var cc = (Component)map[c];
                    Serializer.CopyFields(c, cc, map, cc.GetType().Assembly == typeof(Engine).Assembly);
                    cc.instanceId = Object.NextId();
                    cc.gameObjectRef = gc;
                    if (cc is Behaviour b)
                    {
                        Prepare(b);
                        newBehaviours.Add(b);
                    }
                }
                objects.Add(gc);
            }
            behaviours.AddRange(newBehaviours);
            var root = (GameObject)map[srcRoot];
            root.name = srcRoot.name + "(Clone)";
            var rt = root.transform;
            var st = srcRoot.transform;
            rt.parentRef = null;
            if (parent != null && !worldStays && !place)
            {
                rt.parentRef = parent;
                parent.children.Add(rt);
            }
            else
            {
                rt.localPosition = st.position;
                rt.localRotation = st.rotation;
                rt.localScale = st.lossyScale;
                if (parent != null) { rt.parentRef = parent; parent.children.Add(rt); rt.position = st.position; rt.rotation = st.rotation; }
            }
            if (place) { rt.position = pos; rt.rotation = rot; }
            Wake(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static void Gather(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObjectRef);
            foreach (var c in t.children) Gather(c, list);
        }
    }

    /// <summary>Unity's serializer rules: what a serialized field holds, and what Instantiate copies.</summary>
    internal static class Serializer
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static IEnumerable<FieldInfo> AllFields(Type t)
        {
            for (; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields)) yield return f;
        }

        static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0 &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) &&
            t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");

        static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        /// <summary>A serialized string holds "", a serialized class or array of one holds instances.</summary>
        internal static void FillDefaults(object obj) => Fill(obj, 0);

        static void Fill(object obj, int depth)
        {
            if (depth > 7) return;
            foreach (var f in AllFields(obj.GetType()))
            {
                if (!IsSerialized(f) || f.DeclaringType.Assembly == typeof(Engine).Assembly) continue;
                var t = f.FieldType;
                var v = f.GetValue(obj);
                if (t == typeof(string)) { if (v == null) f.SetValue(obj, ""); }
                else if (t.IsArray && t.GetArrayRank() == 1)
                {
                    var e = t.GetElementType();
                    var arr = (Array)v;
                    if (arr == null) { f.SetValue(obj, Array.CreateInstance(e, 0)); continue; }
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (e == typeof(string)) { if (arr.GetValue(i) == null) arr.SetValue("", i); }
                        else if (IsSerializableClass(e))
                        {
                            if (arr.GetValue(i) == null) arr.SetValue(NewInstance(e), i);
                            Fill(arr.GetValue(i), depth + 1);
                        }
                    }
                }
                else if (IsSerializableClass(t))
                {
                    if (v == null) f.SetValue(obj, v = NewInstance(t));
                    Fill(v, depth + 1);
                }
            }
        }

        /// <summary>Copies a component's fields into its copy, pointing references inside the copied hierarchy at the copies.</summary>
        internal static void CopyFields(object from, object to, Dictionary<object, object> map, bool all)
        {
            for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(Fields))
                    if (engine || (all || IsSerialized(f)) && !f.IsInitOnly)
                        f.SetValue(to, Copy(f.GetValue(from), map, 0));
            }
        }

        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || depth > 8) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            // A UnityEvent becomes a new empty event in the copy, while Unity's Instantiate
            // carries its persistent listeners over.
            if (v is Events.UnityEventBase) return Activator.CreateInstance(t);
            if (v is IList list && t.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var item in list) n.Add(Copy(item, map, depth + 1));
                return n;
            }
            if (IsSerializableClass(t))
            {
                var n = NewInstance(t);
                foreach (var f in AllFields(t)) if (!f.IsInitOnly) f.SetValue(n, Copy(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }
    }
}
