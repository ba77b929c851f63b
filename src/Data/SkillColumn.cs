namespace Fenratro.Data
{
    public enum SkillColumn
    {
        None,
    }
}
