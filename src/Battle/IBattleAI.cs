/*
 * Declares no members; it only marks the types that implement it.
 */
namespace Fenratro.Battle
{
    public interface IBattleAI
    {
    }
}
