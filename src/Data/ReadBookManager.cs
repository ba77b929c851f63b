/*
 * An empty class with no members or state.
 */
namespace Fenratro.Data
{
    public class ReadBookManager
    {
    }
}
