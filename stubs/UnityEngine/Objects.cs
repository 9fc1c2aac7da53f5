// Plain stand-in for Unity: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        // Unity's rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object o) { if (!(o is null)) Engine.destroyQueue.Add(o); }
        public static void DestroyObject(Object o) => Destroy(o);
        /// <summary>
        /// Unity applies this only to a root object or a component on one. Here the root above a
        /// child is found and kept, together with all of its children.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            g.keep = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            // All instance fields are copied, private and non-serialized ones too, whereas Unity
            // copies only serialized fields.
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!Engine.building) Engine.AwakeTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, layer = g.layer };
            c.active = g.active;
            c.transform.parent = parent;
            c.transform.localPosition = g.transform.localPosition;
            c.transform.rotation = g.transform.rotation;
            c.transform.localScale = g.transform.localScale;
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (Component comp in g.components)
                if (!(comp is Transform)) map[comp] = c.AddComponentRaw(comp.GetType());
            foreach (Transform child in g.transform.children) Clone(child.gameObject, c.transform, map);
            return c;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(MonoBehaviour)) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                    {
                        var copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        v = copy;
                    }
                    f.SetValue(to, v);
                }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to
            // objects outside UI.
            transform = new RectTransform { go = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            // Neither OnEnable nor OnDisable is sent, unlike Unity. Activation only awakes
            // behaviours that were not yet awoken.
            active = value;
            Engine.Shown(this, value);
            if (value && !Engine.building) Engine.AwakeTree(this);
        }

        internal Component AddComponentRaw(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component
        {
            var c = (T)AddComponentRaw(typeof(T));
            if (!Engine.building && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T);
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy) Collect(this, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> found)
        {
            found.AddRange(g.components.OfType<T>());
            foreach (Transform child in g.transform.children)
                if (child.gameObject.active) Collect(child.gameObject, found);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// A tag that is not defined gives an empty result in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled sends no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string method, float delay) => Engine.invokes.Add(new Engine.Invocation(this, method, Time.time + delay, -1));
        public void InvokeRepeating(string method, float delay, float rate) => Engine.invokes.Add(new Engine.Invocation(this, method, Time.time + delay, rate));
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.target == this && i.method == method);
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (routine.MoveNext()) Engine.coroutines.Add(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public Vector3 position
        {
            // Only the parent's position is added. The parent's rotation and scale are ignored,
            // unlike Unity, and rotation stays the object's own, with nothing taken from its
            // parent.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(float x, float y, float z, Space space)
        {
            if (space == Space.World) rotation = Quaternion.Euler(x, y, z) * rotation;
            else Rotate(x, y, z);
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
