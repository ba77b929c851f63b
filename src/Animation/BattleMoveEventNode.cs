namespace Fenratro.Animation
{
    /// <summary>
    /// Where a battle move event takes the actor and which way it turns it.
    /// </summary>
    public class BattleMoveEventNode
    {
        public enum MoveTo
        {
            None,
            Target,
            Origin,
        }

        public enum FaceTo
        {
            None,
            Target,
            Origin,
        }
    }
}
