namespace Fenratro.Data
{
    public class SkillData : TableData<Skill>
    {
    }
}
