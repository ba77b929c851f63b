/*
 * Holds per-frame callbacks; the first Add creates a GameObject whose Runner calls each one every
 * Update with Time.deltaTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fenratro.Components
{
    /// <summary>
    /// Callbacks run once a frame with the frame's seconds, by a behaviour made on first Add.
    /// </summary>
    public class UpdaterFrame
    {
        private readonly List<Action<float>> updates = new List<Action<float>>();
        private Runner runner;

        public void Add(Action<float> update)
        {
            // Adding a callback already in the list does nothing, so it never runs twice a frame.
            if (!updates.Contains(update))
                updates.Add(update);
            if (runner == null)
            {
                var go = new GameObject("UpdaterFrame");
                go.AddComponent<DontDestroyOnLoad>();
                runner = go.AddComponent<Runner>();
                runner.frame = this;
            }
        }

        public void Remove(Action<float> update)
        {
            updates.Remove(update);
        }

        private class Runner : MonoBehaviour
        {
            public UpdaterFrame frame;

            private void Update()
            {
                // Iterates a copy, so a callback may Add or Remove callbacks without breaking the
                // loop.
                foreach (var update in frame.updates.ToArray())
                    update(Time.deltaTime);
            }
        }
    }
}
