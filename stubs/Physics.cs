// Stand-in for the engine's physics (Rigidbody, CapsuleCollider, BoxCollider, Physics.Raycast,
// trigger enter): gravity, forces as one fixed step, rays and overlaps on unrotated shapes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public bool isKinematic;
        internal Vector3 velocity;
        internal Vector3 angularVelocity;

        // A force acts over one fixed step of 0.02 s on a mass of 1; kinematic bodies take none.
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity = velocity + force * Physics.fixedStep;
        }

        public void AddTorque(float x, float y, float z)
        {
            if (!isKinematic) angularVelocity = angularVelocity + new Vector3(x, y, z) * Physics.fixedStep;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 middle { get { return transform.position; } }

        // The distance along the ray to the shape, or null when the ray misses it.
        internal abstract float? cast(Ray ray);

        // The point of the shape nearest to p.
        internal abstract Vector3 nearest(Vector3 p);

        // How far the shape reaches from its middle, for overlaps of a moving body.
        internal abstract float reach { get; }
    }

    // A sphere of its radius is enough for the game's round fruit.
    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;

        internal override float reach { get { return radius; } }

        internal override float? cast(Ray ray)
        {
            Vector3 toMiddle = middle - ray.origin;
            float along = Vector3.Dot(toMiddle, ray.direction);
            float apart = Vector3.Dot(toMiddle, toMiddle) - along * along;
            if (apart > radius * radius) return null;
            float inside = (float)Math.Sqrt(radius * radius - apart);
            // A ray that starts inside the sphere gets the far side as its hit here. Unity's
            // Raycast does not detect a collider whose inside holds the ray's origin. The box's
            // cast gives distance 0 in that case.
            float distance = along - inside >= 0f ? along - inside : along + inside;
            return distance >= 0f ? distance : (float?)null;
        }

        internal override Vector3 nearest(Vector3 p)
        {
            Vector3 away = p - middle;
            float length = away.magnitude;
            return length <= radius ? p : middle + away * (radius / length);
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 middle { get { return transform.position + center; } }

        internal override float reach { get { return (size / 2f).magnitude; } }

        internal override float? cast(Ray ray)
        {
            float enter = 0f;
            float leave = float.PositiveInfinity;
            Vector3 low = middle - size / 2f;
            Vector3 high = middle + size / 2f;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lows = { low.x, low.y, low.z };
            float[] highs = { high.x, high.y, high.z };
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0f)
                {
                    if (origin[i] < lows[i] || origin[i] > highs[i]) return null;
                    continue;
                }
                float a = (lows[i] - origin[i]) / direction[i];
                float b = (highs[i] - origin[i]) / direction[i];
                enter = Math.Max(enter, Math.Min(a, b));
                leave = Math.Min(leave, Math.Max(a, b));
            }
            return enter <= leave ? enter : (float?)null;
        }

        internal override Vector3 nearest(Vector3 p)
        {
            Vector3 low = middle - size / 2f;
            Vector3 high = middle + size / 2f;
            return new Vector3(Mathf.Clamp(p.x, low.x, high.x), Mathf.Clamp(p.y, low.y, high.y), Mathf.Clamp(p.z, low.z, high.z));
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            // A zero direction gives NaN parts here. Unity normalizes it to the zero vector.
            this.direction = direction / direction.magnitude;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public const float fixedStep = 0.02f;
        public static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // The body and trigger pairs that overlapped after the last step.
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            // Every layer is searched, including Ignore Raycast. Unity's default mask leaves that
            // layer out.
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, ~0);
        }

        // The nearest active, enabled collider on the ray within the layers.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float? distance = c.cast(ray);
                if (distance == null || distance.Value > best) continue;
                best = distance.Value;
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }

        static IEnumerable<Collider> colliders()
        {
            return Engine.sceneObjects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToArray();
        }

        // Moves the free bodies, then tells each trigger of the bodies that have just come into it.
        internal static void step(float deltaTime)
        {
            Collider[] all = colliders().ToArray();
            foreach (Rigidbody body in Engine.sceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                if (body.isKinematic) continue;
                body.velocity = body.velocity + gravity * deltaTime;
                body.transform.position = body.transform.position + body.velocity * deltaTime;
                Vector3 turn = body.angularVelocity * (deltaTime / Mathf.Deg2Rad);
                body.transform.rotation = body.transform.rotation * Quaternion.Euler(turn.x, turn.y, turn.z);
            }
            touching.RemoveWhere(pair => pair.Item1.destroyed || pair.Item2.destroyed);
            foreach (Collider trigger in all.Where(c => c.isTrigger))
            {
                foreach (Collider moving in all.Where(c => c != trigger && c.GetComponent<Rigidbody>() != null))
                {
                    Vector3 middle = moving.middle;
                    bool overlap = Vector3.Distance(trigger.nearest(middle), middle) <= moving.reach;
                    if (!overlap)
                    {
                        touching.Remove((moving, trigger));
                    }
                    else if (touching.Add((moving, trigger)))
                    {
                        // Only the trigger's scripts are told. Unity also sends OnTriggerEnter to
                        // the entering body's scripts, with the trigger as its argument.
                        foreach (MonoBehaviour script in trigger.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        {
                            Engine.send(script, "OnTriggerEnter", moving);
                        }
                    }
                }
            }
        }
    }
}
