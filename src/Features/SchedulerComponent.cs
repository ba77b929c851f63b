using System;
using Fenratro.Components;
using Fenratro.Flow;
using UnityEngine;

namespace Fenratro.Features
{
    /// <summary>
    /// Runs a schedule file (a flow graph in JSON) one node at a time on the frame updater. A
    /// PlayAnimationAction that waits holds the next node for its clips' time.
    /// </summary>
    public class SchedulerComponent
    {
        public BaseFlowGraph graph;

        private readonly UpdaterFrame frame;
        private Action onEnd;
        private int index;
        private float wait;
        private bool complete;
        private string path;
        private bool paused;

        public SchedulerComponent(UpdaterFrame frame)
        {
            this.frame = frame;
        }

        public bool IsRunning { get; private set; }

        public void SetScheduler(string path)
        {
            SetScheduler(path, null);
        }

        /// <summary>
        /// A missing file logs an error and leaves an empty schedule, which ends as soon as it runs.
        /// </summary>
        public void SetScheduler(string path, Action onEnd)
        {
            Stop();
            this.path = path;
            this.onEnd = onEnd;
            index = 0;
            wait = 0;
            complete = false;

            var text = Game.Resource.Load<TextAsset>(path);
            if (text == null)
                Logger.LogError("找不到排程檔: " + path);
            graph = text == null ? new BaseFlowGraph() : BaseFlowGraph.FromJson<BaseFlowGraph>(text.text);
        }

        public void Execute()
        {
            Debug.Log($"[Schedule] {path} runs from step {index + 1} of {graph.List.Count}");
            IsRunning = true;
            paused = false;
            frame.Add(Tick);
            Tick(0);
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        /// <summary>
        /// Stops where it is; Execute goes on from there.
        /// </summary>
        public void Stop()
        {
            frame.Remove(Tick);
            IsRunning = false;
            paused = false;
        }

        /// <summary>
        /// Stops for good without the end callback.
        /// </summary>
        public void End()
        {
            Stop();
            complete = true;
        }

        public bool IsComplete()
        {
            return complete;
        }

        private void Tick(float deltaTime)
        {
            if (paused)
                return;
            wait -= deltaTime;
            while (IsRunning && !paused && wait <= 0)
            {
                if (index >= graph.List.Count)
                {
                    End();
                    Debug.Log($"[Schedule] {path} ends");
                    onEnd?.Invoke();
                    return;
                }
                wait += Run(graph.List[index++].Node);
            }
        }

        /// <summary>
        /// Runs the node's GetValue; returns the seconds to wait before the next node.
        /// </summary>
        private float Run(object node)
        {
            var flowNode = (IFlowNode)node;
            flowNode.Graph = graph;
            flowNode.GetValue();
            return node is PlayAnimationAction action ? action.Duration : 0;
        }
    }
}
