/*
 * Result of an action node: Success, or Error on bad input.
 */
namespace Fenratro.Flow
{
    public enum Status
    {
        Success,
        Error,
    }
}
