/*
 * Win or lose conditions: None is zero, followed by the exit, defeat, destroy and turn kinds.
 */
namespace Fenratro.Data
{
    public enum WinLoseOption
    {
        None,
        CharacterExit,
        FactionExit,
        FactionDefeat,
        TargetDestroy,
        Turn,
    }
}
