// Stand-in for the Unity engine (UnityEngine): coroutines and yield instructions.
using System;
using System.Collections;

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
        bool isDone;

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
            isDone = true;
            onCompleted?.Invoke(this);
            onCompleted = null;
        }
    }

    // A routine and what it waits for: null (the next frame), WaitForEndOfFrame or WaitForSeconds.
    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal bool done;
        internal object wait;
        internal double resumeAt;
        internal int step;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) => (this.owner, this.routine) = (owner, routine);

        internal bool Ready => HostLoop.now >= resumeAt - 1e-5;

        internal void Advance()
        {
            step = HostLoop.inStep ? HostLoop.step : -1;
            try
            {
                done = done || !routine.MoveNext();
            }
            catch (Exception e)
            {
                HostLoop.Report(e);
                done = true;
            }
            wait = done ? null : routine.Current;
            resumeAt = HostLoop.now + ((wait as WaitForSeconds)?.seconds ?? 0);
        }
    }
}
