/*
 * Emotion kind enum whose only declared value is None.
 */
namespace Fenratro.Data
{
    public enum EmotionType
    {
        None,
    }
}
