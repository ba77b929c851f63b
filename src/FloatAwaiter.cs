using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Fenratro
{
    /// <summary>
    /// Awaiter of AsyncTools.GetAwaiter: the continuation runs from a coroutine of the game's
    /// updater once the seconds have passed in game time.
    /// </summary>
    public class FloatAwaiter : INotifyCompletion
    {
        private readonly float seconds;

        public FloatAwaiter(float seconds)
        {
            this.seconds = seconds;
        }

        public bool IsCompleted => seconds <= 0;

        public void GetResult()
        {
        }

        public void OnCompleted(Action continuation)
        {
            Game.Updater.StartCoroutine(Wait(continuation));
        }

        public FloatAwaiter GetAwaiter()
        {
            return this;
        }

        private IEnumerator Wait(Action continuation)
        {
            yield return new WaitForSeconds(seconds);
            continuation();
        }
    }
}
