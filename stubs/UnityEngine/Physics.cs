// Stands in for Unity's physics queries: rays against the enabled sphere colliders of active objects, no simulation.
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            // Unlike Unity, whose Ray constructor normalizes the direction, this stub stores the
            // direction as given, so ray.direction may not be unit length; Raycast normalizes its
            // own copy, so hit results do not change.
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        // The nearest collider along the ray; a ray that starts inside a collider does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Numerics.Vector3 along = Numerics.Vector3.Normalize(direction.numerics);
            float nearest = maxDistance;
            foreach (SphereCollider collider in Engine.Colliders())
            {
                Numerics.Vector3 toCentre = collider.transform.position.numerics - origin.numerics;
                float squaredRadius = collider.radius * collider.radius;
                float closest = Numerics.Vector3.Dot(toCentre, along);
                float squaredMiss = toCentre.LengthSquared() - closest * closest;
                if (toCentre.LengthSquared() <= squaredRadius || closest < 0 || squaredMiss > squaredRadius)
                {
                    continue;
                }
                float distance = closest - (float)System.Math.Sqrt(squaredRadius - squaredMiss);
                if (distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                    hitInfo.point = Vector3.From(origin.numerics + along * distance);
                }
            }
            return hitInfo.collider != null;
        }
    }
}
