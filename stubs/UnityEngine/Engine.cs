// Stands in for the Unity player loop: the host's part, which Unity's engine does and a scene starts.
// Engine.Frame() runs one frame, Engine.Run(seconds) runs frames for that much game time, Engine.Clear() empties the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeTime;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static int frameCount;

        public static void Frame()
        {
            frameCount++;
            // Every frame advances game time by exactly fixedDeltaTime and runs FixedUpdate once,
            // and timeScale is never read. In Unity, deltaTime follows real frame time,
            // FixedUpdate can run zero or several times in a frame, and timeScale slows or stops
            // game time.
            Time.deltaTime = Time.fixedDeltaTime;
            Time.time += Time.deltaTime;
            MonoBehaviour[] behaviours = objects.ToArray().SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
            // Awake waits for the start of the next Frame, even for a behaviour added or
            // instantiated in the middle of a frame; Unity calls Awake as soon as such a behaviour
            // is created on an active object.
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.awoken && !b.started && Live(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            Phase(behaviours, "FixedUpdate");
            Triggers();
            Phase(behaviours, "Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner is not null && (routine.owner == null || !routine.owner.gameObject.activeInHierarchy))
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frameCount && Time.time >= routine.wakeTime)
                {
                    routines.Remove(routine);
                    Step(routine);
                }
            }
            Phase(behaviours, "LateUpdate");
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        // Destroys every object and starts the host afresh: no routines, game time 0, no player prefs in memory.
        public static void Clear()
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray())
            {
                Object.DestroyImmediate(go);
            }
            routines.Clear();
            touching.Clear();
            PlayerPrefs.values.Clear();
            Time.time = 0;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        // Calls the action on the next frame, as an SDK's callback arrives.
        internal static void Later(Action action)
        {
            StartRoutine(null, After(action));
        }

        private static IEnumerator After(Action action)
        {
            yield return null;
            action();
        }

        private static void Step(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.wakeTime = Time.time + (wait != null ? wait.seconds : 0);
                routine.frame = frameCount;
                routines.Add(routine);
            }
        }

        internal static IEnumerable<SphereCollider> Colliders()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<SphereCollider>().Where(c => c.enabled).ToArray();
        }

        // OnTriggerEnter goes to the trigger's object when an enabled trigger starts to overlap another collider.
        private static void Triggers()
        {
            // Only enabled SphereColliders are tested, by centre distance against the sum of their
            // radii, and only OnTriggerEnter is sent, to the trigger's own object. Unity also
            // sends OnTriggerStay and OnTriggerExit, delivers Enter to both objects, and needs a
            // Rigidbody on one of them.
            SphereCollider[] colliders = Colliders().ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (SphereCollider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (SphereCollider other in colliders)
                {
                    float reach = trigger.radius + other.radius;
                    if (trigger.enabled && other.gameObject != trigger.gameObject && (other.transform.position - trigger.transform.position).sqrMagnitude <= reach * reach)
                    {
                        now.Add((trigger, other));
                        if (!touching.Contains((trigger, other)))
                        {
                            foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToArray().Where(Live))
                            {
                                Send(b, "OnTriggerEnter", other);
                            }
                        }
                    }
                }
            }
            touching = now;
        }

        private static bool Live(MonoBehaviour b)
        {
            return b != null && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void Phase(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Live(b)))
            {
                Send(b, message);
            }
        }

        // Unity calls its messages, private ones too, by name.
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (target is MonoBehaviour && method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }
}
