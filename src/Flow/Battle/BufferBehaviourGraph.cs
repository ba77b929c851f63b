namespace Fenratro.Flow.Battle
{
    public class BufferBehaviourGraph
    {
    }
}
