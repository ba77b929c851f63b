namespace Fenratro.Data
{
    public enum Element
    {
        None,
    }
}
