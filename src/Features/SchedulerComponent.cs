using System;
using Fenratro.Flow;

namespace Fenratro.Features
{
    public class SchedulerComponent
    {
        public BaseFlowGraph graph;
        public void SetScheduler(string path)
        { throw new NotImplementedException(); }
        public void SetScheduler(string path, Action onEnd)
        { throw new NotImplementedException(); }
        public void Execute()
        { throw new NotImplementedException(); }
        public void Pause()
        { throw new NotImplementedException(); }
        public void Resume()
        { throw new NotImplementedException(); }
        public void Stop()
        { throw new NotImplementedException(); }
        public void End()
        { throw new NotImplementedException(); }
        public bool IsComplete()
        { throw new NotImplementedException(); }
    }
}
