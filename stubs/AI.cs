// Plain stand-in for Unity's navigation and animation (UnityEngine.AI.NavMeshAgent, Animator): no
// nav mesh, the agent walks straight on the ground; the animator only keeps its parameters. Lets the
// game's scripts run under .NET.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        Vector3? destination;

        public float speed = 3.5f;
        public Vector3 velocity { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            destination = null;
            return true;
        }

        /// <summary>
        /// Walks straight toward the destination at speed, keeping its own height.
        /// </summary>
        void Update()
        {
            if (destination == null || Time.deltaTime == 0f) return;
            Vector3 to = destination.Value - transform.position;
            to.y = 0f;
            Vector3 step = Vector3.ClampMagnitude(to, speed * Time.deltaTime);
            transform.position = transform.position + step;
            velocity = step / Time.deltaTime;
        }
    }
}

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public float speed = 1f;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
    }
}
