/*
 * Declares a manager class in Fenratro.Manager that has no fields or methods.
 */
namespace Fenratro.Manager
{
    public class ForgeManager
    {
    }
}
