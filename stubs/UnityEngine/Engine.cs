// Stand-in for the Unity engine (the player loop's bookkeeping): objects, messages, coroutines, invokes, destroys, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Inv> invokes = new List<Inv>();
        internal static List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static bool building;
        internal static long Frame;
        internal static double Time, RealTime, FixedTime;
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal sealed class Inv { public MonoBehaviour mb; public string name; public double at; public long frame; }

        internal static void Clear()
        {
            // Like a scene unload: every object is destroyed with its OnDisable/OnDestroy; a failing message is only logged there.
            foreach (var g in objects.ToArray()) foreach (var c in g.components.ToArray()) if (!c.destroyed) try { DestroyComponent(c); } catch (Exception) { }
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects = new List<GameObject>(); coroutines = new List<Coroutine>(); invokes = new List<Inv>(); destroys = new List<(Object, double)>();
            building = false; Frame = 0; Time = 0; RealTime = 0; FixedTime = 0;
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name, int args)
        {
            if (methods.TryGetValue((t, name, args), out var m)) return m;
            for (Type c = t; c != null && c != typeof(MonoBehaviour) && m == null; c = c.BaseType)
                m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
            return methods[(t, name, args)] = m;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return null;
            object r;
            // An exception from a message is rethrown to the caller here with its original stack
            // kept, whereas Unity logs it and goes on with the other scripts and the rest of the
            // frame.
            try { r = m.Invoke(mb, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            // A message declared as IEnumerator (e.g. "IEnumerator Start") runs as a coroutine, as in the engine.
            if (r is IEnumerator it && mb.go.activeInHierarchy) StartCoroutine(mb, it, null);
            return r;
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken && !mb.destroyed) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.isEnabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ComponentAdded(Component c)
        {
            if (!building && c is MonoBehaviour mb && c.go.activeInHierarchy) Wake(mb);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !(b is MonoBehaviour mb) || !mb.awoken || !mb.go.activeInHierarchy) return;
            Call(mb, mb.isEnabled ? "OnEnable" : "OnDisable");
        }

        private static void Subtree(GameObject g, List<GameObject> l) { l.Add(g); foreach (var c in g.transform.children) Subtree(c.gameObject, l); }

        internal static void ActivationChanged(GameObject g, bool now)
        {
            var tree = new List<GameObject>();
            Subtree(g, tree);
            // Taken before any message runs, so an object switched on by a message gets its own call only.
            foreach (var o in tree.Where(o => ChainActive(o, g)).ToList())
            {
                foreach (var c in o.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (now) { if (!building) Wake(mb); }
                    else
                    {
                        StopCoroutines(mb, x => true);
                        if (mb.awoken && mb.isEnabled) Call(mb, "OnDisable");
                    }
                }
            }
        }

        // Whether o is active as far as the objects between it and g go.
        private static bool ChainActive(GameObject o, GameObject g)
        {
            for (var t = o.transform; !ReferenceEquals(t.go, g); t = t.parentT) if (!t.go.selfActive) return false;
            return true;
        }

        // Awake/OnEnable deferred while a scene was built, in creation order.
        internal static void WakeAll()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.awoken && g.activeInHierarchy) Wake(mb);
        }

        internal static IEnumerable<MonoBehaviour> Live()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && mb.isEnabled && g.activeInHierarchy) yield return mb;
        }

        internal static void StartPending()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var mb in Live())
                    if (!mb.started) { mb.started = true; any = true; Call(mb, "Start"); }
                if (!any) break;
            }
        }

        internal static void Message(string name)
        {
            foreach (var mb in Live()) if (mb.started && mb.isEnabled && mb.go.activeInHierarchy) Call(mb, name);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!mb.go.activeInHierarchy || mb.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(mb, routine, name);
            coroutines.Add(c);
            c.Resume(true);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines) if (ReferenceEquals(c.Owner, mb) && which(c)) c.Stop();
        }

        internal static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray()) c.Resume(false);
            coroutines.RemoveAll(c => c.Done);
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time)
        {
            invokes.Add(new Inv { mb = mb, name = name, at = Time + time, frame = Frame });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name) { invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (name == null || i.name == name)); }

        internal static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.frame >= Frame || Time < i.at - 1e-6) continue;
                if (i.mb.destroyed) { invokes.Remove(i); continue; }
                invokes.Remove(i);
                Call(i.mb, i.name);
            }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t) { destroys.Add((obj, Time + t)); }

        internal static void RunDestroys()
        {
            var due = destroys.Where(d => d.at <= Time + 1e-6).ToList();
            destroys.RemoveAll(d => d.at <= Time + 1e-6);
            foreach (var (obj, _) in due)
            {
                if (obj.destroyed) continue;
                if (obj is GameObject g) DestroyObject(g);
                else if (obj is Component c && !(c is Transform)) { DestroyComponent(c); c.go.components.Remove(c); }
                else obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
                if (mb.awoken && mb.isEnabled && mb.go.activeInHierarchy) Call(mb, "OnDisable");
                c.destroyed = true;
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        private static void DestroyObject(GameObject g)
        {
            var tree = new List<GameObject>();
            Subtree(g, tree);
            foreach (var o in tree)
                foreach (var c in o.components.ToArray()) if (!c.destroyed) DestroyComponent(c);
            foreach (var o in tree) { o.destroyed = true; objects.Remove(o); }
            var p = g.transform.parentT;
            if (!(p is null)) p.children.Remove(g.transform);
        }

        // ---- Instantiate: clone a GameObject tree, references inside it pointing into the clone ----
        internal static T Instantiate<T>(T original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is GameObject og ? og : original is Component oc ? oc.go : null;
            if (src == null)
            {
                var n = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, n, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                n.name = original.name + "(Clone)";
                return (T)n;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                var t = copy.transform;
                if (!(parent is null)) { t.parentT = parent; parent.children.Add(t); }
                if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
                else if (worldStays && !(parent is null)) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
                foreach (var kv in map.ToArray()) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            }
            finally { building = wasBuilding; }
            if (!building)
            {
                var tree = new List<GameObject>();
                Subtree(copy, tree);
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.awoken && g.activeInHierarchy) Wake(mb);
            }
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, selfActive = src.selfActive };
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.children)
            {
                if (ch.destroyed) continue;
                var cg = CloneTree(ch.gameObject, map);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        private static readonly HashSet<string> structural = new HashSet<string> { "go", "destroyed", "parentT", "children", "awoken", "started" };

        private static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
                foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (c.Assembly == typeof(Engine).Assembly && c.Namespace != null && c.Namespace.StartsWith("UnityEngine"))
                    { if (!structural.Contains(f.Name)) yield return f; }
                    else if (Serialized(f)) yield return f;
                }
        }

        // The fields the engine serializes, and so copies: public or [SerializeField], of a serializable kind.
        private static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            Type t = f.FieldType;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            if (t.IsGenericType && t.GetGenericTypeDefinition() != typeof(List<>) && !t.IsValueType) return false;
            return true;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        private static object CloneValue(object v, Dictionary<object, object> map)
        {
            // A struct is copied as a whole value, so any list or class it holds stays shared with
            // the original, whereas Unity copies a serialized struct's fields deeply.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var m)) return m;
            if (v is Object) return v;
            Type t = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(CloneValue(e, map));
                return nl;
            }
            // A UnityEvent comes back new and empty, so the clone has none of the original's
            // persistent listeners, which Unity's Instantiate would copy.
            if (v is UnityEngine.Events.UnityEventBase) return Activator.CreateInstance(t);
            if (v is IDictionary d)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) nd[e.Key] = CloneValue(e.Value, map);
                return nd;
            }
            // A [Serializable] class instance is cloned once and entered in the map, so two fields
            // sharing one object still share its copy and a null field stays null; Unity
            // serializes such objects inline, giving each field its own copy and a null field a
            // new instance.
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly)
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                foreach (var f in Fields(t)) f.SetValue(n, CloneValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }
    }
}
