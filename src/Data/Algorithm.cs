namespace Fenratro.Data
{
    public enum Algorithm
    {
        Multiplication,
    }
}
