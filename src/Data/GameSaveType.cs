namespace Fenratro.Data
{
    public enum GameSaveType
    {
        Auto,
    }
}
