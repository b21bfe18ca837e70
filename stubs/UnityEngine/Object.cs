// Plain stand-in for the Unity engine: objects, components and transforms, with only the members
// that the game, its start and its tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only components can be copied here; Unity's Instantiate also takes a GameObject or any
        /// other Object.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            GameObject copy = Clone(original.gameObject, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.SetParent(parent);
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Only game objects, removed at the end of the current Step; Unity's Destroy also takes
        /// components.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// An undefined tag gives null or an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return default;
        }

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        List<(IEnumerator routine, float until)> coroutines = new List<(IEnumerator, float)>();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // A yield that is not WaitForSeconds, such as null, can resume in the same frame's
                // ResumeCoroutines, where Unity waits for the next frame.
                coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal void ResumeCoroutines()
        {
            foreach (var c in coroutines.Where(c => c.until <= Time.time).ToList())
            {
                coroutines.Remove(c);
                StartCoroutine(c.routine);
            }
        }

        internal override Component Copy()
        {
            MonoBehaviour b = (MonoBehaviour)base.Copy();
            b.started = false;
            b.coroutines = new List<(IEnumerator, float)>();
            return b;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        // Rotation stays the identity in this stand-in.
        public Vector3 up => new Vector3(0, 1, 0);
        public Vector3 forward => new Vector3(0, 0, 1);

        /// <summary>
        /// Applies the parent's position and scale but not its rotation, which Unity includes.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (parent == null)
                {
                    return localPosition;
                }
                Vector3 p = parent.position, s = parent.localScale;
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z);
            }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 p = parent.position, s = parent.localScale;
                localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, value.z - p.z);
            }
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        internal override Component Copy()
        {
            Transform t = (Transform)base.Copy();
            t.parent = null;
            t.children = new List<Transform>();
            return t;
        }
    }
}
