/*
 * Runs queued CreateInfo steps one at a time, in the order they were added. There are two drivers
 * that share the queue and IsFinished. AddCreator starts the async Execute loop when idle; that
 * loop awaits each CreateModel, raises Updated with 1 after each success and raises Completed once
 * the queue is empty. Update, if polled each frame, instead dequeues one step, calls StartCreate,
 * and waits for that step's isDone before taking the next.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Fenratro.Creator
{
    public class GameWorldCreator
    {
        /// <summary>
        /// Starts true, so the first AddCreator call starts the loop.
        /// </summary>
        public bool IsFinished { get; private set; } = true;
        public CreateInfo Current => current;
        public int Count => preLoadQueue.Count;

        private Queue<CreateInfo> preLoadQueue = new Queue<CreateInfo>();
        private CreateInfo current = null;

        private Action<int> _updated;
        public event Action<int> Updated
        {
            add { _updated += value; }
            remove { _updated -= value; }
        }

        private Action _completed;
        public event Action Completed
        {
            add { _completed += value; }
            remove { _completed -= value; }
        }

        private float start = 0f;
        private float end = 0f;

        public void AddCreator(CreateInfo info)
        {
            preLoadQueue.Enqueue(info);
            Logger.Log("Add " + info.GetType().Name);
            if (IsFinished)
            {
                Execute();
            }
        }

        /// <summary>
        /// An exception in one step is logged and the loop goes on, so later steps still run.
        /// Updated is not raised for the failed step. Items added while the loop runs are picked up
        /// by the same loop, because IsFinished is false.
        /// </summary>
        private async void Execute()
        {
            this.IsFinished = false;
            while (preLoadQueue.Count > 0)
            {
                try
                {
                    CreateInfo item = preLoadQueue.Dequeue();
                    Logger.Log("Load " + item.GetType().Name);
                    await item.CreateModel();
                    _updated?.Invoke(1);
                }
                catch(Exception e)
                {
                    Logger.LogError(e);
                }

            }
            this.IsFinished = true;
            _completed?.Invoke();
        }

        public void Update()
        {
            // When no step is active, Update starts the next one or, if the queue is empty,
            // finishes.
            if (current == null)
            {
                if (preLoadQueue.Count > 0)
                {
                    IsFinished = false;
                    current = preLoadQueue.Dequeue();
                    Logger.Log(current.GetType().Name);
                    current.StartCreate();
                }
                else
                {
                    // Completed fires once per change from busy to idle, not on every idle frame.
                    if (!IsFinished)
                    {
                        IsFinished = true;
                        _completed?.Invoke();
                    }
                }
            }
            else
            {
                // A step that never sets isDone stays in current, and the queue behind it never
                // advances.
                if (current.isDone)
                {
                    current = null;
                }
            }
        }
    }
}
