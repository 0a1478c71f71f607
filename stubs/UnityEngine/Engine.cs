// Stand-in for the Unity engine's player loop, which can't be had here: it keeps the scene and runs
// one frame at a time the way the engine does, for a host that builds the scene and sends input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        const float fixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        // Scaled time since the scene started.
        internal static double time;
        internal static int frame;
        internal static bool quitting;
        static double fixedTime;

        internal sealed class Invoke
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal double next;
            internal readonly float rate;

            internal Invoke(MonoBehaviour owner, string method, double next, float rate)
            {
                this.owner = owner;
                this.method = method;
                this.next = next;
                this.rate = rate;
            }
        }

        /// <summary>
        /// Clears the scene for a new start, as loading the scene does.
        /// </summary>
        internal static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            keysDown.Clear();
            time = fixedTime = 0;
            frame = 0;
            quitting = false;
            Time.timeScale = 1f;
        }

        /// <summary>
        /// Runs one frame of the given length: Start, FixedUpdate steps with physics, Update,
        /// coroutines and invokes, then deferred destroys.
        /// </summary>
        internal static void Frame(float seconds)
        {
            frame++;
            time += seconds * Time.timeScale;
            List<Behaviour> live = behaviours.Where(b => b.isActiveAndEnabled).ToList();
            foreach (Behaviour b in live.Where(b => !b.started && b.isActiveAndEnabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            Time.deltaTime = fixedStep;
            while (fixedTime + fixedStep <= time + 1e-6)
            {
                fixedTime += fixedStep;
                foreach (Behaviour b in live.Where(b => b.started && b.isActiveAndEnabled))
                {
                    Send(b, "FixedUpdate");
                }
                foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList())
                {
                    Rigidbody body = o.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        o.transform.position = o.transform.position + body.velocity * fixedStep;
                    }
                }
            }
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledDeltaTime = seconds;
            foreach (Behaviour b in live.Where(b => b.started && b.isActiveAndEnabled))
            {
                Send(b, "Update");
            }
            foreach (MonoBehaviour mb in behaviours.OfType<MonoBehaviour>().ToList())
            {
                foreach (Coroutine c in mb.routines.ToList())
                {
                    if (mb.routines.Contains(c) && c.Ready)
                    {
                        c.Step(mb);
                    }
                }
            }
            foreach (Invoke i in invokes.ToList())
            {
                while (!i.owner.destroyed && i.rate > 0 && i.next <= time + 1e-6)
                {
                    i.next += i.rate;
                    Call(i.owner, i.owner.GetType().GetMethod(i.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                }
            }
            invokes.RemoveAll(i => i.owner.destroyed);
            foreach (Object o in destroyQueue.ToList())
            {
                Object.DestroyImmediate(o);
            }
            destroyQueue.Clear();
            keysDown.Clear();
        }

        /// <summary>
        /// Ends the scene as quitting does: OnDestroy on every object.
        /// </summary>
        internal static void Shutdown()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
            {
                Object.DestroyImmediate(o);
            }
        }

        /// <summary>
        /// Calls the behaviour's own method of that name, if it has one, as the engine's messages do.
        /// </summary>
        internal static void Send(Behaviour b, string message)
        {
            Call(b, b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null));
        }

        static void Call(Behaviour b, MethodInfo method)
        {
            try
            {
                method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        /// <summary>
        /// Prints a script's exception as the engine logs it; the frame goes on.
        /// </summary>
        internal static void Log(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
        }
    }
}
