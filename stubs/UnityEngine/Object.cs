// Stand-in for the Unity object model: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        internal string m_Name = "";

        internal static int LastId => lastId;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public HideFlags hideFlags { get; set; }

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original, Transform parent) => Clones.Instantiate(original, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Clones.Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clones.Instantiate(original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clones.Instantiate(original, null, t => { t.position = position; t.rotation = rotation; });

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = Clones.GameObjectOf(target);
            // Any object is marked here, child or root, with no warning, and scene loads only look
            // at root objects, so marking a child keeps nothing. Unity warns in that case and
            // keeps only root objects.
            if (go != null) go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)Live(typeof(T)).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) => Live(type).ToArray();
        static IEnumerable<Object> Live(Type type) =>
            Engine.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.Where(c => !c.destroyed).Cast<Object>().Prepend(g))
                .Where(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true, lenient, asset, keep;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            m_Name = name;
            // Every GameObject here gets a RectTransform. In Unity a plain GameObject gets a
            // Transform, so a test such as transform is RectTransform is true here where Unity's
            // would be false.
            transform = new RectTransform { go = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; ; t = t.parentT)
                {
                    if (!t.go.m_Active || t.go.destroyed) return false;
                    if (t.parentT == null) return !t.go.asset;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            Engine.Moved(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (Get(r.m_Type, false) == null) AddComponent(r.m_Type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                Engine.behaviours.Add(b);
                if (activeInHierarchy) Engine.Wake(b);
            }
            return c;
        }

        internal Component Get(Type type, bool create)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            if (!create || !lenient || type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return null;
            // A placeholder stands for a prefab: it carries what prefabs carry, but not the components that scenes place.
            return Engine.sceneTypes.Contains(type) ? null : Engine.AddFilled(this, type, 1);
        }

        /// <summary>
        /// On a placeholder object this can add and fill the asked-for component when it is
        /// missing. Unity's GetComponent never adds a component and returns null when none is
        /// found.
        /// </summary>
        public T GetComponent<T>() => (T)(object)Get(typeof(T), true);

        public T GetComponentInChildren<T>()
        {
            var found = Tree(this, true).Select(g => g.Get(typeof(T), false)).FirstOrDefault(c => c != null);
            return (T)(object)(found ?? (lenient ? Get(typeof(T), true) : null));
        }

        internal static IEnumerable<GameObject> Tree(GameObject root, bool activeOnly)
        {
            if (activeOnly && !root.activeInHierarchy) yield break;
            yield return root;
            foreach (var t in root.transform.children.ToArray())
                foreach (var g in Tree(t.go, activeOnly)) yield return g;
        }

        /// <summary>
        /// Only exact name matches are found here. Unity's Find also takes a slash-separated path
        /// through parents and children, which never matches here.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.m_Name == name && g.activeInHierarchy);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
                found |= Engine.Call(c, methodName, value) || Engine.Call(c, methodName);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => destroyed ? throw new MissingReferenceException(GetType().Name + " has been destroyed") : go;
        public Transform transform => gameObject.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, onEnabled, started, startQueued;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!awoken || !go.activeInHierarchy) return;
                if (value) Engine.Wake(this);
                else if (onEnabled)
                {
                    onEnabled = false;
                    Engine.Call(this, "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (destroyed || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(c => c.owner == this && c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Coroutine.Stop(c => c.owner == this && c == routine);
        public void StopAllCoroutines() => Coroutine.Stop(c => c.owner == this);
    }

    public class ScriptableObject : Object { }

    static class Clones
    {
        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? (o as Component)?.go;

        internal static Object Instantiate(Object original, Transform parent, Action<Transform> place = null)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = GameObjectOf(original);
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Copy(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
                copy.m_Name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.building++;
            GameObject root;
            try
            {
                root = Shell(source, map);
                root.m_Name = source.m_Name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c) Copy(c, (Component)pair.Value, map, 0);
                if (source.lenient) Engine.FillPlaceholders(root);
                place?.Invoke(root.transform);
                if (parent != null) root.transform.SetParent(parent, false);
            }
            finally { Engine.building--; }
            Engine.Activate(root);
            return map[original];
        }

        static GameObject Shell(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.m_Name) { m_Active = source.m_Active, lenient = source.lenient };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.go = go;
                    go.components.Add(copy);
                    if (copy is Behaviour b) Engine.behaviours.Add(b);
                    map[c] = copy;
                }
            foreach (var t in source.transform.children)
                if (!t.go.destroyed) Shell(t.go, map).transform.SetParent(go.transform, false);
            return go;
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType);

        internal static bool Serializable(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            var ns = t.Namespace ?? "";
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || ns.StartsWith("UnityEngine")
                || t.IsSerializable && !ns.StartsWith("System");
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        static void Copy(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(from.GetType()))
                if (!typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                    f.SetValue(to, Value(f.GetValue(from), map, depth));
                else if (f.GetValue(from) is UnityEngine.Events.UnityEventBase e)
                {
                    var copy = (UnityEngine.Events.UnityEventBase)(f.GetValue(to) ?? Activator.CreateInstance(f.FieldType));
                    f.SetValue(to, copy);
                    foreach (var d in e.persistent)
                        copy.persistent.Add(d.Target is Object o && map.TryGetValue(o, out var m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
                }
        }

        static object Value(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Value(a.GetValue(i), map, depth), i);
                    return arr;
            }
            var type = v.GetType();
            if (type.IsValueType || depth > 7) return v;
            if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Value(item, map, depth));
                return copy;
            }
            if (!Serializable(type)) return v;
            var clone = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            Copy(v, clone, map, depth + 1);
            return clone;
        }
    }

    /// <summary>
    /// Only None and HideAndDontSave are defined. Unity's HideFlags has further members, such as
    /// HideInHierarchy and DontSave.
    /// </summary>
    public enum HideFlags { None = 0, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    /// <summary>
    /// Tooltip and AddComponentMenu drop their strings here. Unity keeps them readable on the
    /// attribute.
    /// </summary>
    public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type;
        /// <summary>
        /// Only a one-type constructor exists here. Unity's RequireComponent also takes two or
        /// three types in one attribute.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
    }
}
