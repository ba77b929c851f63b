namespace Fenratro.Animation
{
    public enum AnimalAttachPoint
    {
        None,
    }
}
