using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Fenratro
{
    /// <summary>
    /// Awaiter of AsyncTools.GetAwaiter: the continuation runs from a coroutine once the seconds
    /// have passed in game time.
    /// </summary>
    public class FloatAwaiter : INotifyCompletion
    {
        private static Runner runner;
        private readonly float seconds;
        private bool completed;

        public FloatAwaiter(float seconds)
        {
            this.seconds = seconds;
        }

        public bool IsCompleted => completed || seconds <= 0;

        public void GetResult()
        {
        }

        public void OnCompleted(Action continuation)
        {
            if (runner == null)
                runner = new GameObject("AsyncTools").AddComponent<Runner>();
            runner.StartCoroutine(Wait(continuation));
        }

        public FloatAwaiter GetAwaiter()
        {
            return this;
        }

        private IEnumerator Wait(Action continuation)
        {
            yield return new WaitForSeconds(seconds);
            completed = true;
            continuation();
        }

        private class Runner : MonoBehaviour
        {
        }
    }
}
