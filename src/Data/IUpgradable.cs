/*
 * Marker interface that declares no members.
 */
namespace Fenratro.Data
{
    public interface IUpgradable
    {
    }
}
