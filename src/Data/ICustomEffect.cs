/*
 * Builds an effect of a given TEnum type from an array of text parts.
 */
namespace Fenratro.Data
{
    public interface ICustomEffect<TEnum>
    {
        ICustomEffect<TEnum> Create(TEnum type, string[] from);
    }
}
