// Stand-in for the game engine's API (not the engine): Object, GameObject, Component, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        // Takes effect at the end of the current frame; at once outside the frame loop.
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (EngineHost.inFrame) EngineHost.pendingDestroy.Add(obj);
            else DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            // Destroying a Transform silently does nothing here. The engine also keeps the
            // Transform, but logs an error.
            if (obj is GameObject g) g.DestroyTree();
            else if (obj is Component c) { if (!(c is Transform)) c.gameObject.RemoveComponent(c); }
            else obj.destroyed = true;
        }

        // There is only one scene, so nothing is ever unloaded.
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var g in EngineHost.objects)
                if (g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object Instantiate(Object original)
        {
            if (original is Component comp)
            {
                var copy = (GameObject)Instantiate(comp.gameObject);
                return copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            // An Object that is neither a GameObject nor a Component fails this cast with
            // InvalidCastException. The engine can also copy other objects, such as
            // ScriptableObjects.
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = source.transform.position;
            clone.transform.localRotation = source.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            clone.SetActive(source.activeSelf);
            return clone;
        }

        // The root copy stays inactive until every field is in place, so Awake sees them.
        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { layer = source.layer, self = parent != null && source.activeSelf };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            if (parent != null) { g.transform.parentTransform = parent; parent.children.Add(g.transform); }
            foreach (var c in source.components)
                if (!(c is Transform)) map[c] = g.AddComponent(c.GetType(), false);
            foreach (Transform child in source.transform) CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        // Shallow copy of the fields of the component's own classes; references into the copied
        // hierarchy (direct or in arrays) are pointed at the copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every field is copied here, private and unserialized ones included, and lists and
            // plain class instances end up shared by the original and the copy. The engine's
            // Instantiate copies only serialized fields and gives the clone its own copies of
            // lists and serializable classes.
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    else if (v is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out var m)) copy[i] = m;
                        v = copy;
                    }
                    f.SetValue(to, v);
                }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; }
        public int layer { get; set; }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Renderer renderer => GetComponent<Renderer>();

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            EngineHost.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        internal Component AddComponent(Type type, bool addRequired)
        {
            if (addRequired)
                foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (GetComponent(r.type) == null) AddComponent(r.type, true);
            var c = (Component)Activator.CreateInstance(type, nonPublic: true);
            if (c is MonoBehaviour) Serialized(c);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                EngineHost.behaviours.Add(b);
                EngineHost.Sync(b, false);
            }
            return c;
        }

        // As the engine's serializer: a script's public strings, arrays and lists are never null.
        static void Serialized(Component c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.components)
                if (c is T t) found.Add(t);
            foreach (Transform child in g.transform) Collect(child.gameObject, includeInactive, found);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour b) EngineHost.Sync(b, true);
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour m) EngineHost.behaviours.Remove(m);
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in transform) child.gameObject.DestroyTree();
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b) EngineHost.Sync(b, true);
            foreach (var c in components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) EngineHost.behaviours.Remove(b);
            }
            destroyed = true;
            transform.parent?.children.Remove(transform);
            EngineHost.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        // Engine bookkeeping for MonoBehaviour messages; kept here so Instantiate does not copy it.
        internal bool awoken, enableSent, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        internal Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? q : parent.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
            EngineHost.SyncTree(gameObject);
        }
    }
}
