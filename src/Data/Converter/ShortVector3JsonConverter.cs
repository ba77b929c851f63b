/*
 * Inherits all of Vector3JsonConverter's behaviour unchanged, under its own type name.
 */
namespace Fenratro.Data.Converter
{
    public class ShortVector3JsonConverter : Vector3JsonConverter
    {
    }
}
