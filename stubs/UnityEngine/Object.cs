// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): plain C# objects that the frame loop in Engine drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Engine.Copy((GameObject)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.SetActive(true);
            return copy;
        }

        public static void Destroy(Object obj, float seconds = 0f)
        {
            if (!IsNull(obj)) Engine.destroys.Add((obj, Engine.time + seconds));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            var t = obj is Component c ? c.transform : ((GameObject)obj).transform;
            while (t.parent != null) t = t.parent;
            Engine.kept.Add(t.gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        public readonly Transform transform;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            if (!value) Engine.Disable(this);
            activeSelfFlag = value;
            if (value) Engine.Wake(this, true);
            else Engine.Prune();
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (Engine.inFrame && c is MonoBehaviour) Engine.Wake(this, false);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public Animation animation => GetComponent<Animation>();
        public GUITexture guiTexture => GetComponent<GUITexture>();

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) Engine.Call(b, methodName, value);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var cube = new GameObject(type.ToString());
            cube.AddComponent<Renderer>();
            cube.AddComponent<Collider>();
            return cube;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Camera camera => GetComponent<Camera>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public Animation animation => GetComponent<Animation>();

        internal virtual Component CopyTo(GameObject target)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = target;
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set { var world = position; Attach(value); position = world; }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CopyTo(GameObject target)
        {
            var b = (MonoBehaviour)base.CopyTo(target);
            b.awoken = b.started = false;
            return b;
        }

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, null, routine);

        public void StartCoroutine(string methodName, object value = null)
        {
            if (Engine.Call(this, methodName, value) is IEnumerator routine) Engine.Run(this, methodName, routine);
        }

        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this) && r.name == methodName);
    }
}
