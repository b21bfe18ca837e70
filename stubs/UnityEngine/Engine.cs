// Plain stand-in for the Unity engine's player loop: the host registers the scenes and runs the
// frames; scripts get their messages by name, as the engine sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float step = 0.02f;
        internal static int frame;
        public static int scene;
        public static readonly List<Action> scenes = new List<Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static int requested = -1;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Load(int index)
        {
            objects.Clear();
            destroyed.Clear();
            touching.Clear();
            Physics2D.ignored.Clear();
            scene = index;
            scenes[index]();
        }

        // Takes an object and its children out of the scene, as a prefab is kept.
        public static void Remove(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        /// <summary>
        /// Runs exactly one FixedUpdate per frame with a fixed 0.02 s step, where Unity may run
        /// none or several depending on elapsed time.
        /// </summary>
        public static void Step()
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                Call(b, "FixedUpdate");
            }
            List<Collider2D> colliders = All<Collider2D>();
            foreach (Rigidbody2D r in All<Rigidbody2D>())
            {
                r.Simulate(colliders);
            }
            Triggers();
            foreach (MonoBehaviour b in Behaviours())
            {
                Call(b, "Update");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                b.ResumeCoroutines();
            }
            destroyed.ForEach(Remove);
            destroyed.Clear();
            Input.axes.Clear();
            Input.buttons.Clear();
            Input.keys.Clear();
            frame++;
            if (requested >= 0)
            {
                Load(requested);
                requested = -1;
            }
        }

        internal static List<T> All<T>() => objects.ToList().SelectMany(o => o.components.OfType<T>()).ToList();

        static List<MonoBehaviour> Behaviours() => All<MonoBehaviour>().Where(b => b.started).ToList();

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Only the collider's own object gets the message here; Unity also sends trigger messages
        /// to the object of the attached Rigidbody2D.
        /// </summary>
        static void Send(GameObject o, string message, Collider2D other)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
            {
                Call(b, message, other);
            }
        }

        // Pairs in which one is a trigger and one belongs to a body, unless their collision is ignored.
        static void Triggers()
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            List<Collider2D> all = All<Collider2D>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && a.attachedRigidbody != b.attachedRigidbody
                        && !Physics2D.GetIgnoreCollision(a, b) && a.Touches(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a.gameObject, message, b);
                Send(b.gameObject, message, a);
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)))
            {
                Send(a.gameObject, "OnTriggerExit2D", b);
                Send(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
        }
    }
}
