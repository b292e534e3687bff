// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Unity does not run here; these keep the object tree and call the scripts'
// messages from FrameLoop, and do nothing more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.Alive; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || !a.Alive, bNull = ReferenceEquals(b, null) || !b.Alive;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !Alive; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Destroys a GameObject with its children at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object o)
        {
            // The cast means a Component passed here throws InvalidCastException, whereas Unity's
            // Destroy removes just that component from its object.
            if (o) FrameLoop.pendingDestroys.Add((GameObject)o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>Copies a GameObject with its children and components; the copy is named "name(Clone)" and is active.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.CopyTree(null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Unity gives the clone the same active state as the original; this stub always
            // activates the copied root, so an inactive template comes out active.
            copy.activeSelf = true;
            FrameLoop.WakeIfRunning();
            return original is Component c ? copy.GetComponent(c.GetType()) : copy;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;

        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return Alive && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            FrameLoop.WakeIfRunning();
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.Alive); }

        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && c.Alive); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) FrameLoop.behaviours.Add(b);
            FrameLoop.WakeIfRunning();
            return c;
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        /// <summary>Calls the named method, public or private, on each behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
            {
                // A method missing on every behaviour is skipped silently here, while Unity's
                // SendMessage, with its default option requiring a receiver, logs an error.
                MethodInfo m = FrameLoop.Method(b.GetType(), methodName);
                if (m != null) FrameLoop.Invoke(m, b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        public static GameObject FindGameObjectWithTag(string tag) { return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

        internal GameObject CopyTree(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component clone = c.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is Behaviour b) FrameLoop.behaviours.Add(b);
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.CopyTree(copy.transform);
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        internal override bool Alive { get { return gameObject != null && !gameObject.destroyed; } }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so a field pointing at an object inside the
        /// copied tree still points at the original. Unity's Instantiate points such references at
        /// the matching copies.
        /// </summary>
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }

        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Light light { get { return gameObject.light; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Camera camera { get { return gameObject.camera; } }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, live, started;
        internal List<FrameLoop.Routine> routines = new List<FrameLoop.Routine>();

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; FrameLoop.WakeIfRunning(); }
        }

        internal override Component Copy()
        {
            Behaviour b = (Behaviour)base.Copy();
            b.awoken = b.live = b.started = false;
            b.routines = new List<FrameLoop.Routine>();
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now, then on from the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            FrameLoop.Routine r = new FrameLoop.Routine { body = routine };
            routines.Add(r);
            FrameLoop.Step(this, r);
            return new Coroutine();
        }

        /// <summary>
        /// Goes through System.Diagnostics.Debug, whose calls are dropped in builds without DEBUG,
        /// whereas Unity's print writes to the Unity console.
        /// </summary>
        public static void print(object message) { System.Diagnostics.Debug.WriteLine(message); }
    }

    public class Coroutine { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // Parent scale is left out here, unlike Unity, where a parent scaled by 2 doubles its
            // child's local offset in world space.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Finds a descendant by a '/' separated path of names.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }

        /// <summary>This transform and its descendants whose objects are active.</summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found) where T : class
        {
            if (!gameObject.activeInHierarchy) return;
            found.AddRange(gameObject.components.OfType<T>());
            foreach (Transform child in children) child.Collect(found);
        }
    }
}
