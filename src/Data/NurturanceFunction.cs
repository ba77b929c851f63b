namespace Fenratro.Data
{
    public enum NurturanceFunction
    {
        Firend,
    }
}
