/*
 * Declares no members, so an instance carries no data.
 */
namespace Fenratro.Battle
{
    public class SkillTargetData
    {
    }
}
