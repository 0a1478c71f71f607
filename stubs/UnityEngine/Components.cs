// Stand-in for the Unity engine's camera, physics and animation components, which can't be had
// here: Camera, Rigidbody, Collider, Physics.Raycast and Animator, written from what src/ calls.
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    /// <summary>
    /// Each fixed step moves its object by velocity; there is no gravity or collision.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    /// <summary>
    /// A flat surface through its object's position, facing its up.
    /// </summary>
    public class Collider : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest hit on an active collider along the ray.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>() != null))
            {
                N.Vector3 normal = o.transform.rotation * new Vector3(0, 1, 0);
                float facing = N.Vector3.Dot(direction, normal);
                float distance = facing == 0 ? -1 : N.Vector3.Dot(o.transform.position - origin, normal) / facing;
                if (distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.point = origin + direction * distance;
                }
            }
            return nearest < float.PositiveInfinity;
        }
    }

    public class Animator : Behaviour
    {
        // Given by the scene, as the animator's controller does: state name to the bool parameter
        // that makes it current.
        internal Dictionary<string, string> states = new Dictionary<string, string>();
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(states.FirstOrDefault(s => GetBool(s.Value)).Key);
        }

        internal override Component Clone()
        {
            Animator copy = (Animator)base.Clone();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return name == state;
        }
    }
}
