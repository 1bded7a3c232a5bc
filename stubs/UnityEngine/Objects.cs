// Stand-in for the Unity engine: its objects, components and the attributes and yields that the
// scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool Destroyed;

        public string name { get; set; }

        /// <summary>
        /// A new live object with copies of the original's components and their field values.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = original.transform.position;
            foreach (var component in original.Components)
                copy.Attach(component.Copy());
            return copy;
        }

        /// <summary>
        /// Destroys a game object, with its children, or a component at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Doom(obj);
        }

        public static bool operator ==(Object x, Object y)
        {
            if (x is null)
                return y is null || y.Destroyed;
            if (y is null)
                return x.Destroyed;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// An object in the scene: a transform and a list of components.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        private readonly bool _live;

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>
        /// An object that is not live, such as a loaded prefab, is a template and gets no calls.
        /// </summary>
        internal GameObject(string name, bool live)
        {
            this.name = name;
            _live = live;
            transform = new Transform { gameObject = this };
            if (live)
                Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            activeSelf = value;
            foreach (var component in Components.ToList())
            {
                if (value)
                    Engine.Wake(component);
                else
                    Engine.Send(component, "OnDisable");
            }
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!Components.Any(required.Type.IsInstanceOfType))
                    AddComponent(required.Type);
            }
            return Attach((Component) Activator.CreateInstance(type));
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            if (_live && activeSelf)
                Engine.Wake(component);
            return component;
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal Component Copy()
        {
            return (Component) MemberwiseClone();
        }
    }

    /// <summary>
    /// A script: the engine calls its Awake, OnEnable, Start, Update and OnDisable by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool Awoken;
        internal bool Started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopRoutines(this);
        }
    }

    /// <summary>
    /// Position and parent; there is no rotation, so its axes are the world's.
    /// </summary>
    public class Transform : Component
    {
        internal Transform Parent;

        public Vector3 position { get; set; }
        public Vector3 forward => new Vector3(0, 0, 1);
        public Vector3 right => new Vector3(1, 0, 0);
        public Vector3 up => new Vector3(0, 1, 0);

        public void SetParent(Transform parent)
        {
            Parent = parent;
        }
    }

    /// <summary>
    /// A camera; the stand-in draws nothing.
    /// </summary>
    public class Camera : Component
    {
    }

    /// <summary>
    /// Adding a component with this attribute first adds the required one if it is missing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type Type;

        public RequireComponent(Type requiredComponent)
        {
            Type = requiredComponent;
        }
    }

    /// <summary>
    /// Yielded from a coroutine, it resumes once the engine's clock has moved on this many seconds.
    /// </summary>
    public class WaitForSecondsRealtime
    {
        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }
    }
}
