// Stand-in for the game engine's object model (UnityEngine.Object, ScriptableObject, GameObject,
// Component, Behaviour, MonoBehaviour, Transform). The engine is not on these machines and is not
// rebuilt: this plain stand-in lets the game's own code run; World.cs drives its life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public Object()
        {
            World.objects.Add(this);
        }

        public string name
        {
            get { return this is Component c ? c.gameObject._name : _name; }
            set { if (this is Component c) { c.gameObject._name = value; } else { _name = value; } }
        }

        /// <summary>A destroyed object equals null and converts to false.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        internal object Copy() => MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Copies the whole hierarchy; Awake and OnEnable run now, Start on the next frame.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            return (T)World.Clone(source, parent)[original];
        }

        public static void Destroy(Object obj) => World.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)World.Create(typeof(T));
    }

    public class Component : Object
    {
        internal GameObject ownerObject;

        public GameObject gameObject => ownerObject;
        public Transform transform => ownerObject.transform;
        public string tag { get { return ownerObject.tag; } set { ownerObject.tag = value; } }

        public T GetComponent<T>() => ownerObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool disabled;

        public bool enabled
        {
            get { return !disabled; }
            set { if (disabled == value) { disabled = !value; World.EnabledChanged(this); } }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => World.StopCoroutine(routine);

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inactive, prefab, keep;
        public string tag = "Untagged";

        public GameObject() : this(null) { }

        /// <summary>A Transform type among the component types (RectTransform) becomes its transform.</summary>
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name ?? "New Game Object";
            var transformType = componentTypes.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)World.Create(transformType);
            transform.ownerObject = this;
            components.Add(transform);
            World.gameObjects.Add(this);
            foreach (var type in componentTypes.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }
        public bool activeSelf => !inactive;
        public bool activeInHierarchy => !inactive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !destroyed && !transform.root.gameObject.prefab;

        public void SetActive(bool value) => World.SetActive(this, value);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)World.Create(type);
            component.ownerObject = this;
            components.Add(component);
            World.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found) { return found; }
            }
            return default;
        }

        public static GameObject Find(string name) =>
            World.gameObjects.FirstOrDefault(g => g.InScene && g.activeInHierarchy && g.name == name);

        /// <summary>Calls the method on every MonoBehaviour of this object; one without it is passed over.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
            {
                World.Call(c, methodName, value);
            }
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var worldPosition = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
            }
        }

        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            var siblings = parent.children;
            siblings.Remove(this);
            siblings.Insert(Math.Min(index, siblings.Count), this);
        }

        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
