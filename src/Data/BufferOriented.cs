namespace Fenratro.Data
{
    public enum BufferOriented
    {
        None,
    }
}
