namespace Fenratro.Flow.Battle
{
    public class BattleBehaviourGraph
    {
    }
}
