// Stand-in for the game engine: objects, components, behaviours and transforms. It keeps state and
// calls the scripts' methods as the engine does; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = string.Empty;
        internal bool destroyed;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once here, while Unity delays it to the end of the current
            // frame. A Transform passed here is removed like any other component, whereas Unity
            // refuses to destroy a Transform and logs an error.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && c) c.gameObject.RemoveComponent(c);
            else if (obj) obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.Root().gameObject.keptOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject is accepted here, and a Component argument throws
            // InvalidCastException. Unity clones the component's object and returns the matching
            // component.
            return ((GameObject)original).Clone(null);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        bool _active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Host.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only Awake runs, and only on first activation. This stub never calls OnEnable or
            // OnDisable, unlike Unity on SetActive.
            _active = value;
            if (activeInHierarchy) AwakeTree();
        }

        void AwakeTree()
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray()) mb.DoAwake();
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) child.gameObject.AwakeTree();
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                t.position = transform.position;
                t.rotation = transform.rotation;
                t.SetParent(transform.parent);
                foreach (var child in transform.children.ToArray()) child.SetParent(t);
                transform.SetParent(null);
                components.Remove(transform);
                transform = t;
            }
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.DoAwake();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            components.Remove(c);
            c.destroyed = true;
            Host.Call(c, "OnDestroy");
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(found);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy && !Receive(methodName, value))
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            if (activeInHierarchy && !Broadcast(methodName, value))
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool Receive(string methodName, object value)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                received |= Host.Call(c, methodName, value, true);
            return received;
        }

        bool Broadcast(string methodName, object value)
        {
            bool received = Receive(methodName, value);
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) received |= child.gameObject.Broadcast(methodName, value);
            return received;
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
            destroyed = true;
            Host.objects.Remove(this);
            foreach (var c in components.ToArray())
            {
                c.destroyed = true;
                Host.Call(c, "OnDestroy");
            }
            transform.SetParent(null);
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name + (parent == null ? "(Clone)" : "")) { tag = tag, layer = layer, _active = false };
            copy.transform.SetParent(parent);
            foreach (var c in components)
            {
                if (c is Transform t)
                {
                    if (t.GetType() != typeof(Transform)) copy.AddComponent(t.GetType());
                    copy.transform.position = t.position;
                    copy.transform.rotation = t.rotation;
                    continue;
                }
                var cc = c.CloneComponent();
                copy.Attach(cc);
            }
            foreach (var child in transform.children) child.gameObject.Clone(copy.transform);
            copy._active = _active;
            if (parent == null && copy.activeInHierarchy) copy.AwakeTree();
            return copy;
        }

        internal static GameObject[] AllActive() { return Host.objects.Where(o => o.activeInHierarchy).ToArray(); }

        public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        internal virtual Component CloneComponent()
        {
            // MemberwiseClone gives a shallow copy: reference fields such as lists are shared with
            // the original, and references to the original's own objects still point at them.
            // Unity copies serialized fields and remaps references within the cloned hierarchy.
            var copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }

        public Renderer renderer { get { return gameObject.renderer; } }
        public Light light { get { return gameObject.light; } }
        public Collider collider { get { return gameObject.collider; } }
        public Camera camera { get { return gameObject.camera; } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }
        public GUIText guiText { get { return gameObject.guiText; } }
        public AudioSource audio { get { return gameObject.audio; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled calls no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CloneComponent()
        {
            var copy = (MonoBehaviour)base.CloneComponent();
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Host.Call(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            var co = new Coroutine(this, routine);
            co.Step();
            if (!co.done) Host.coroutines.Add(co);
            return co;
        }

        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component
    {
        Quaternion _rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Position and rotation are stored per object, so moving or turning a parent does not move
        /// or turn its children. In Unity, children follow their parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation
        {
            get { return _rotation; }
            set { _rotation = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value; }
        }
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal Transform Root() { return parent == null ? this : parent.Root(); }

        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parent == null ? 0 : parent.children.IndexOf(this); }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 point)
        {
            if (point != position) rotation = Quaternion.LookRotation(point - position);
        }

        // The engine's older form: the angle is in radians, round the object's own position.
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
        }
    }

    public class RectTransform : Transform { }
}
