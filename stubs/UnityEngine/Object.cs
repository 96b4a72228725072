// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// A destroyed object equals null; Instantiate copies a whole hierarchy as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value ?? ""; } }

        internal virtual Object CloneObject() { return (Object)MemberwiseClone(); }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Cloner.Clone(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : (copy is Component ? ((Component)copy).transform : null);
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
        // Acts at the end of the frame, as Unity's does.
        public static void Destroy(Object obj)
        {
            if (obj) Player.destroyQueue.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        string tagName = "Untagged";
        Transform t;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            t = new Transform();
            t.go = this;
            components.Add(t);
            Player.objects.Add(this);
        }
        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type type in types) AddComponent(type);
        }

        public Transform transform { get { return t; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which rejects a tag that is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        /// <summary>
        /// Any int is stored as the layer here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy { get { return activeSelfFlag && (t.parent == null || t.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            if (before != activeInHierarchy) Player.ActiveChanged(this, activeInHierarchy);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            Cloner.FillSerialized(c);
            components.Add(c);
            if (activeInHierarchy && !Player.loading) Player.Awaken(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type)
        {
            List<Component> r = new List<Component>();
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
            return r.ToArray();
        }
        public Component GetComponentInChildren(Type type)
        {
            Component[] all = GetComponentsInChildren(type);
            return all.Length > 0 ? all[0] : null;
        }
        // Active objects only, this one first, then its children depth first.
        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> r = new List<Component>();
            Collect(type, r);
            return r.ToArray();
        }
        // Every component of this object and its children, active or not.
        internal List<Component> GetComponentsInChildrenAll()
        {
            List<Component> r = new List<Component>(components);
            foreach (Transform child in t.children.ToArray()) r.AddRange(child.gameObject.GetComponentsInChildrenAll());
            return r;
        }
        void Collect(Type type, List<Component> r)
        {
            if (!activeInHierarchy) return;
            r.AddRange(GetComponents(type));
            foreach (Transform child in t.children.ToArray()) child.gameObject.Collect(type, r);
        }
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c);
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        /// <summary>
        /// The options argument is ignored, so a missing receiver is never reported; in Unity,
        /// RequireReceiver logs an error when no component has the method.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options) { Player.Send(this, methodName, null, false); }
        /// <summary>
        /// No receiver is required here, while Unity's SendMessage with a value defaults to
        /// RequireReceiver and logs an error when nothing handles the message.
        /// </summary>
        public void SendMessage(string methodName, object value) { Player.Send(this, methodName, new object[] { value }, false); }

        // By name, or by a path of names ("Frogo/Eat"; a leading "/" starts at a root); active
        // objects only.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in Player.objects.ToArray())
            {
                if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform cur = g.t;
                int i = parts.Length - 2;
                for (; i >= 0 && cur.parent != null && cur.parent.gameObject.name == parts[i]; i--) cur = cur.parent;
                if (i < 0 && (!name.StartsWith("/") || cur.parent == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// Gives null for a tag that is not defined, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        /// <summary>
        /// A tag that no object carries gives an empty array here, whether or not it is defined;
        /// Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject g in Player.objects.ToArray())
                if (!g.destroyed && g.tag == tag && g.activeInHierarchy) r.Add(g);
            return r.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        /// <summary>
        /// Defaults to DontRequireReceiver, whereas Unity's one-argument SendMessage defaults to
        /// RequireReceiver.
        /// </summary>
        public void SendMessage(string methodName) { go.SendMessage(methodName, SendMessageOptions.DontRequireReceiver); }

        public Animation animation { get { return go.animation; } }
        public AudioSource audio { get { return go.audio; } }
        public Collider collider { get { return go.collider; } }
        public Light light { get { return go.light; } }
        public Renderer renderer { get { return go.renderer; } }
        public Camera camera { get { return go.camera; } }
        public GUITexture guiTexture { get { return go.guiTexture; } }
        public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        internal void SetEnabledRaw(bool value) { enabledFlag = value; }
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                if (go != null && go.activeInHierarchy && this is MonoBehaviour && ((MonoBehaviour)this).awoken)
                    Player.Call((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentT;
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Transform parent
        {
            get { return parentT; }
            set
            {
                // Keeps the world position, rotation and scale, as Unity's parent setter does.
                Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
                bool before = go.activeInHierarchy;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                rotation = r;
                position = p;
                Vector3 ps = parentT != null ? parentT.lossyScale : Vector3.one;
                localScl = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
                if (before != go.activeInHierarchy) Player.ActiveChanged(go, go.activeInHierarchy);
            }
        }
        static float Div(float a, float b) { return Math.Abs(b) < 1e-9f ? a : a / b; }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
        }
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.localToWorldMatrix.MultiplyPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.worldToLocalMatrix.MultiplyPoint(value); }
        }
        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScl);
                return parentT == null ? local : parentT.localToWorldMatrix * local;
            }
        }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint(p); }
        public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint(p); }
        public void Rotate(Vector3 euler) { localRot = localRot * Quaternion.Euler(euler); }

        // A child by name, or a path of names ("a/b").
        public Transform Find(string path)
        {
            Transform cur = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in cur.children) if (!c.go.destroyed && c.go.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }
        public Transform FindChild(string path) { return Find(path); }
    }

    // Copies objects as Unity's serializer does, and starts a new component's serialized fields as
    // the serializer would: serializable classes, lists and arrays as empty instances, strings as "".
    internal static class Cloner
    {
        public static Object Clone(Object original)
        {
            if (original is GameObject) return CloneTree((GameObject)original);
            if (original is Component)
            {
                Component c = (Component)original;
                GameObject copy = CloneTree(c.gameObject);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            return original.CloneObject();
        }

        static GameObject CloneTree(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = Shell(original, null, map, pairs);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
                if (!(p.Key is Transform)) CopyFields(p.Key, p.Value, map, 0);
            foreach (KeyValuePair<Component, Component> p in pairs)
                if (p.Value is ICopied) ((ICopied)p.Value).Copied(p.Key, map);
            if (copy.activeInHierarchy) Player.AwakenTree(copy);
            return copy;
        }

        static GameObject Shell(GameObject original, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(original.name);
            g.activeSelfFlag = original.activeSelfFlag;
            g.tag = original.tag;
            g.layer = original.layer;
            map[original] = g;
            Transform t = g.transform;
            map[original.transform] = t;
            if (parent != null) { parent.children.Add(t); t.parentT = parent; }
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            if (parent == null) { t.localPosition = original.transform.position; t.localRotation = original.transform.rotation; t.localScale = original.transform.lossyScale; }
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = g;
                if (c is Behaviour) ((Behaviour)nc).SetEnabledRaw(((Behaviour)c).enabled);
                g.components.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in original.transform.children)
                if (!child.gameObject.destroyed) Shell(child.gameObject, t, map, pairs);
            return g;
        }

        // The fields that Unity's serializer keeps: public ones not marked NonSerialized, and those
        // marked SerializeField; not static, readonly or const.
        public static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (Serializable(f.FieldType)) yield return f;
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Element(t) != null && Serializable(Element(t));
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsSerializable && (t.IsValueType || t.IsClass);
        }
        static Type Element(Type t) { return t.IsArray ? t.GetElementType() : (t.IsGenericType ? t.GetGenericArguments()[0] : null); }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            Type stop = from is Object ? typeof(Object) : typeof(object);
            foreach (FieldInfo f in SerializedFields(from.GetType(), stop))
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object)
            {
                object mapped;
                return map.TryGetValue(v, out mapped) ? mapped : v;
            }
            if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Namespace == "UnityEngine")) return v;
            if (depth > 7) return null;
            object done;
            if (map.TryGetValue(v, out done)) return done;
            if (v is Array)
            {
                Array a = (Array)v;
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList && t.IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object item in (IList)v) nl.Add(CopyValue(item, map, depth + 1));
                return nl;
            }
            if (!Serializable(t)) return null;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            map[v] = copy;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(copy, f.IsPublic && !f.IsNotSerialized && Serializable(f.FieldType) || f.GetCustomAttribute<SerializeField>() != null
                    ? CopyValue(f.GetValue(v), map, depth + 1) : null);
            return copy;
        }

        public static void FillSerialized(object target) { Fill(target, 0, new HashSet<Type>()); }

        static void Fill(object target, int depth, HashSet<Type> path)
        {
            if (depth > 7) return;
            Type stop = target is Object ? typeof(Object) : typeof(object);
            foreach (FieldInfo f in SerializedFields(target.GetType(), stop))
            {
                Type t = f.FieldType;
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(t) || t.IsValueType) continue;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType) v = Activator.CreateInstance(t);
                else if (!path.Contains(t))
                {
                    // With no parameterless constructor, the object is made without one, as
                    // Unity's serializer does.
                    bool plain = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
                    try { v = plain ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); } catch (Exception) { v = null; }
                    if (v != null) { path.Add(t); Fill(v, depth + 1, path); path.Remove(t); }
                }
                if (v != null) f.SetValue(target, v);
            }
        }
    }

    // A component that copies more than its serialized fields when it is instantiated (clips, materials).
    internal interface ICopied { void Copied(Component original, Dictionary<object, object> map); }
}
