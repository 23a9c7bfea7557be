// Stand-in for Unity: objects, components and transforms, with only the members that the scripts call.
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// This is only a null check, so a destroyed object still tests true; in Unity the test is
        /// also false once the object is destroyed.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null;

        /// <summary>
        /// Removal is immediate and no OnDestroy is sent. Unity defers the destruction to the end
        /// of the frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null, true);
                Host.objects.RemoveAll(g => gameObject.transform.Tree(true).Contains(g.transform));
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Live().OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes: no OnEnable, OnDisable or Awake is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            if (GetComponent<T>() is Rigidbody2D)
            {
                return null;
            }
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (!Host.loading)
            {
                Host.Send(component, "Awake");
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => transform.Tree(false).SelectMany(t => t.GetComponents<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        // A child sits at its parent's position plus its localPosition scaled by the parent's localScale.
        public Vector3 position
        {
            // The parent's rotation is ignored here; Unity also turns the local offset by it.
            get => parent == null ? localPosition : parent.position + new Vector3(localPosition.x * parent.localScale.x, localPosition.y * parent.localScale.y, localPosition.z * parent.localScale.z);
            set
            {
                Vector3 offset = parent == null ? value : value - parent.position, scale = parent == null ? new Vector3(1, 1, 1) : parent.localScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        // This transform, then its children's trees (the inactive ones too, or not).
        internal IEnumerable<Transform> Tree(bool inactive) => children.Where(c => inactive || c.gameObject.activeSelf).SelectMany(c => c.Tree(inactive)).Prepend(this);
    }
}
