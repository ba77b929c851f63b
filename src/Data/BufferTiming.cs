using Fenratro.FSM.Battle;

namespace Fenratro.Data
{
    public enum BufferTiming
    {
        EndUnit,
    }
}
