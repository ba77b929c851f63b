using Newtonsoft.Json;

namespace Fenratro.Flow
{
    /// <summary>
    /// Base of the nodes whose value is a T.
    /// </summary>
    public abstract class FlowNode<T> : IFlowNode
    {
        [JsonIgnore]
        public BaseFlowGraph Graph { get; set; }

        public abstract T GetValue();

        object IFlowNode.GetValue() => GetValue();
    }
}
