// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Transform): a plain
// object tree, not Unity itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>Takes effect at the end of the frame, with the object's children.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                PlayerLoop.destroyQueue.Add(go);
        }

        /// <summary>Copies the object with its children and components, at the scene's root.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            return original.Clone(null);
        }

        /// <summary>
        /// A component passed here throws on the cast, unlike Unity, which keeps the component's
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            PlayerLoop.objects.Add(this);
        }

        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Sends no OnEnable or OnDisable, unlike Unity.
            active = value;
        }

        /// <summary>Awake runs at once; Start runs before the component's first Update.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake is sent even to an inactive object, unlike Unity, which waits until the object
            // is active.
            if (component is MonoBehaviour behaviour)
                PlayerLoop.Send(behaviour, "Awake");
            return component;
        }

        /// <summary>Searches this object first, then its children depth first.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        /// <summary>
        /// Inactive objects are searched too, unlike Unity's default for these calls, which skips
        /// them.
        /// </summary>
        private void Collect<T>(List<T> found) where T : Component
        {
            foreach (Component component in components)
                if (component is T match)
                    found.Add(match);
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name)
            {
                layer = layer,
                tag = tag,
                active = active
            };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            for (int i = 1; i < components.Count; i++)
            {
                Component component = components[i].Copy();
                component.gameObject = copy;
                copy.components.Add(component);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal void DestroyNow()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            transform.parent = null;
            destroyed = true;
            foreach (Component component in components)
                component.destroyed = true;
            PlayerLoop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            // Keeps localPosition, so the world position moves with the new parent, unlike Unity,
            // which keeps the world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
        }
    }
}
