namespace Fenratro.Data
{
    public enum TimeType
    {
        Day,
    }
}
