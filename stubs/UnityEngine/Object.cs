// Stand-in for the Unity engine (UnityEngine), which can't be had here: the object model the
// scripts use (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour), written from
// what src/ calls. Engine.cs runs the frames; a host builds the scene with new GameObject(name),
// AddComponent and a transform parent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null and is false, as in the engine.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies the object with its children and components, places it and calls OnEnable on the
        /// copy's behaviours.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only OnEnable is sent to the copy, and Attach likewise sends only OnEnable; Unity
            // also calls Awake first, which this stub never sends.
            copy.Enter();
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
            {
                obj.Remove();
            }
        }

        internal virtual void Remove()
        {
            // Destroying a component only marks it: it stays in its object's list, and a behaviour
            // gets no OnDestroy and keeps getting frames. Unity removes the component and calls
            // OnDestroy.
            destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        // A prefab is kept outside the scene: never found, never updated, only copied.
        internal bool prefab;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = AddComponent<Transform>();
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeInHierarchy
        {
            get { return !prefab && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Attach((Component)Activator.CreateInstance(componentType));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default;
            }
            return transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        public void SetActive(bool value)
        {
            List<Behaviour> tree = Behaviours();
            List<bool> was = tree.Select(b => b.isActiveAndEnabled).ToList();
            activeSelf = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (was[i] != tree[i].isActiveAndEnabled)
                {
                    Engine.Send(tree[i], value ? "OnEnable" : "OnDisable");
                    if (!value && tree[i] is MonoBehaviour mb)
                    {
                        // A deactivated object's coroutines stop, as in the engine.
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (!prefab && component is Behaviour b)
            {
                Engine.behaviours.Add(b);
                if (b.isActiveAndEnabled)
                {
                    Engine.Send(b, "OnEnable");
                }
            }
            return component;
        }

        /// <summary>
        /// The behaviours of this object and all below it, in the order they were added.
        /// </summary>
        internal List<Behaviour> Behaviours()
        {
            List<Behaviour> list = components.OfType<Behaviour>().ToList();
            foreach (Transform child in transform.children)
            {
                list.AddRange(child.gameObject.Behaviours());
            }
            return list;
        }

        // Builds an unplaced copy outside the scene; Enter puts it in.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name, true) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Clone());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void Enter()
        {
            Enter(this);
            foreach (Behaviour b in Behaviours().Where(b => b.isActiveAndEnabled))
            {
                Engine.Send(b, "OnEnable");
            }
        }

        static void Enter(GameObject o)
        {
            o.prefab = false;
            Engine.objects.Add(o);
            Engine.behaviours.AddRange(o.components.OfType<Behaviour>());
            foreach (Transform child in o.transform.children)
            {
                Enter(child.gameObject);
            }
        }

        internal override void Remove()
        {
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Remove();
            }
            foreach (Behaviour b in components.OfType<Behaviour>())
            {
                Engine.Send(b, "OnDestroy");
                (b as MonoBehaviour)?.StopAllCoroutines();
                Engine.behaviours.Remove(b);
            }
            components.ForEach(c => c.destroyed = true);
            transform.SetParent(null);
            Engine.objects.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        // Copies the field values; the copy belongs to no object yet.
        internal virtual Component Clone()
        {
            // Fields that refer to objects or components still point at the same ones, whereas
            // Unity's Instantiate points references inside the copied hierarchy at the copies.
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// Position and rotation relative to the parent (no scale); position and rotation are world
    /// values.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : parent.rotation.Inverse() * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        /// <summary>
        /// Keeps the world position and rotation.
        /// </summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool started;

        public bool enabled
        {
            get { return on; }
            set
            {
                bool was = isActiveAndEnabled;
                on = value;
                if (was != isActiveAndEnabled)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return on && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine up to its first yield at once; the frame step resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive object; this stub starts it
            // anyway.
            Coroutine c = new Coroutine(routine);
            routines.Add(c);
            c.Step(this);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke(this, methodName, Engine.time + time, repeatRate));
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.routines = new List<Coroutine>();
            return copy;
        }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator body;
        double resumeAt;
        int frame;

        internal Coroutine(IEnumerator body)
        {
            this.body = body;
        }

        // WaitForSeconds waits scaled time; anything else waits one frame.
        internal bool Ready
        {
            get { return Engine.frame > frame && Engine.time >= resumeAt - 1e-6; }
        }

        internal void Step(MonoBehaviour owner)
        {
            bool more = false;
            try
            {
                more = body.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Log(e);
            }
            if (!more)
            {
                owner.routines.Remove(this);
                return;
            }
            frame = Engine.frame;
            // A yielded Coroutine or IEnumerator therefore does not wait for that routine to end,
            // as it would in Unity.
            resumeAt = Engine.time + (body.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }
}
