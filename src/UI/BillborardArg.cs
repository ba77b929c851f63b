using Fenratro.Battle;

namespace Fenratro.UI
{
    /// <summary>
    /// A message shown over a battle unit: a change of HP with its kind, or a text.
    /// </summary>
    public class BillborardArg
    {
        public WuxiaUnit Unit;
        public MessageType Type;
        public int Value;
        public string Text;
    }
}
