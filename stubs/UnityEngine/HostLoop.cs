// Stand-in for the Unity engine (UnityEngine): the frame loop (HostLoop), Time, Application.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    // Step runs one frame: posted async continuations, Start, Update, tickers (tweens, scene loads), coroutines,
    // LateUpdate, end-of-frame coroutines, due destroys; then Time moves on.
    public static class HostLoop
    {
        sealed class LoopContext : SynchronizationContext
        {
            internal readonly ConcurrentQueue<(SendOrPostCallback d, object state)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));

            public override SynchronizationContext CreateCopy() => this;
        }

        static readonly LoopContext context = new LoopContext();
        internal static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Func<bool> tick, int step)> tickers = new List<(Func<bool>, int)>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        internal static double now;
        internal static int step;
        internal static bool inStep;

        internal static bool Installed { get; private set; }

        // Async continuations of the game's code are posted to the context and run inside Step, on the thread
        // calling Step.
        public static void Install()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Installed = true;
        }

        public static void Step(float seconds)
        {
            Install();
            inStep = true;
            step++;
            Time.deltaTime = seconds;
            try
            {
                for (int i = 0; i < 10000 && context.queue.TryDequeue(out var item); i++)
                {
                    Try(() => { item.d(item.state); return true; });
                }
                var starting = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var b in starting)
                {
                    b.startQueued = false;
                    if (!b.started && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        if (b.Send("Start") is IEnumerator routine && b is MonoBehaviour mb)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
                SendToAll("Update");
                foreach (var t in tickers.ToArray())
                {
                    if (t.step != step && Try(t.tick))
                    {
                        tickers.Remove(t);
                    }
                }
                AdvanceCoroutines(false);
                SendToAll("LateUpdate");
                AdvanceCoroutines(true);
                for (int round = 0; round < 100 && destroyQueue.Exists(d => d.due <= now + 1e-5); round++)
                {
                    var due = destroyQueue.FindAll(d => d.due <= now + 1e-5);
                    destroyQueue.RemoveAll(d => d.due <= now + 1e-5);
                    due.ForEach(d => d.obj.DestroyNow());
                }
            }
            finally
            {
                inStep = false;
                now += seconds;
            }
        }

        public static void Run(float seconds, float step)
        {
            for (double elapsed = 0; elapsed < seconds - 1e-6; elapsed += step)
            {
                Step(step);
            }
        }

        // Forgets every object (silently: no OnDisable/OnDestroy), every queue and the time; installs the context.
        public static void Reset()
        {
            foreach (var go in GameObject.all)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            GameObject.all.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            tickers.Clear();
            destroyQueue.Clear();
            context.queue.Clear();
            now = step = 0;
            Time.deltaTime = 0;
            SceneManagement.SceneManager.Reset();
            Install();
        }

        // Exceptions thrown by messages, coroutines, tickers and continuations are logged, as by the engine.
        internal static void Report(Exception e) => Debug.LogException(e);

        // Runs tick after Update on each frame from the next one on, until it returns true.
        internal static void AddTicker(Func<bool> tick) => tickers.Add((tick, inStep ? step : -1));

        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, now + t));

        static bool Try(Func<bool> f)
        {
            try
            {
                return f();
            }
            catch (Exception e)
            {
                Report(e);
                return true;
            }
        }

        // To every started, enabled behaviour of an active GameObject (as they were when the call began).
        static void SendToAll(string message)
        {
            var receivers = new List<Behaviour>();
            foreach (var go in GameObject.all)
            {
                if (go.activeInHierarchy)
                {
                    receivers.AddRange(go.GetComponents<Behaviour>());
                }
            }
            foreach (var b in receivers)
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    b.Send(message);
                }
            }
        }

        // Coroutines waiting for the end of the frame run in the end-of-frame pass, others once per frame.
        static void AdvanceCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (!c.done && (c.wait is WaitForEndOfFrame) == endOfFrame && (endOfFrame || c.step != step))
                {
                    if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                    {
                        c.done = true;
                    }
                    else if (c.Ready)
                    {
                        c.Advance();
                    }
                }
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        // Seconds of HostLoop time at the start of the frame.
        public static float realtimeSinceStartup => (float)HostLoop.now;
    }

    public static class Application
    {
        public static bool isPlaying => HostLoop.Installed;
    }
}
