// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Clones the original's game object with its children; given a component, returns the clone's matching one.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.CloneTree(source, null, map);
            foreach (var pair in map) GameObject.CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            // The clone is always made active in this stub; Unity keeps the original's active
            // state, so an inactive original gives an inactive clone.
            copy.activeSelf = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return map[original];
        }

        /// <summary>Marks the object to go at the end of the frame; Destroy(null) does nothing.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Scene.pendingDestroy.Add(obj);
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelf = true;
        [NonSerialized] string objectTag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Scene.objects.Add(this);
            AddComponent<Transform>();
        }

        /// <summary>
        /// Any string is accepted as a tag in this stub, and FindWithTag simply finds nothing for
        /// an unknown one; Unity throws for a tag not defined in the project.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value; } }

        public Transform transform { get { return (Transform)components[0]; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        internal bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelf) return false;
                Transform parent = transform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            component.Attached();
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string typeName)
        {
            foreach (Component c in components)
                if (c.GetType().Name == typeName) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// <summary>Calls the named method on each behaviour of this object, as a coroutine when it returns IEnumerator.</summary>
        public void SendMessage(string methodName)
        {
            // A method that no behaviour has is skipped silently in this stub; Unity's SendMessage
            // logs an error when nothing receives it.
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour behaviour)) continue;
                MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method == null) continue;
                object result = method.Invoke(c, null);
                if (result is IEnumerator routine) behaviour.StartCoroutine(routine);
            }
        }

        /// <summary>
        /// Names are compared whole here; Unity's Find also accepts a path with slashes to search
        /// down a hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject o in Scene.objects)
                if (o.activeInHierarchy && o.name == name) return o;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject o in Scene.objects)
                if (o.activeInHierarchy && o.tag == tag) return o;
            return null;
        }

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parentTransform = parent;
            if (parent != null) parent.children.Add(copy.transform);
            for (int i = 1; i < source.components.Count; i++)
            {
                Component original = source.components[i];
                var clone = (Component)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy.Attach(clone);
            }
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Copies the fields a scene would save; references into the original's hierarchy point at the copy.</summary>
        internal static void CopyFields(Object original, Object copy, Dictionary<Object, Object> map)
        {
            if (original is GameObject) return;
            for (Type type = original.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied here unless marked NonSerialized or readonly;
                    // Unity copies only serialized fields (public ones or those with
                    // SerializeField), so other private state starts at its default in a Unity
                    // clone.
                    if ((field.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) != 0) continue;
                    object value = field.GetValue(original);
                    if (value is Object reference && map.TryGetValue(reference, out Object mapped)) value = mapped;
                    field.SetValue(copy, value);
                }
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        internal virtual void Attached() { }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string typeName) { return owner.GetComponent(typeName); }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        /// <summary>Runs the routine at once up to its first yield; it then belongs to this behaviour.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Scene.Advance(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object waitingOn;
        internal int yieldFrame;
        internal double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate
    {
    }
}
