namespace Fenratro.Data
{
    /// <summary>
    /// The columns a learned skill can be equipped in; None is not equipped.
    /// </summary>
    public enum SkillColumn
    {
        None,
        Column1,
        Column2,
        Column3,
        Column4,
        Column5,
    }
}
