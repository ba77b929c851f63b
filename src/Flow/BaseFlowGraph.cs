using System;
using System.Collections.Generic;

namespace Fenratro.Flow
{
    public class BaseFlowGraph
    {
        public List<FlowNodeEntry> List { get; set; }
        public object GetValue()
        { throw new NotImplementedException(); }
        public T GetValue<T>()
        { throw new NotImplementedException(); }
        public void SetVariable(string name, object value)
        { throw new NotImplementedException(); }
    }
}
