using FileHelpers;
using Fenratro.Flow;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// The cell is the graph JSON (see BaseFlowGraph).
    /// </summary>
    public class BaseFlowGraphConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return BaseFlowGraph.FromJson<BaseFlowGraph>(from);
        }
    }
}
