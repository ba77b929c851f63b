namespace Fenratro.Data
{
    /// <summary>
    /// Autosaves and the player's own saves have their own 20 slots.
    /// </summary>
    public enum GameSaveType
    {
        Auto,
        Manual,
    }
}
