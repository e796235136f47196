// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// No == operator is overloaded, so comparisons are by reference; in Unity a destroyed Object
    /// compares equal to null.
    /// </summary>
    public class Object
    {
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        // Copies the whole hierarchy of the original (a GameObject or a Component) with its components;
        // references inside the copy that pointed into the original point to their counterparts.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new ArgumentException("Instantiate needs a GameObject or a Component");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(GameObject from, GameObject to)>();
            GameObject root = CopyTree(source, map, pairs);
            root.name += "(Clone)";
            if (parent == null) root.transform.localPosition = source.transform.position;
            root.transform.Attach(parent);

            var clones = new List<Component>();
            foreach (var (from, to) in pairs)
                foreach (Component c in from.components)
                {
                    if (c is Transform) continue;
                    // Every field is copied as it stands, private and non-serialized ones
                    // included, whereas Unity's Instantiate copies only serialized fields.
                    var clone = (Component)c.MemberwiseClone();
                    clone.gameObject = to;
                    clone.Cloned();
                    to.components.Add(clone);
                    map[c] = clone;
                    clones.Add(clone);
                }
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Component clone in clones)
                for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(all))
                        if (!f.FieldType.IsValueType) f.SetValue(clone, Remap(f.GetValue(clone), map));

            EngineHost.Wake(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject from, Dictionary<Object, Object> map, List<(GameObject, GameObject)> pairs)
        {
            var to = new GameObject(from.name) { tag = from.tag };
            to.active = from.activeSelf;
            RectTransform a = (RectTransform)from.transform, b = (RectTransform)to.transform;
            b.localPosition = a.localPosition;
            b.rotation = a.rotation;
            b.localScale = a.localScale;
            b.anchoredPosition = a.anchoredPosition;
            b.sizeDelta = a.sizeDelta;
            b.offsetMax = a.offsetMax;
            map[from] = to;
            map[a] = b;
            pairs.Add((from, to));
            foreach (Transform child in a) CopyTree(child.gameObject, map, pairs).transform.Attach(b);
            return to;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < newArray.Length; i++) newArray.SetValue(Remap(newArray.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
                default:
                    return value;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, unlike Unity, where only UI objects have one and
            // the rest get a plain Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            EngineHost.Register(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineHost.ActiveChanged(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        public Component AddComponent(Type type) => Add((Component)Activator.CreateInstance(type, true));

        Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) EngineHost.WakeOne(b);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Clears the stand-in's own state in a copy made by Instantiate.
        internal virtual void Cloned() { }
    }

    // Positions are plain offsets: the world position is the parent's plus the local one (no scale or rotation).
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (value == parentTransform) return;
                Vector3 world = position;
                Attach(value);
                position = world;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => Siblings.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings;
            siblings.Remove(this);
            siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
        }

        // Reads the live child count at every step, so children added or moved during a foreach are seen.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < childCount; i++) yield return GetChild(i);
        }

        List<Transform> Siblings => parentTransform?.children ?? EngineHost.Roots;

        // Moves this transform to the end of the new parent's children (or of the roots), keeping its local values.
        internal void Attach(Transform newParent)
        {
            Siblings.Remove(this);
            parentTransform = newParent;
            Siblings.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
