/*
 * Two keys: Cancel has value zero and Submit value one.
 */
namespace Fenratro.Controller
{
    public enum Key
    {
        Cancel,
        Submit,
    }
}
