using Fenratro.Events;

namespace Fenratro.Animation
{
    public class BattleMoveEventNode
    {
        public enum MoveTo
        {
            None,
        }
        public enum FaceTo
        {
            None,
        }
    }
}
