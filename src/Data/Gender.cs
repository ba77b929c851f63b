/*
 * Gender values: Male is zero and Female is one.
 */
namespace Fenratro.Data
{
    public enum Gender
    {
        Male,
        Female,
    }
}
