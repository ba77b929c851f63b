namespace Fenratro.Data
{
    public enum WeatherType
    {
        Sunny,
        Cloudy,
        Rainy,
    }
}
