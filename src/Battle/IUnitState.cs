/*
 * An interface with no members, used only as a marker type.
 */
namespace Fenratro.Battle
{
    public interface IUnitState
    {
    }
}
