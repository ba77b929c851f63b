/*
 * Names the stages of a round; RoundManager starts new games at Begin.
 */
namespace Fenratro.Manager
{
    public enum TimeStage
    {
        Default,
        Begin,
        Force,
        Free,
        End,
    }
}
