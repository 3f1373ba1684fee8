// Stand-in for Unity's colliders, rays and ray casts. There is no physics simulation: colliders keep
// their settings (nothing sends trigger messages; the host sends OnTriggerEnter2D/Exit2D itself), a 2D box
// answers ClosestPoint from its shape, and a 3D ray cast hits nothing, as nothing in this game has
// 3D geometry.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / direction.magnitude;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct Plane
    {
        public Vector3 normal { get; set; }
        public float distance { get; set; }

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal / inNormal.magnitude;
            distance = -Dot(normal, inPoint);
        }

        /// <summary>Where the ray meets the plane; false when it runs parallel or the plane is behind it.</summary>
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Dot(ray.direction, normal);
            float toPlane = -Dot(ray.origin, normal) - distance;
            if (Mathf.Abs(along) < 1e-6f)
            {
                enter = 0f;
                return false;
            }
            enter = toPlane / along;
            return enter > 0f;
        }

        static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>There is no 3D geometry to hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_IsTrigger;

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
    }

    public abstract class Collider2D : Behaviour
    {
        /// <summary>The point of the shape nearest to position; position itself when inside.</summary>
        public Vector2 ClosestPoint(Vector2 position) => ClosestOnShape(position);

        internal abstract Vector2 ClosestOnShape(Vector2 position);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;
        [SerializeField] Vector2 m_Offset;

        public Vector2 size { get => m_Size; set => m_Size = value; }
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }

        /// <summary>Clamps the point into the box in the transform's local space.</summary>
        internal override Vector2 ClosestOnShape(Vector2 position)
        {
            var world = new Vector3(position.x, position.y, transform.position.z);
            var local = transform.InverseTransformPoint(world);
            var half = m_Size / 2f;
            local.x = Mathf.Clamp(local.x, m_Offset.x - half.x, m_Offset.x + half.x);
            local.y = Mathf.Clamp(local.y, m_Offset.y - half.y, m_Offset.y + half.y);
            return transform.TransformPoint(local);
        }
    }
}
