// Stand-in for the Unity engine: rigid bodies, box colliders, contacts, rays and the navigation agent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public float mass = 1f;
        public bool useGravity = true;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 force, ForceMode mode) => linearVelocity += force / mass;
    }

    /// <summary>The box of the object's position and localScale.</summary>
    public class Collider : Component
    {
        public bool isTrigger;

        internal Vector3 Center => transform.position;
        internal Vector3 Half => new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z)) / 2;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class LayerMask
    {
        static readonly List<string> userLayers = new List<string>();

        public static int NameToLayer(string layerName)
        {
            // An unknown name is added as a new layer numbered from 8, whereas Unity returns -1
            // for a layer that is not defined.
            if (!userLayers.Contains(layerName))
                userLayers.Add(layerName);
            return 8 + userLayers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
    }

    public static class Physics
    {
        const float Gravity = -9.81f, Touching = 0.01f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static Collider[] Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider>()).ToArray();

        /// <summary>
        /// The default mask of -1 takes every layer, including the one Unity's default raycast mask
        /// leaves out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (var box in Colliders())
            {
                if ((layerMask & 1 << box.gameObject.layer) == 0 || Depth(box, origin, Vector3.zero).depth > 0)
                    continue;
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    var low = (box.Center[axis] - box.Half[axis] - origin[axis]) / direction[axis];
                    var high = (box.Center[axis] + box.Half[axis] - origin[axis]) / direction[axis];
                    near = Math.Max(near, Math.Min(low, high));
                    far = Math.Min(far, Math.Max(low, high));
                }
                if (near <= far)
                {
                    hitInfo = new RaycastHit { point = origin + direction * near, collider = box };
                    maxDistance = near;
                }
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius) =>
            Colliders().Any(box => Vector3.Distance(position, Closest(box, position)) <= radius);

        static Vector3 Closest(Collider box, Vector3 point)
        {
            for (int axis = 0; axis < 3; axis++)
                point[axis] = Mathf.Clamp(point[axis], box.Center[axis] - box.Half[axis], box.Center[axis] + box.Half[axis]);
            return point;
        }

        /// <summary>The axis of least overlap between a box and another box of half size half at center, and that overlap.</summary>
        static (int axis, float depth) Depth(Collider box, Vector3 center, Vector3 half)
        {
            var least = (axis: 0, depth: float.PositiveInfinity);
            for (int axis = 0; axis < 3; axis++)
            {
                var depth = box.Half[axis] + half[axis] - Math.Abs(center[axis] - box.Center[axis]);
                if (depth < least.depth)
                    least = (axis, depth);
            }
            return least;
        }

        /// <summary>Moves the bodies, then reports each contact and pushes bodies out of colliders that have none.</summary>
        internal static void Simulate(float deltaTime)
        {
            var live = Engine.Live();
            foreach (var body in live.SelectMany(g => g.components.OfType<Rigidbody>()))
            {
                if (body.useGravity)
                    body.linearVelocity.y += Gravity * deltaTime;
                body.position += body.linearVelocity * deltaTime;
            }
            foreach (var agent in live.SelectMany(g => g.components.OfType<AI.NavMeshAgent>()).Where(agent => agent.enabled))
                agent.Move(deltaTime);

            var boxes = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    var (bodyA, bodyB) = (a.GetComponent<Rigidbody>(), b.GetComponent<Rigidbody>());
                    if (bodyA == null && bodyB == null || Depth(a, b.Center, b.Half).depth < -Touching)
                        continue;
                    now.Add((a, b));
                    var first = !contacts.Contains((a, b));
                    // Triggers get only OnTriggerEnter in this stub; Unity also sends
                    // OnTriggerStay and exit messages for triggers and collisions, and this loop
                    // never sends any of those.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (first)
                        {
                            Engine.Send(a.gameObject, "OnTriggerEnter", b);
                            Engine.Send(b.gameObject, "OnTriggerEnter", a);
                        }
                        continue;
                    }
                    // Only a body against a collider without a body is separated; two overlapping
                    // bodies pass through each other here, whereas Unity pushes both apart.
                    if (bodyB == null)
                        PushOut(bodyA, a, b);
                    else if (bodyA == null)
                        PushOut(bodyB, b, a);
                    var message = first ? "OnCollisionEnter" : "OnCollisionStay";
                    Engine.Send(a.gameObject, message, new Collision { gameObject = b.gameObject });
                    Engine.Send(b.gameObject, message, new Collision { gameObject = a.gameObject });
                }
            contacts = now;
        }

        /// <summary>Pushes the body out of the other box the shortest way and stops its motion that way.</summary>
        static void PushOut(Rigidbody body, Collider own, Collider other)
        {
            var (axis, depth) = Depth(other, own.Center, own.Half);
            if (depth <= 0)
                return;
            var away = own.Center[axis] >= other.Center[axis] ? 1 : -1;
            var position = body.position;
            position[axis] += away * depth;
            body.position = position;
            if (body.linearVelocity[axis] * away < 0)
                body.linearVelocity[axis] = 0;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves toward destination on x and z at speed, each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;
        /// <summary>
        /// acceleration is never read: Move goes at full speed at once and straight at the
        /// destination, whereas Unity accelerates and follows a navmesh path.
        /// </summary>
        public float acceleration = 8f;

        internal void Move(float deltaTime)
        {
            var way = new Vector3(destination.x - transform.position.x, 0, destination.z - transform.position.z);
            var step = speed * deltaTime;
            transform.position += way.magnitude <= step ? way : way.normalized * step;
        }
    }
}
