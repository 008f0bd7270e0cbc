// Stand-in for the Unity engine: objects, components, game objects and transforms, only the members
// that the game's scripts and the start call. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        public string name { get; set; }
        internal virtual bool Dead => false;

        /// <summary>False for null and for an object destroyed at the end of an earlier frame.</summary>
        public static implicit operator bool(Object o) => (object)o != null && !o.Dead;

        /// <summary>Copies a game object with its components and children into the scene.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = ((GameObject)(Object)original).Clone(null);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            return (T)(Object)copy;
        }

        /// <summary>Takes a game object and its children away at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !Engine.destroying.Contains(go)) Engine.destroying.Add(go);
        }

        /// <summary>The components of type T on the scene's active objects, in the order they were made.</summary>
        public static T[] FindObjectsOfType<T>() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal override bool Dead => gameObject.destroyed;
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, wasLive;
        internal bool live => enabled && gameObject.activeInHierarchy;

        /// <summary>Runs the routine up to its first yield now; the engine resumes it when its wait is over.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, steps = routine });

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = copy.wasLive = false;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, prefab, destroyed;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        /// <summary>Makes an empty, active object in the scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal override bool Dead => destroyed;

        public bool activeInHierarchy =>
            activeSelf && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Hiding an object stops the coroutines of its behaviours and its children's.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value) Engine.routines.RemoveAll(r => r.owner.transform.IsChildOf(transform));
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.SetParent(parent);
            foreach (var component in components.Skip(1))
            {
                var c = component.Copy();
                c.gameObject = copy;
                copy.components.Add(c);
            }
            foreach (var child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    /// <summary>Position and turn. A child's world position is its parent's position plus the parent's turn
    /// applied to its local position; scale is kept but not applied.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        /// <summary>Makes this a child of parent (added last), keeping its local position.</summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal bool IsChildOf(Transform other) => this == other || (parent != null && parent.IsChildOf(other));

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * Vector3.up;
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;

        /// <summary>Turns about the object's own axes, by degrees.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }
}
