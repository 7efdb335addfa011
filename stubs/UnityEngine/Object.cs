// Stand-in for Unity's object and component model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): no rendering; only the behaviour the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<Component[]>();
            GameObject copy = CloneTree(source, null, map, pairs);
            foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], map);
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
        {
            // The copy keeps the source's exact name, while Unity's Instantiate appends "(Clone)"
            // to the name of the root copy.
            var copy = new GameObject(source.name) { tag = source.tag, blank = source.blank };
            // The copy's root stays inactive until the whole tree is made.
            copy.activeSelf = parent != null && source.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone, false);
                if (c is Behaviour) ((Behaviour)clone).enabledField = ((Behaviour)c).enabledField;
                map[c] = clone;
                pairs.Add(new[] { c, clone });
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        // Copies the serialized fields (public or [SerializeField]), pointing references inside the copy at the copy.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every public field is copied, [NonSerialized] ones too, and only arrays and
                    // events get fresh copies. Unity skips [NonSerialized] fields and also clones
                    // lists and serializable class instances; here those are shared between the
                    // original and the copy.
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        internal static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                var array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(array.GetValue(i), map), i);
                return array;
            }
            if (value is UnityEventBase) return ((UnityEventBase)value).Copy(map);
            return value;
        }

        /// <summary>
        /// Destruction happens at once, so the object compares equal to null straight after this
        /// call. Unity defers the actual destruction until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject) ((GameObject)obj).DestroyTree(true);
            else if (obj is Component) ((Component)obj).gameObject.RemoveComponent((Component)obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                // Only components are matched, so asking for GameObject finds nothing here, while
                // Unity returns every active GameObject.
                foreach (Component c in go.components)
                    if (c is T) found.Add((T)(Object)c);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        /// <summary>A blank placeholder for missing art: Find and GetComponent give it what is asked of it.</summary>
        public bool blank;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform, false);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        internal void Attach(Component c, bool lifecycle)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
            if (lifecycle && activeInHierarchy && c is MonoBehaviour) Engine.Activate((MonoBehaviour)c);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour && activeInHierarchy) ((Behaviour)c).enabled = false;
            c.destroyed = true;
            components.Remove(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (Existing(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c, true);
            return c;
        }

        internal Component Existing(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            Component c = Existing(type);
            // Unity returns null for a missing component; a blank object here gets a new one added
            // and returned instead.
            if (c == null && blank) c = AddComponent(type);
            return c;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components) if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }

        internal void DestroyTree(bool detach)
        {
            if (destroyed) return;
            if (activeInHierarchy) Engine.ActivationChanged(this, false);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree(false);
            if (detach && transform.parent != null) transform.parent.children.Remove(transform);
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            Engine.Forget(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                var mb = this as MonoBehaviour;
                if (mb != null && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Activate(mb);
                    else Engine.Send(mb, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentField;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentField; }
            // Only the child lists change, and the local position, angles and scale stay as they
            // were, so the world placement moves. Unity's parent setter keeps the world placement
            // and adjusts the local values instead.
            set
            {
                if (parentField != null) parentField.children.Remove(this);
                parentField = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.children.Find(c => c.name == part);
                if (next == null && t.gameObject.blank)
                {
                    next = new GameObject(part) { blank = true }.transform;
                    next.parent = t;
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>
        /// Angles are summed without wrapping, so they can go below 0 or past 360. Unity applies
        /// the turn as a quaternion and reports localEulerAngles within 0 to 360.
        /// </summary>
        public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }
        public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }
    }
}
