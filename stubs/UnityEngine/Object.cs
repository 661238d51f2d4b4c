// A plain stand-in for the Unity engine, which cannot run here: objects, components and their lifetime.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>Clones the object with its components and children, and wakes the clone at once when it is active.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var clone = new GameObject(original.name + "(Clone)");
            clone.SetActive(original.activeSelf);
            clone.transform.parent = parent;
            clone.CopyComponentsOf(original);
            foreach (var child in GameObject.All.ToArray())
            {
                if (child.transform.parent == original.transform)
                    Instantiate(child, clone.transform);
            }
            if (clone.activeInHierarchy)
                EngineLoop.Awake(clone);
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // Rotation is ignored here, whereas Unity applies it to the clone.
            var clone = Instantiate(original, parent);
            clone.transform.position = position;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject gameObject)
            {
                foreach (var child in GameObject.All.Where(o => o.transform.parent == gameObject.transform).ToArray())
                    Destroy(child);
                GameObject.All.Remove(gameObject);
                gameObject.DestroyComponents();
            }
            // Destruction takes effect at once here; Unity defers Destroy to the end of the frame.
            obj.destroyed = true;
        }

        /// <summary>Only objects active in the hierarchy are found.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // This takes only the first matching component of each object; Unity returns every
            // one.
            return GameObject.All.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            var aIsNull = (object)a == null || a.destroyed;
            var bIsNull = (object)b == null || b.destroyed;
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        private bool _active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            All.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => _active;

        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Unity runs Awake and OnEnable when an object is activated, but this stub only sets
            // the flag.
            _active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a component added to an active object, but this stub does not.
            var component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        internal void CopyComponentsOf(GameObject original)
        {
            foreach (var component in original.Components.Skip(1))
                Components.Add(component.CloneFor(this));
            transform.position = original.transform.position;
            transform.localScale = original.transform.localScale;
        }

        internal void DestroyComponents()
        {
            foreach (var component in Components)
                component.destroyed = true;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CloneFor(GameObject owner)
        {
            var clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            clone.awoken = clone.started = false;
            clone.OnCloned();
            return clone;
        }

        /// <summary>Lets a component give its clone copies of what it must not share.</summary>
        internal virtual void OnCloned()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Transform parent { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
