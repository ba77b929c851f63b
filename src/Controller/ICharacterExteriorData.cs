/*
 * An interface with no members, so implementing it requires nothing.
 */
namespace Fenratro.Controller
{
    public interface ICharacterExteriorData
    {
    }
}
