// Stand-in for the Unity engine (part: the runtime: hierarchy, messages, frame loop, destroy, clone, coroutines, 2D triggers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const int DdolScene = -1;
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static int Suspended;      // >0 while a scene builder runs: no messages until it is done
        internal static bool InFrame;
        static readonly List<Object> s_pending = new List<Object>();
        static readonly List<(Object obj, float at)> s_timed = new List<(Object, float)>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly Dictionary<(int, int), (BoxCollider2D, BoxCollider2D)> s_touching = new Dictionary<(int, int), (BoxCollider2D, BoxCollider2D)>();

        internal static void Reset()
        {
            foreach (var g in Roots) MarkDestroyed(g);
            Roots.Clear(); s_pending.Clear(); s_timed.Clear(); s_coroutines.Clear(); s_touching.Clear();
            Suspended = 0; InFrame = false;
        }

        // ---- hierarchy ----
        internal static void Register(GameObject g) { g.m_sceneId = SceneManagement.SceneManager.CurrentId; Roots.Add(g); }
        internal static GameObject RootOf(GameObject g) => g.transform.root.gameObject;
        internal static List<GameObject> Subtree(GameObject g) { var l = new List<GameObject>(); AddTree(g, l, false); return l; }
        static void AddTree(GameObject g, List<GameObject> list, bool activeOnly)
        {
            if (activeOnly && !g.m_activeSelf) return;
            list.Add(g);
            var ch = g.transform.m_children;
            for (int i = 0; i < ch.Count; i++) AddTree(ch[i].gameObject, list, activeOnly);
        }
        // live scene objects in hierarchy order: active scene roots first, then DontDestroyOnLoad roots
        internal static List<GameObject> LiveObjects(bool activeOnly = false)
        {
            var list = new List<GameObject>();
            foreach (var r in Roots.ToArray()) if (r.m_sceneId != DdolScene) AddTree(r, list, activeOnly);
            foreach (var r in Roots.ToArray()) if (r.m_sceneId == DdolScene) AddTree(r, list, activeOnly);
            return list;
        }
        internal static string PathOf(GameObject g) => g.transform.m_parent == null ? g.name : PathOf(g.transform.m_parent.gameObject) + "/" + g.name;
        static bool IsAsset(GameObject g) => RootOf(g).m_isAsset;

        internal static void Reparent(Transform t, Transform p)
        {
            var g = t.gameObject;
            if (t.m_parent != null) t.m_parent.m_children.Remove(t); else Roots.Remove(g);
            t.m_parent = p;
            if (p != null) p.m_children.Add(t);
            else if (!g.m_isAsset) { Roots.Add(g); g.m_sceneId = SceneManagement.SceneManager.CurrentId; }
        }

        internal static void DontDestroy(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g == null) return;
            if (g.transform.m_parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            g.m_sceneId = DdolScene;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                if (m != null) return m;
            }
            return null;
        }
        static MethodInfo Message(Type t, string name)
        {
            if (!s_messages.TryGetValue((t, name), out var m)) s_messages[(t, name)] = m = FindMethod(t, name);
            return m;
        }
        internal static bool Send(MonoBehaviour b, string name, object arg = null)
        {
            var m = Message(b.GetType(), name);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && name == "Start") StartCoroutine(b, e);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
            return true;
        }
        internal static void LogException(Exception e)
        {
            // where it was thrown, and the first game frame when that differs
            var ms = new System.Diagnostics.StackTrace(e, false).GetFrames().Select(f => f.GetMethod()).Where(m => m?.DeclaringType != null).ToList();
            var game = ms.FirstOrDefault(m => m.DeclaringType.Assembly != typeof(Engine).Assembly);
            var names = new[] { ms.FirstOrDefault(), game }.Where(m => m != null).Select(m => m.DeclaringType.Name + "." + m.Name).Distinct();
            string at = ms.Count == 0 ? "" : " (at " + string.Join(" <- ", names) + ")";
            Debug.LogError(e.GetType().Name + ": " + e.Message + at);
        }
        internal static void Run(Action a) { try { a(); } catch (Exception e) { LogException(e); } }

        // ---- lifecycle ----
        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour b && Suspended == 0 && !IsAsset(c.gameObject) && c.gameObject.activeInHierarchy) Wake(b);
        }
        static void Wake(MonoBehaviour b)
        {
            if (b.m_destroyed) return;
            if (!b.m_awoken) { b.m_awoken = true; Send(b, "Awake"); }
            if (b.m_enabled && !b.m_onEnabled && b.gameObject.activeInHierarchy && !b.m_destroyed) { b.m_onEnabled = true; Send(b, "OnEnable"); }
        }
        static void Sleep(MonoBehaviour b)
        {
            if (!b.m_onEnabled) return;
            b.m_onEnabled = false;
            Send(b, "OnDisable");
        }
        internal static void Activate(GameObject g)
        {
            if (Suspended > 0 || IsAsset(g)) return;
            foreach (var o in Subtree(g))
                if (o.activeInHierarchy)
                    foreach (var b in o.m_components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }
        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (now == was || IsAsset(g)) return;
            if (now) Activate(g); else Deactivate(g);
        }
        static void Deactivate(GameObject g)
        {
            foreach (var o in Subtree(g))
                foreach (var b in o.m_components.OfType<MonoBehaviour>().ToList())
                {
                    Sleep(b);
                    StopCoroutines(c => c.m_owner == b);
                }
        }
        internal static void EnabledChanged(Behaviour c)
        {
            if (!(c is MonoBehaviour b) || Suspended > 0 || IsAsset(c.gameObject) || !b.gameObject.activeInHierarchy) return;
            if (b.m_enabled) Wake(b); else Sleep(b);
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object o, float t)
        {
            if (t > 0) s_timed.Add((o, Time.time + t));
            else if (!s_pending.Contains(o)) s_pending.Add(o);
            if (!InFrame && Suspended == 0 && t <= 0) EndOfFrame();
        }
        internal static void DestroyNow(Object o)
        {
            if (o.m_destroyed) return;
            switch (o)
            {
                case GameObject g:
                    var all = Subtree(g);
                    if (g.activeInHierarchy && !IsAsset(g)) Deactivate(g);
                    foreach (var x in all) foreach (var b in x.m_components.OfType<MonoBehaviour>().ToList()) if (b.m_awoken) Send(b, "OnDestroy");
                    if (g.transform.m_parent != null) g.transform.m_parent.m_children.Remove(g.transform); else Roots.Remove(g);
                    MarkDestroyed(g);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        Sleep(mb);
                        StopCoroutines(k => k.m_owner == mb);
                        if (mb.m_awoken) Send(mb, "OnDestroy");
                    }
                    c.gameObject?.m_components.Remove(c);
                    c.m_destroyed = true;
                    break;
                default:
                    o.m_destroyed = true;
                    break;
            }
        }
        static void MarkDestroyed(GameObject g)
        {
            foreach (var x in Subtree(g))
            {
                x.m_destroyed = true;
                foreach (var c in x.m_components) { c.m_destroyed = true; if (c is MonoBehaviour b) StopCoroutines(k => k.m_owner == b); }
            }
        }

        // End of a frame (or of a host action between frames): pending destroys, then a pending scene load.
        internal static void EndOfFrame()
        {
            bool was = InFrame; InFrame = true;
            try
            {
                for (int guard = 0; guard < 100; guard++)
                {
                    foreach (var d in s_timed.Where(x => x.at <= Time.time).ToList()) { s_timed.Remove(d); if (!s_pending.Contains(d.obj)) s_pending.Add(d.obj); }
                    if (s_pending.Count > 0)
                    {
                        var list = s_pending.ToList(); s_pending.Clear();
                        foreach (var o in list) DestroyNow(o);
                        continue;
                    }
                    if (!SceneManagement.SceneManager.LoadPending()) break;
                }
            }
            finally { InFrame = was; }
        }

        // ---- the frame ----
        internal static void Frame()
        {
            InFrame = true;
            try { FrameBody(); } finally { InFrame = false; }
        }
        static void FrameBody()
        {
            Time.Advance();
            var behaviours = Behaviours();
            for (int round = 0; round < 10; round++)
            {
                var toStart = behaviours.Where(b => b.m_onEnabled && !b.m_started && !b.m_destroyed).ToList();
                if (toStart.Count == 0) break;
                foreach (var b in toStart) if (b.m_onEnabled && !b.m_started && !b.m_destroyed) { b.m_started = true; Send(b, "Start"); }
                behaviours = Behaviours();
            }
            foreach (var b in behaviours) if (b.m_started && b.m_onEnabled && !b.m_destroyed) Send(b, "Update");
            // Trigger overlaps are checked once per rendered frame, after Update, and FixedUpdate
            // is never sent. In Unity, the physics step and its trigger callbacks run in the
            // fixed-update loop, before Update.
            Triggers();
            RunCoroutines();
            foreach (var g in LiveObjects(true))
                foreach (var c in g.m_components.ToArray())
                {
                    if (c is Animator a && a.enabled) a.Tick(Time.deltaTime);
                    else if (c is Animation an && an.enabled) an.Tick(Time.deltaTime);
                }
            foreach (var b in Behaviours()) if (b.m_started && b.m_onEnabled && !b.m_destroyed) Send(b, "LateUpdate");
            SceneManagement.SceneManager.TickAsync();
            EndOfFrame();
        }
        internal static List<MonoBehaviour> Behaviours() =>
            LiveObjects(true).SelectMany(g => g.m_components.OfType<MonoBehaviour>()).ToList();

        internal static void Broadcast(string message, object arg)
        {
            foreach (var b in Behaviours()) if (b.m_awoken && !b.m_destroyed && b.gameObject.activeInHierarchy) Send(b, message, arg);
        }

        // ---- 2D triggers: boxes at world position + offset, size as is ----
        static void Triggers()
        {
            var boxes = LiveObjects(true).SelectMany(g => g.m_components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            var now = new Dictionary<(int, int), (BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i]; var b = boxes[j];
                    if (a.gameObject == b.gameObject) continue;
                    Vector2 pa = (Vector2)a.transform.position + a.offset, pb = (Vector2)b.transform.position + b.offset;
                    // The overlap test uses only world position plus offset and the unscaled size.
                    // It ignores rotation, scale, isTrigger and whether any Rigidbody2D is
                    // present. Unity scales and rotates the box with its transform, and it sends
                    // trigger messages only when one collider is a trigger and one of the objects
                    // has a Rigidbody2D.
                    if (Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2)
                        now[a.m_id < b.m_id ? (a.m_id, b.m_id) : (b.m_id, a.m_id)] = a.m_id < b.m_id ? (a, b) : (b, a);
                }
            foreach (var p in s_touching.Where(p => !now.ContainsKey(p.Key)).ToList())
            {
                s_touching.Remove(p.Key);
                TriggerMessage(p.Value.Item1, p.Value.Item2, "OnTriggerExit2D"); TriggerMessage(p.Value.Item2, p.Value.Item1, "OnTriggerExit2D");
            }
            foreach (var p in now.Where(p => !s_touching.ContainsKey(p.Key)).ToList())
            {
                s_touching[p.Key] = p.Value;
                TriggerMessage(p.Value.Item1, p.Value.Item2, "OnTriggerEnter2D"); TriggerMessage(p.Value.Item2, p.Value.Item1, "OnTriggerEnter2D");
            }
        }
        static void TriggerMessage(Collider2D self, Collider2D other, string message)
        {
            if (!self || !self.gameObject.activeInHierarchy) return;
            foreach (var b in self.gameObject.m_components.OfType<MonoBehaviour>().ToList())
                if (b.m_awoken && !b.m_destroyed) Send(b, message, other);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            if (e == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = owner };
            co.m_stack.Push(e);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in s_coroutines.Where(which).ToList()) { c.m_done = true; s_coroutines.Remove(c); }
        }
        static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                var top = co.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); moved = false; co.m_stack.Clear(); }
                if (co.m_done) return;
                if (!moved)
                {
                    if (co.m_stack.Count > 0) co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { co.m_done = true; s_coroutines.Remove(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator inner && !(y is CustomYieldInstruction)) { co.m_stack.Push(inner); continue; }
                co.m_wait = y; co.m_frame = Time.frameCount;
                if (y is WaitForSeconds w) co.m_until = Time.time + w.m_seconds;
                return;
            }
        }
        static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.m_frame) return false;
            switch (co.m_wait)
            {
                case WaitForSeconds _: return Time.time >= co.m_until;
                case Coroutine other: return other.m_done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return true;
            }
        }
        static void RunCoroutines()
        {
            foreach (var co in s_coroutines.ToList())
                if (!co.m_done && co.m_owner && co.m_owner.gameObject.activeInHierarchy && Ready(co)) Step(co);
        }
        internal static IEnumerator Later(MonoBehaviour b, string method, float time)
        {
            yield return new WaitForSeconds(time);
            Send(b, method);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? place)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), typeof(Object));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            Suspended++;
            GameObject root;
            try
            {
                root = CloneTree(srcGo, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map, StopType(sc));
                root.name = srcGo.name + "(Clone)";
                var rt = root.transform; var st = srcGo.transform;
                Vector3 pos = st.position; Quaternion rot = st.rotation;
                if (parent != null) Reparent(rt, parent);
                if (place != null) { rt.position = place.Value.pos; rt.rotation = place.Value.rot; }
                else if (parent == null || worldStays) { rt.position = pos; rt.rotation = rot; }
            }
            finally { Suspended--; }
            Activate(root);
            return original is GameObject ? root : (Object)map[original];
        }
        static Type StopType(Component c) => c is MonoBehaviour ? typeof(MonoBehaviour) : c is Behaviour ? typeof(Behaviour) : typeof(Component);
        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, m_activeSelf = src.m_activeSelf };
            g.m_sceneId = SceneManagement.SceneManager.CurrentId;   // the constructor registered it as a root
            map[src] = g;
            if (src.transform is RectTransform srt && srt.m_isRect)
            {
                var rt = g.EnsureRect();
                rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot; rt.sizeDelta = srt.sizeDelta;
                rt.anchoredPosition = srt.anchoredPosition; rt.m_z = srt.m_z;
            }
            var t = g.transform; var s = src.transform;
            t.m_localPosition = s.m_localPosition; t.m_localRotation = s.m_localRotation; t.m_localScale = s.m_localScale;
            map[s] = t;
            foreach (var c in src.m_components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_gameObject = g;
                if (c is Behaviour b) ((Behaviour)nc).m_enabled = b.m_enabled;
                g.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in s.m_children)
            {
                var cg = CloneTree(ch.gameObject, map);
                Reparent(cg.transform, t);
            }
            return g;
        }
        static bool Serialized(FieldInfo f, bool engineType) =>
            !f.IsStatic && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 &&
            (engineType || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null);
        static void CopyFields(object src, object dst, Dictionary<object, object> map, Type stop)
        {
            bool engine = src.GetType().Assembly == typeof(Object).Assembly;
            for (var t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, engine)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                // Delegate fields that pass the serialized-field check are copied here and
                // re-aimed at the clone. Unity does not serialize plain C# delegates, so a Unity
                // clone gets whatever its field initializer sets.
                case Delegate d: return Remap(d, map);
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || depth > 8) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            // Dictionaries are copied entry by entry. Unity's serializer skips Dictionary fields,
            // so a Unity clone keeps only what its field initializer creates.
            if (v is IDictionary dict)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) nd[CopyValue(e.Key, map, depth + 1)] = CopyValue(e.Value, map, depth + 1);
                return nd;
            }
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in list) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (t.IsValueType) return v;
            if ((t.Attributes & TypeAttributes.Serializable) != 0 || t.Assembly == typeof(Object).Assembly)
            {
                var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }
        // delegates aimed at the original hierarchy are re-aimed at the clone (like persistent listeners)
        static Delegate Remap(Delegate d, Dictionary<object, object> map)
        {
            var parts = d.GetInvocationList().Select(p =>
                p.Target != null && map.TryGetValue(p.Target, out var nt) ? Delegate.CreateDelegate(p.GetType(), nt, p.Method) : p).ToArray();
            return Delegate.Combine(parts);
        }
    }
}
