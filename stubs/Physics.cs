// Plain stand-in for Unity's camera, physics, input, light and particles: no rendering and no real
// physics; world-aligned boxes, a flat floor at y = 0 and what the host sets. Lets the game's scripts
// run under .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide,
    }

    public enum KeyCode
    {
        None,
        E,
        Escape,
    }

    /// <summary>
    /// A perspective camera looking along its transform's forward.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth { get; set; } = 800;
        public int pixelHeight { get; set; } = 600;

        public Rect pixelRect { get { return new Rect(0, 0, pixelWidth, pixelHeight); } }
        /// <summary>
        /// This stub gives a new Matrix4x4 whatever the field of view or size, unlike Unity, which
        /// gives the camera's projection; worldToCameraMatrix does the same.
        /// </summary>
        public Matrix4x4 projectionMatrix { get { return new Matrix4x4(); } }
        public Matrix4x4 worldToCameraMatrix { get { return new Matrix4x4(); } }

        Vector3 ViewDirection(Vector3 screen)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float x = (2f * screen.x / pixelWidth - 1f) * tan * pixelWidth / pixelHeight;
            float y = (2f * screen.y / pixelHeight - 1f) * tan;
            return transform.rotation * new Vector3(x, y, 1f);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, ViewDirection(position));
        }

        /// <summary>
        /// position.z is the distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + ViewDirection(position) * position.z;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual Bounds box { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds box
        {
            // The box ignores the transform's rotation, unlike Unity, where a BoxCollider turns
            // with its transform.
            get { return new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, transform.lossyScale)); }
        }
    }

    /// <summary>
    /// An upright box of radius and height around the transform, moving over a floor at y = 0.
    /// </summary>
    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override Bounds box
        {
            get { return new Bounds(transform.position, new Vector3(radius * 2f, height, radius * 2f)); }
        }

        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 end = start + motion;
            // Only the floor at y = 0 stops the move, and other colliders are passed through,
            // unlike Unity's CharacterController.
            isGrounded = end.y - height / 2f <= 0f;
            if (isGrounded) end.y = height / 2f;
            transform.position = end;
            velocity = Time.deltaTime > 0f ? (end - start) / Time.deltaTime : Vector3.zero;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        /// <summary>
        /// The nearest active collider on the mask within maxDistance; one the ray starts inside is
        /// skipped, and so are triggers when asked.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
                Bounds box = c.box;
                if (box.Contains(ray.origin)) continue;
                if (Enter(box, ray, out float distance, out Vector3 normal) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = ray.GetPoint(distance), normal = normal, distance = distance, collider = c };
                }
            }
            return found;
        }

        static bool Enter(Bounds box, Ray ray, out float enter, out Vector3 normal)
        {
            enter = 0f;
            normal = Vector3.zero;
            float exit = float.PositiveInfinity;
            Vector3 min = box.min, max = box.max;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = ray.origin[axis], d = ray.direction[axis], lo = min[axis], hi = max[axis];
                if (Math.Abs(d) < 1E-08f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                float side = -1f;
                if (t1 > t2)
                {
                    (t1, t2) = (t2, t1);
                    side = 1f;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    normal = new Vector3(axis == 0 ? side : 0f, axis == 1 ? side : 0f, axis == 2 ? side : 0f);
                }
                exit = Math.Min(exit, t2);
            }
            return enter <= exit;
        }
    }

    /// <summary>
    /// Axes and keys are what the host set for the frame.
    /// </summary>
    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// An axis the host never set gives 0 here, unlike Unity, which throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public class Light : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public int emitted;

        /// <summary>
        /// This stub only counts; no particles are made, unlike Unity.
        /// </summary>
        public void Emit(int count)
        {
            emitted += count;
        }
    }
}
