namespace Fenratro.Flow
{
    /// <summary>
    /// Condition node: true when the graph variable named name holds the text value.
    /// </summary>
    public class CheckVariable : FlowNode<bool>
    {
        public string name;
        public string value;

        public override bool GetValue()
        {
            return Graph.GetVariable<object>(name)?.ToString() == value;
        }
    }
}
