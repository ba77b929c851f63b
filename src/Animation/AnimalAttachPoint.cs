namespace Fenratro.Animation
{
    /// <summary>
    /// Points of a model that effects attach to; a point is the descendant of the same name.
    /// </summary>
    public enum AnimalAttachPoint
    {
        None,
        Head,
    }
}
