using Fenratro.Data;

namespace Fenratro.Flow
{
    /// <summary>
    /// Changes the experience of the player's skill Id; Add goes through the skill's trait quicken.
    /// </summary>
    public class SetPlayerSkillEXP : FlowAction
    {
        public Method method;
        public int value;
        public string Id;

        public override Status GetValue()
        {
            CharacterInfoData player = Game.GameData.Character[GameConfig.Player];
            if (Id == null || !player.Skill.TryGetValue(Id, out SkillData skill))
                return Status.Error;
            if (method == Method.Add)
                player.AddSkillExp(Id, value);
            else
                skill.AddExp(Apply(method, skill.Exp, value) - skill.Exp);
            return Status.Success;
        }
    }
}
