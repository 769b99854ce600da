// Stand-in for the Unity engine (UnityEngine): a plain replacement with only the members the
// project's scripts call. Objects, components, the transform tree, lifecycle messages called by
// reflection as Unity calls them, coroutines, Invoke and one frame loop (Loop) that the example
// and the tests step. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// This stub returns only the name, where Unity adds the type in parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Loop.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Loop.Clone(original, parent); }
        public static Object Instantiate(Object original) { return Loop.Clone(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return Loop.Clone(original, parent); }
        public static void Destroy(Object o) { if (o != null) Loop.toDestroy.Add(o); }
        /// <summary>
        /// Nothing is kept or dropped here, because this stub never loads a scene; Unity marks the
        /// object so that it survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Loop.objects.ToArray())
                if (go != null && go.activeInHierarchy && go.GetComponent<T>() is T t) return t;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isAsset;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Loop.buildingAsset) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object gets a RectTransform in this stub, while Unity gives a plain Transform
            // unless a RectTransform is asked for.
            transform = new RectTransform();
            Attach(transform);
            if (!asset) Loop.objects.Add(this);
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && !isAsset) Loop.Activated(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!isAsset) Loop.Wake(c);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform) Collect(child.gameObject, found, includeInactive);
        }
        /// <summary>
        /// A name containing '/' is compared whole here, while Unity treats it as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Loop.objects.FirstOrDefault(g => g != null && g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && gameObject.activeInHierarchy) Loop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// On an inactive object Unity logs an error and starts nothing; here the routine is never
        /// stepped, because Advance ends it at once and gives no message.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Loop.Advance(c);
            if (!c.done) Loop.coroutines.Add(c);
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        // Unity stops by name only the coroutines that were started by name; none is.
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() { foreach (var c in Loop.coroutines) if (c.owner == (object)this) c.done = true; }
        public void Invoke(string methodName, float time) { Loop.invokes.Add(new Loop.Pending { owner = this, method = methodName, at = Time.time + time }); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal float waitUntil;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
                localScale = p == null ? worldScale : Vector3.Scale(Inverse(p.lossyScale), worldScale);
            }
            if (was != gameObject.activeInHierarchy && !gameObject.isAsset) Loop.Activated(gameObject, !was);
        }
        /// <summary>
        /// A root object keeps its place in this stub, while Unity reorders root objects within the
        /// scene as well.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform == null ? value : Vector3.Scale(Inverse(parentTransform.lossyScale), Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position)); }
        }
        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
        static Vector3 Inverse(Vector3 v) { return new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z); }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100), anchoredPosition;
        /// <summary>
        /// The rect here is sizeDelta centred on the origin, as if the pivot were (0.5, 0.5) and
        /// the anchors met at one point. Unity works the rect out from the anchors, the parent's
        /// size and the pivot, so the two differ once either is changed.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>The frame loop of the stand-in: what Unity's player loop does each frame.</summary>
    public static class Loop
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float at; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> toStart = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        internal static bool buildingAsset;
        /// <summary>HTTP requests on their way: RunUntil holds game time until their replies are posted.</summary>
        internal static int downloads;

        /// <summary>Runs an action on the frame loop, from any thread.</summary>
        public static void Post(Action action) { posted.Enqueue(action); }

        /// <summary>One frame: pending Start, FixedUpdate, Update, coroutines, Invoke, tweens, then end-of-frame Destroy.</summary>
        public static void Step(float dt = 0.02f)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            while (posted.TryDequeue(out var action)) Run(action);
            foreach (var b in toStart.ToArray())
            {
                if (b == null) { toStart.Remove(b); continue; }
                if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                toStart.Remove(b);
                b.started = true;
                var r = Send(b, "Start");
                if (r is IEnumerator e && b is MonoBehaviour m) m.StartCoroutine(e);
            }
            // LateUpdate is never sent here, though Unity calls it after every Update. FixedUpdate
            // runs exactly once per Step whatever dt is, while Unity runs it on its own fixed
            // timestep, zero or more times in a frame.
            foreach (var name in new[] { "FixedUpdate", "Update" })
                foreach (var b in Live()) if (b.started) Send(b, name);
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.waitUntil <= Time.time) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var p in invokes.Where(p => p.at <= Time.time).ToArray())
            {
                invokes.Remove(p);
                if (p.owner != null) Send(p.owner, p.method);
            }
            DG.Tweening.DOTween.Step(dt);
            foreach (var o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
        }

        /// <summary>
        /// Steps frames (sleeping a millisecond between them, for replies from other threads) until the condition
        /// holds or the time is up; while an HTTP request is on its way the frames take no game time, so a timer
        /// cannot run out before its reply however slow the machine is.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Step(System.Threading.Volatile.Read(ref downloads) > 0 ? 0 : 0.02f);
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Steps the frames of the given game time.</summary>
        public static void Run(float seconds, float dt = 0.02f) { for (float t = 0; t < seconds; t += dt) Step(dt); }

        /// <summary>Destroys every object at once and drops all pending work: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); toStart.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            while (posted.TryDequeue(out _)) { }
            DG.Tweening.DOTween.Clear();
            EventSystems.EventSystem.current.currentSelectedGameObject = null;
        }

        static IEnumerable<Behaviour> Live()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>().ToArray())
                .Where(b => b.enabled && !b.destroyed);
        }

        static void Run(Action action)
        {
            try { action(); } catch (Exception e) { Debug.LogException(e); }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (name == "OnApplicationPause" ? 1 : 0));
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message such as Start or Update by name on the most-derived class, as Unity does; an exception is logged.</summary>
        public static object Send(Component target, string name, params object[] args)
        {
            var m = Find(target.GetType(), name);
            if (m == null || target.destroyed) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        /// <summary>Sends OnApplicationPause to every live script, as the host does when the app is paused or resumed.</summary>
        public static void Pause(bool paused) { foreach (var b in Live()) Send(b, "OnApplicationPause", paused); }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || !c.gameObject.activeInHierarchy || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && !b.destroyed) { Send(b, "OnEnable"); toStart.Add(b); }
        }

        internal static void Activated(GameObject go, bool active)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is Behaviour b)) continue;
                if (!b.awoken) Wake(b);
                else if (b.enabled) Send(b, active ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Activated(child.gameObject, active);
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    case WaitForSeconds w: c.waitUntil = Time.time + w.seconds; return;
                    case Coroutine other: c.stack.Push(WaitFor(other)); continue;
                    default: c.waitUntil = 0; return;
                }
            }
        }
        static IEnumerator WaitFor(Coroutine other) { while (!other.done) yield return null; }

        static void DestroyNow(Object o)
        {
            if (o == null) return;
            // Destroying a Transform falls through to the last branch, which only flags it as
            // destroyed; Unity refuses that with an error.
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                bool wasActive = go.activeInHierarchy;
                foreach (var c in go.components.ToArray()) DestroyComponent(c, wasActive);
                go.transform.SetParent(null, false);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c && !(c is Transform)) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }
        static void DestroyComponent(Component c, bool active)
        {
            if (c is Behaviour b && b.awoken)
            {
                if (active && b.enabled) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        // Instantiate: copies the tree with its components' serialized fields, remapping references
        // that point inside the copied tree, as Unity does.
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject || original is Component)
            {
                var go = original as GameObject ?? ((Component)original).gameObject;
                var map = new Dictionary<Object, Object>();
                var copy = CopyTree(go, map);
                copy.name = go.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
                foreach (var o in map.Values) if (o is GameObject g) { objects.Add(g); }
                if (copy.activeInHierarchy) WakeTree(copy);
                return map[original];
            }
            // Any other object comes back as a new default instance that carries only the
            // original's name. Unity copies the object's data and adds (Clone) to the name.
            var asset = (Object)Activator.CreateInstance(original.GetType(), true);
            asset.name = original.name;
            return asset;
        }
        static void WakeTree(GameObject go)
        {
            if (!go.activeSelf) return;
            foreach (var c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform) WakeTree(child.gameObject);
        }
        static GameObject CopyTree(GameObject go, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(go.name, true) { active = go.active };
            map[go] = copy;
            map[go.transform] = copy.transform;
            var t = go.transform;
            copy.transform.localPosition = t.localPosition; copy.transform.localScale = t.localScale; copy.transform.localRotation = t.localRotation;
            if (t is RectTransform r && copy.transform is RectTransform cr) { cr.sizeDelta = r.sizeDelta; cr.anchoredPosition = r.anchoredPosition; }
            foreach (var c in go.components.Where(c => !(c is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in t)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            copy.isAsset = false;
            return copy;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                var v = f.GetValue(from);
                var type = f.FieldType;
                if (v is Object o) v = map.TryGetValue(o, out var m) ? m : o;
                else if (v is Array a)
                {
                    var na = Array.CreateInstance(type.GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    v = na;
                }
                else if (v is IList list && type.IsGenericType)
                {
                    var nl = (IList)Activator.CreateInstance(type);
                    foreach (var e in list) nl.Add(Remap(e, map));
                    v = nl;
                }
                else if (v != null && !type.IsValueType && type != typeof(string) && !type.IsDefined(typeof(SerializableAttribute), false)) continue;
                // A value of a [Serializable] class is handed over as the same instance, so the
                // original and the clone share it and a change through one shows in both. Unity
                // serializes such values by copy, so each clone gets its own.
                f.SetValue(to, v);
            }
        }
        static object Remap(object v, Dictionary<Object, Object> map) { return v is Object o && map.TryGetValue(o, out var m) ? m : v; }
    }
}
