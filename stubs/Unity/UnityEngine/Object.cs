// Stand-in for UnityEngine's object model (Object, Component, Behaviour, GameObject, Transform):
// plain objects in a tree, components found by type, Instantiate/Destroy as Unity does them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string mName = "";
        public virtual string name { get { return mName; } set { mName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && !this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = go.CloneTree(null, map);
            clone.name = go.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component) Component.CopyFields((Component)pair.Key, (Component)pair.Value, map);
            clone.AwakeTree();
            return original is GameObject ? clone : map[original];
        }

        public static void Destroy(Object o) { if (o) Engine.destroyQueue.Add(o); }
        public static void DestroyImmediate(Object o)
        {
            if (!o) return;
            if (o is GameObject) ((GameObject)o).DestroyNow();
            else ((Component)o).DestroyNow();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        internal virtual bool isEnabled { get { return true; } }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (awoken) Engine.Send(this, "OnDestroy");
            destroyed = true;
            go.components.Remove(this);
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return SerializedType(f.FieldType);
        }
        static bool SerializedType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            if (t.IsArray) return SerializedType(t.GetElementType());
            // Fields of custom [Serializable] classes or structs are not copied by Instantiate
            // here, so the clone keeps its field initializers' values, while Unity serializes
            // them.
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && SerializedType(t.GetGenericArguments()[0]);
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object c; return map.TryGetValue(o, out c) ? c : o; }
            if (v is IList && !(v is string))
            {
                IList src = (IList)v;
                IList dst = v is Array ? (IList)Array.CreateInstance(v.GetType().GetElementType(), src.Count) : (IList)Activator.CreateInstance(v.GetType());
                for (int i = 0; i < src.Count; i++)
                    if (v is Array) dst[i] = Remap(src[i], map); else dst.Add(Remap(src[i], map));
                return dst;
            }
            return v;
        }
        // Copies the fields Unity would serialize, pointing references inside the cloned tree at the copies.
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, Remap(f.GetValue(from), map));
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool mEnabled = true;
        /// <summary>
        /// Setting enabled sends no OnEnable or OnDisable message here, while Unity sends one on
        /// each change.
        /// </summary>
        public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
        internal override bool isEnabled { get { return mEnabled; } }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool mActive = true;
        /// <summary>
        /// Any string is accepted as a tag, and FindGameObjectsWithTag gives an empty array for an
        /// unknown one, while Unity throws for a tag that isn't defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            transform.awoken = transform.started = true;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!mActive || destroyed) return false;
                Transform p = transform.parent;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }
        /// <summary>
        /// SetActive sends no OnEnable or OnDisable either, unlike Unity; activating only wakes
        /// components that never had Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            mActive = value;
            if (value) AwakeTree();
        }

        internal void AwakeTree()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (!c.awoken) { c.awoken = true; Engine.Send(c, "Awake"); }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.AwakeTree();
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type t)
        {
            foreach (Component c in components) if (t.IsInstanceOfType(c)) return c;
            return null;
        }
        /// <summary>
        /// The object's own component is returned even when the object is inactive, while Unity's
        /// GetComponentInChildren returns only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform child in transform.children)
                if (child.gameObject.activeSelf && (t = child.gameObject.GetComponentInChildren<T>()) != null) return t;
            return null;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) { c.awoken = true; Engine.Send(c, "Awake"); }
            return c;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>
        /// A message that no component handles is ignored here, while Unity's default SendMessage
        /// logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) { if (value == null) Engine.Send(c, methodName); else Engine.Send(c, methodName, value); }
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(name);
            g.tag = tag;
            g.mActive = mActive;
            map[this] = g;
            map[transform] = g.transform;
            g.transform.CopyFrom(transform);
            if (parent != null) g.transform.SetParentRaw(parent);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = g;
                g.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(g.transform, map);
            return g;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            destroyed = true;
            foreach (Component c in components) { if (c.awoken) Engine.Send(c, "OnDestroy"); c.destroyed = true; }
            transform.SetParentRaw(null);
            Engine.objects.Remove(this);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        /// <summary>
        /// The local position is kept when the parent changes, so the world position moves; Unity's
        /// parent setter keeps the world position instead.
        /// </summary>
        public Transform parent { get { return mParent; } set { SetParentRaw(value); if (value != null) gameObject.AwakeTree(); } }
        internal void SetParentRaw(Transform value)
        {
            if (mParent != null) mParent.children.Remove(this);
            mParent = value;
            if (value != null) value.children.Add(this);
        }
        internal void CopyFrom(Transform t) { localPosition = t.localPosition; localScale = t.localScale; localEulerAngles = t.localEulerAngles; }

        /// <summary>
        /// Rotation is ignored: a parent at (1,0,0) with scale 2 and a local (1,1,0) gives (3,2,0)
        /// whatever either is turned by, while Unity also applies each parent's rotation.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (mParent == null) return localPosition;
                Vector3 p = mParent.position, s = mParent.lossyScale;
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
            }
            set
            {
                if (mParent == null) { localPosition = value; return; }
                Vector3 p = mParent.position, s = mParent.lossyScale;
                localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        Vector3 lossyScale
        {
            get
            {
                if (mParent == null) return localScale;
                Vector3 s = mParent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        /// <summary>
        /// The move is along world axes, while Unity's Translate by default moves along the
        /// object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 v) { position += v; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
