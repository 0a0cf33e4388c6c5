// Stand-in for the Unity engine: the player loop. It is not a Unity API: the start and the tests
// drive it to load a scene, step frames of game time without real waiting, click at a point and
// send the app to the background. Unity sends its messages (Awake, Start, Update,
// OnApplicationQuit, OnApplicationPause) by name, private methods included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>Game time of one frame at time scale 1.</summary>
        public const float frameTime = 0.05f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Pending> coroutines = new List<Pending>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string sceneToLoad;

        internal static bool mouseDown;
        internal static Vector3 mousePosition;

        public static string sceneName { get; private set; }

        /// <summary>False once Application.Quit has run.</summary>
        public static bool running { get; private set; }

        internal sealed class Pending
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly IEnumerator routine;
            internal float time;

            internal Pending(MonoBehaviour owner, string method, IEnumerator routine, float time)
            {
                this.owner = owner;
                this.method = method;
                this.routine = routine;
                this.time = time;
            }
        }

        /// <summary>Registers the builder that creates a scene's objects when it loads.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>A new run, as a new start of the app: everything left from a run before goes.</summary>
        public static void Start(string scene)
        {
            foreach (GameObject go in objects.ToArray())
                go.DestroyNow();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Time.timeScale = 1f;
            Time.time = 0f;
            Social.Active = null;
            running = true;
            sceneToLoad = scene;
            Frame();
        }

        internal static void LoadScene(string scene)
        {
            sceneToLoad = scene;
        }

        /// <summary>Runs frames for the given seconds of real time; game time moves by the time scale.</summary>
        public static void Step(float seconds)
        {
            for (float t = 0f; t < seconds && running; t += frameTime)
                Frame();
        }

        /// <summary>
        /// Runs frames until the game waits for the player: nothing is due to start, no invoke or
        /// coroutine is pending, or time is stopped. Gives up after maxSeconds of game time.
        /// </summary>
        public static void RunUntilIdle(float maxSeconds = 600f)
        {
            float end = Time.time + maxSeconds;
            do
            {
                Frame();
            }
            while (running && Time.time < end && (sceneToLoad != null || Behaviours().Any(b => !b.started && b.gameObject.activeInHierarchy)
                   || (Time.timeScale > 0f && (invokes.Count > 0 || coroutines.Count > 0))));
        }

        /// <summary>Presses the left button at a screen point for one frame.</summary>
        public static void Click(Vector3 point)
        {
            mousePosition = point;
            mouseDown = true;
            Frame();
            mouseDown = false;
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                Send(behaviour, "OnApplicationPause", paused);
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                Send(behaviour, "OnApplicationQuit");
            running = false;
        }

        public static void Frame()
        {
            Time.time += frameTime * Time.timeScale;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                if (behaviour.destroyed)
                    continue;
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
                if (!behaviour.destroyed)
                    Send(behaviour, "Update");
            foreach (Pending due in invokes.Where(p => p.time <= Time.time).OrderBy(p => p.time).ToArray())
            {
                if (invokes.Remove(due) && !due.owner.destroyed)
                    Send(due.owner, due.method);
            }
            foreach (Pending due in coroutines.Where(p => p.time <= Time.time).ToArray())
            {
                coroutines.Remove(due);
                if (!due.owner.destroyed)
                    Resume(due);
            }
            foreach (GameObject go in destroyQueue.ToArray())
                go.DestroyNow();
            destroyQueue.Clear();
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in objects.Where(o => !Root(o).kept).ToArray())
                    go.DestroyNow();
                invokes.RemoveAll(p => p.owner.destroyed);
                coroutines.RemoveAll(p => p.owner.destroyed);
                sceneName = scene;
                scenes[scene]();
            }
        }

        internal static void Resume(Pending pending)
        {
            bool more;
            try
            {
                more = pending.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return;
            }
            if (more)
            {
                WaitForSeconds wait = pending.routine.Current as WaitForSeconds;
                pending.time = Time.time + (wait == null ? 0f : wait.seconds);
                coroutines.Add(pending);
            }
        }

        /// <summary>Calls the named method if the behaviour has it; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                args.Select(a => a.GetType()).ToArray(), null);
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static GameObject Root(GameObject go)
        {
            return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }
    }
}
