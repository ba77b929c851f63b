/*
 * A battle outcome, with None meaning neither a win nor a loss.
 */
namespace Fenratro.Battle
{
    public enum WinLoseType
    {
        None,
        Win,
        Lose,
    }
}
