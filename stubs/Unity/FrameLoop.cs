// Stand-in for Unity's player loop and UnityEngine.Time. Not an engine: the host and the tests call
// FrameLoop.Step / Run to play frames of simulated time (a 3-minute scene runs in a moment). A frame:
// Start of new behaviours, FixedUpdate per fixed step, Update, coroutines, LateUpdate, end of frame
// (WaitForEndOfFrame, then the destruction of destroyed objects).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble;

        public static float time => (float)timeAsDouble;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub; Unity lets scripts set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;
        /// <summary>
        /// Same simulated clock as time here, whereas Unity's realtimeSinceStartup counts real
        /// seconds since the player started.
        /// </summary>
        public static float realtimeSinceStartup => (float)timeAsDouble;
        public static int frameCount { get; internal set; }
    }

    public static class FrameLoop
    {
        public const float DefaultDeltaTime = 0.02f;

        // simulated times this close count as reached
        internal const double TimeTolerance = 1e-5;

        private static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> Starts = new List<MonoBehaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, double time)> Destroys = new List<(Object, double)>();
        private static double _fixedTime;

        internal static IEnumerable<GameObject> Live => Objects;
        internal static void Register(GameObject gameObject) => Objects.Add(gameObject);
        internal static void Unregister(GameObject gameObject) => Objects.Remove(gameObject);
        internal static void ScheduleStart(MonoBehaviour behaviour) => Starts.Add(behaviour);
        internal static void AddCoroutine(Coroutine coroutine) => Coroutines.Add(coroutine);
        internal static void ScheduleDestroy(Object obj, float delay) => Destroys.Add((obj, Time.timeAsDouble + delay));

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (var coroutine in Coroutines.Where(match).ToList())
            {
                coroutine.Stop();
            }
        }

        // Plays one frame of deltaTime simulated seconds.
        public static void Step(float deltaTime = DefaultDeltaTime)
        {
            Time.frameCount++;
            Time.timeAsDouble += deltaTime;

            var starting = Starts.ToList();
            Starts.Clear();
            foreach (var behaviour in starting)
            {
                behaviour.RunStart();
            }

            while (_fixedTime + Time.fixedDeltaTime <= Time.timeAsDouble + TimeTolerance)
            {
                _fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                // Time.time keeps the frame's time during these calls in this stub, whereas Unity
                // reports fixedTime when read inside FixedUpdate.
                Send("FixedUpdate");
            }

            Time.deltaTime = deltaTime;
            Send("Update");
            ResumeCoroutines(Coroutine.Wait.Frame, Coroutine.Wait.Seconds);
            Send("LateUpdate");
            ResumeCoroutines(Coroutine.Wait.EndOfFrame);

            var due = Destroys.Where(d => d.time <= Time.timeAsDouble + TimeTolerance).ToList();
            Destroys.RemoveAll(due.Contains);
            foreach (var (obj, _) in due)
            {
                obj.DestroyNow();
            }
        }

        // Plays frames until the given simulated seconds have passed.
        public static void Run(float seconds, float deltaTime = DefaultDeltaTime)
        {
            double end = Time.timeAsDouble + seconds - TimeTolerance;
            while (Time.timeAsDouble < end)
            {
                Step(deltaTime);
            }
        }

        // Destroys every object and sets simulated time back to zero, for a new scene.
        public static void Reset()
        {
            foreach (var gameObject in Objects.Where(o => o.transform.parent == null).ToList())
            {
                gameObject.DestroyNow();
            }

            Objects.Clear();
            Starts.Clear();
            Coroutines.Clear();
            Destroys.Clear();
            Time.timeAsDouble = 0;
            _fixedTime = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0f;
        }

        private static void Send(string message)
        {
            foreach (var behaviour in Objects.ToList().SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList())
            {
                if (behaviour.Started && !behaviour.IsDestroyed && behaviour.isActiveAndEnabled)
                {
                    behaviour.Send(message);
                }
            }
        }

        private static void ResumeCoroutines(params Coroutine.Wait[] waits)
        {
            foreach (var coroutine in Coroutines.ToList())
            {
                if (!coroutine.Done && waits.Contains(coroutine.Waiting) && coroutine.IsDue())
                {
                    coroutine.Advance();
                }
            }

            Coroutines.RemoveAll(c => c.Done);
        }
    }
}
