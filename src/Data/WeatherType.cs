/*
 * Weather values: Sunny is zero and Rainy is one.
 */
namespace Fenratro.Data
{
    public enum WeatherType
    {
        Sunny,
        Rainy,
    }
}
