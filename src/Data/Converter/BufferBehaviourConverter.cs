/*
 * Turns a table cell of graph JSON into a BufferBehaviourGraph through BaseFlowGraph.FromJson.
 */
using FileHelpers;
using Fenratro.Flow;
using Fenratro.Flow.Battle;

namespace Fenratro.Data.Converter
{
    public class BufferBehaviourConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return BaseFlowGraph.FromJson<BufferBehaviourGraph>(from);
        }
    }
}
