// Plain stand-in for the Unity engine's 2D physics: axis-aligned boxes, gravity and landing on top of
// what does not fall, with only the members that the game, its start and its tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public struct LayerMask
    {
        int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        // The mass is 1, so an impulse adds itself to the velocity.
        public void AddRelativeForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        }

        /// <summary>
        /// Only stops a falling box on the top of a static or zero-gravity solid collider; Unity's
        /// solver also blocks sideways and upward motion and makes bodies push each other.
        /// </summary>
        internal void Simulate(List<Collider2D> colliders)
        {
            velocity.y -= 9.81f * gravityScale * Engine.step;
            Vector3 from = transform.position;
            Vector3 to = new Vector3(from.x + velocity.x * Engine.step, from.y + velocity.y * Engine.step, from.z);
            Collider2D own = GetComponents<Collider2D>().FirstOrDefault(c => !c.isTrigger);
            if (velocity.y < 0 && own != null)
            {
                float half = own.size.y / 2;
                foreach (Collider2D c in colliders)
                {
                    Rigidbody2D body = c.attachedRigidbody;
                    float top = c.transform.position.y + c.size.y / 2;
                    if (!c.isTrigger && (body == null || body.gravityScale == 0) && body != this && !Physics2D.GetIgnoreCollision(own, c)
                        && from.y - half >= top - 0.01f && to.y - half < top
                        && Math.Abs(to.x - c.transform.position.x) < (own.size.x + c.size.x) / 2)
                    {
                        to.y = top + half;
                        velocity.y = 0;
                    }
                }
            }
            transform.position = to;
        }
    }

    /// <summary>
    /// Every collider is an axis-aligned box here, while Unity's Collider2D is an abstract base for
    /// shaped colliders.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal bool Touches(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }

        internal float Distance(Vector2 point)
        {
            Vector3 p = transform.position;
            float dx = Math.Max(Math.Abs(point.x - p.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - p.y) - size.y / 2, 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Engine.All<Collider2D>().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0 && c.Distance(point) <= radius).ToArray();
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Contains((collider1, collider2));
    }
}
