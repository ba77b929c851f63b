/*
 * Turns a table cell of graph JSON into a BattleBehaviourGraph through BaseFlowGraph.FromJson.
 */
using FileHelpers;
using Fenratro.Flow;
using Fenratro.Flow.Battle;

namespace Fenratro.Data.Converter
{
    public class BattleBehaviourConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return BaseFlowGraph.FromJson<BattleBehaviourGraph>(from);
        }
    }
}
