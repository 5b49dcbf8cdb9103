// Stand-in for the Unity engine (assembly UnityEngine), not Unity's code: objects, components and
// transforms, written from the calls that src/, the example and the tests make. No renderer, no editor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        // Copies the object, its children and its components' fields; fields of the copied scripts
        // that point into the original point into the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Unlike Unity, which also accepts a component and copies that component's whole
            // GameObject, this stub handles only a GameObject as the original: for any other
            // Object the cast gives null and the call throws a NullReferenceException.
            GameObject copy = (original as GameObject).Clone(null, map);
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
                for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(b) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(b, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary>
        /// Unlike Unity, where DestroyImmediate on a component removes just that component, this
        /// stub acts only on a GameObject, so a component passed here is left in place.
        /// </summary>
        public static void DestroyImmediate(Object obj) => (obj as GameObject)?.Destroy();

        /// <summary>
        /// Unlike Unity, which accepts a component and keeps its GameObject across loads, this stub
        /// casts straight to GameObject, so passing a component throws an InvalidCastException.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Add(new Transform());
            all.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => Add(new T());

        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            c.destroyed = false;
            components.Add(c);
            if (c is MonoBehaviour b) { b.awoken = b.started = false; FrameLoop.starting.Add(b); }
            if ((c is UI.Graphic || c is UI.Slider) && !(transform is RectTransform))
            {
                Transform old = transform, parent = old.parent;
                var rect = new RectTransform { gameObject = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
                components[0] = rect;
                foreach (Transform child in old.children.ToList()) child.SetParentKeepLocal(rect);
                old.SetParentKeepLocal(null);
                rect.SetParentKeepLocal(parent);
            }
            return c;
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            map[this] = copy;
            foreach (Component c in components.Skip(1)) map[c] = copy.Add(c.Copy());
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.SetParentKeepLocal(parent);
            foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform, map);
            return copy;
        }

        internal void Destroy()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.Destroy();
            transform.SetParentKeepLocal(null);
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        GameObject owner;
        // Like the engine, a destroyed component refuses to be used.
        public GameObject gameObject { get => destroyed ? throw new MissingReferenceException(GetType().Name + " has been destroyed") : owner; internal set => owner = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => FrameLoop.invokes.Add((this, methodName, Time.time + time));
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.localToWorldMatrix.MultiplyPoint3x4(localPosition);
            set => localPosition = parent == null ? value : Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Multiply(parent.lossyScale, localScale);

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
                return parent == null ? local : parent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Divide(Vector3.one, localScale)) *
                    Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(localRotation), Vector3.one) * Matrix4x4.TRS(Vector3.zero - localPosition, Quaternion.identity, Vector3.one);
                return parent == null ? local : local * parent.worldToLocalMatrix;
            }
        }

        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            SetParentKeepLocal(parent);
            position = worldPosition;
            rotation = worldRotation;
            localScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = (worldPosition - position).normalized;
            if (f.magnitude > 0)
                rotation = Quaternion.Euler(MathF.Asin(-f.y) * 180 / MathF.PI, MathF.Atan2(f.x, f.z) * 180 / MathF.PI, 0);
        }

        internal void SetParentKeepLocal(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));

        internal float MaxScale => Math.Max(Math.Abs(lossyScale.x), Math.Max(Math.Abs(lossyScale.y), Math.Abs(lossyScale.z)));
        internal Vector2 Scale2D => new Vector2(Math.Abs(lossyScale.x), Math.Abs(lossyScale.y));

        static Vector3 Multiply(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public class RectTransform : Transform { }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
