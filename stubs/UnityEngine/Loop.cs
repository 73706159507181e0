// Stand-in for Unity (not the engine): the frame loop, 2D trigger checks, coroutines and scene
// loading, in Unity's order, driven by the start (play/) one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The objects of the loaded scene.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frame;
        static double time; // scaled seconds, in double so that long runs keep coroutine waits exact

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double wake;
            public int frame;
        }

        /// <summary>Runs one frame: Start, then (unless paused) FixedUpdate and physics, Update,
        /// coroutines, LateUpdate, and a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics();
            }
            Broadcast("Update");
            routines.RemoveAll(r => !r.owner.gameObject.activeSelf);
            foreach (var routine in routines.ToList().Where(r => r.frame < frame && time >= r.wake - 0.0001))
                Resume(routine);
            Broadcast("LateUpdate");
            SceneManager.Apply();
        }

        /// <summary>Sends a message to every behaviour of the active objects.</summary>
        public static void Broadcast(string message)
        {
            foreach (var behaviour in Behaviours()) Send(behaviour, message);
        }

        internal static void Send(Component component, string message, params object[] args)
        {
            if (component.gameObject.activeSelf) Invoke(component, message, args);
        }

        /// <summary>Calls a method by name, private ones too; nothing when the type has none.</summary>
        internal static object Invoke(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Resume(routine);
        }

        internal static void Clear()
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Resume(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wake = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.frame = frame;
        }

        /// <summary>Bodies move by velocity; each pair of colliders that starts to overlap gets
        /// OnTriggerEnter2D once, on both sides.</summary>
        static void Physics()
        {
            var live = objects.Where(o => o.activeSelf).ToList();
            foreach (var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
            }
            var colliders = live.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector3 a = (Vector2)colliders[i].transform.position, b = (Vector2)colliders[j].transform.position;
                    if (Vector3.Distance(a, b) < colliders[i].radius + colliders[j].radius) now.Add((colliders[i], colliders[j]));
                }
            var entered = now.Except(touching).ToList();
            touching = now;
            foreach (var (a, b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        static void Enter(Collider2D collider, Collider2D other)
        {
            foreach (var behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, "OnTriggerEnter2D", other);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Host hook: the start registers each scene's builder under its build index.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        static int? pending;

        /// <summary>The build index of the loaded scene.</summary>
        public static int current { get; private set; } = -1;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void Apply()
        {
            if (pending is not int index) return;
            pending = null;
            current = index;
            Engine.Clear();
            scenes[index]();
        }
    }
}
