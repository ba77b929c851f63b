// Stand-in for the Unity engine (UnityEngine): coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Resumes in the same frame, after LateUpdate.
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> onCompleted;

        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        // A handler added after completion runs at once, as in Unity.
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value?.Invoke(this);
                }
                onCompleted += isDone ? null : value;
            }
            remove => onCompleted -= value;
        }

        internal void Complete()
        {
            (isDone, progress) = (true, 1);
            onCompleted?.Invoke(this);
            onCompleted = null;
        }
    }

    // A stack of IEnumerators (a yielded IEnumerator runs as a sub-routine) and what the top one waits for.
    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal bool done;
        internal object wait;
        internal double resumeAt;
        internal int step;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready => wait switch
        {
            WaitForSeconds => HostLoop.now >= resumeAt - 1e-5,
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            _ => true,
        };

        internal void Advance()
        {
            step = HostLoop.inStep ? HostLoop.step : -1;
            wait = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more = false;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    HostLoop.Report(e);
                    stack.Clear();
                }
                if (!more)
                {
                    stack.TryPop(out _);
                }
                else if (top.Current is IEnumerator sub)
                {
                    stack.Push(sub);
                }
                else
                {
                    wait = top.Current;
                    resumeAt = HostLoop.now + ((wait as WaitForSeconds)?.seconds ?? 0);
                    return;
                }
            }
            done = true;
        }
    }
}
