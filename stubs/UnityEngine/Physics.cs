// Stand-in for the engine's physics (Unity is not rebuilt here): each fixed step a 2D body that is
// not kinematic takes gravity, the forces added since the last step and linear drag, then moves;
// MoveRotation turns a body. Colliders are circles or boxes scaled with their object; raycasts
// find the nearest one along a ray. No contacts are solved. The 3D body is as far as the event
// demo calls it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        bool kinematic;
        Vector2 force;
        float? pendingRotation;

        public float mass = 1f;
        public float gravityScale = 1f;
        public float drag;
        public Vector2 velocity;

        /// <summary>A body made kinematic stops where it is.</summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value) { velocity = Vector2.zero; force = Vector2.zero; }
            }
        }

        /// <summary>
        /// The position is ignored here, so the force only pushes the body, unlike Unity, where a
        /// force applied away from the centre of mass also gives the body torque and turns it.
        /// </summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position) { this.force += force; }

        public void MoveRotation(float angle) { pendingRotation = angle; }

        internal void Step(float dt)
        {
            if (pendingRotation.HasValue)
            {
                transform.rotation = Quaternion.Euler(0, 0, pendingRotation.Value);
                pendingRotation = null;
            }
            if (kinematic) return;
            velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            velocity *= 1f / (1f + dt * drag);
            force = Vector2.zero;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
        }
    }

    public class Collider2D : Behaviour
    {
        internal Vector2 Centre { get { return transform.position; } }

        /// <summary>Distance along the ray to this collider, 0 when the origin is inside, else null.</summary>
        internal virtual float? Cast(Vector2 origin, Vector2 direction, float distance) { return null; }

        internal virtual bool Contains(Vector2 point) { return false; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override bool Contains(Vector2 point) { return (point - Centre).magnitude <= WorldRadius; }

        internal override float? Cast(Vector2 origin, Vector2 direction, float distance)
        {
            if (Contains(origin)) return 0f;
            Vector2 toCentre = Centre - origin;
            float along = toCentre.x * direction.x + toCentre.y * direction.y;
            if (along < 0) return null;
            float r = WorldRadius;
            float squareOff = toCentre.x * toCentre.x + toCentre.y * toCentre.y - along * along;
            if (squareOff > r * r) return null;
            float t = along - MathF.Sqrt(r * r - squareOff);
            return t <= distance ? t : (float?)null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        Vector2 Local(Vector2 world)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (Vector3)(world - Centre);
            return new Vector2(p.x, p.y);
        }

        Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
            }
        }

        internal override bool Contains(Vector2 point)
        {
            Vector2 p = Local(point), h = Half;
            return Math.Abs(p.x) <= h.x && Math.Abs(p.y) <= h.y;
        }

        internal override float? Cast(Vector2 origin, Vector2 direction, float distance)
        {
            if (Contains(origin)) return 0f;
            Vector2 o = Local(origin), h = Half;
            Vector3 d3 = Quaternion.Inverse(transform.rotation) * (Vector3)direction;
            float[] from = { o.x, o.y }, dir = { d3.x, d3.y }, half = { h.x, h.y };
            float enter = 0, exit = distance;
            for (int axis = 0; axis < 2; axis++)
            {
                if (Math.Abs(dir[axis]) < 1e-7f)
                {
                    if (Math.Abs(from[axis]) > half[axis]) return null;
                    continue;
                }
                float t1 = (-half[axis] - from[axis]) / dir[axis], t2 = (half[axis] - from[axis]) / dir[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : (float?)null;
        }
    }

    public struct RaycastHit2D
    {
        /// <summary>Null when the ray hit nothing.</summary>
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return Raycast(origin, direction, float.PositiveInfinity);
        }

        /// <summary>The nearest active collider along the ray; with a zero direction, one that
        /// holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = new RaycastHit2D();
            bool point = direction.magnitude < 1e-7f;
            Vector2 dir = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider2D c in Engine.colliders2D)
            {
                if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                float? t = point ? (c.Contains(origin) ? 0f : (float?)null) : c.Cast(origin, dir, distance);
                if (t.HasValue && t.Value < best)
                {
                    best = t.Value;
                    hit.collider = c;
                }
            }
            return hit;
        }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Engine.bodies2D.ToArray())
                if (!body.destroyed && body.gameObject.activeInHierarchy) body.Step(dt);
        }
    }

    public class Rigidbody : Component
    {
        Vector3 force;
        Quaternion? pendingRotation;

        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public Vector3 velocity;

        public Quaternion rotation { get { return transform.rotation; } }

        /// <summary>A force in the body's own axes, applied over the next step.</summary>
        public void AddRelativeForce(Vector3 force) { this.force += transform.rotation * force; }

        public void MoveRotation(Quaternion rot) { pendingRotation = rot; }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Engine.bodies3D.ToArray())
                if (!body.destroyed && body.gameObject.activeInHierarchy) body.Step(dt);
        }

        void Step(float dt)
        {
            if (pendingRotation.HasValue)
            {
                transform.rotation = pendingRotation.Value;
                pendingRotation = null;
            }
            Vector3 accel = force / mass + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero);
            velocity = (velocity + accel * dt) * (1f / (1f + dt * drag));
            force = Vector3.zero;
            transform.position = transform.position + velocity * dt;
        }
    }

    /// <summary>A contact; no contacts are solved here, so none is ever reported.</summary>
    public class Collision
    {
        public GameObject gameObject;
    }
}
