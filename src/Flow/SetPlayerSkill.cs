using Fenratro.Data;

namespace Fenratro.Flow
{
    /// <summary>
    /// Add or Assign teaches the player the skill value; any other method forgets it.
    /// </summary>
    public class SetPlayerSkill : FlowAction
    {
        public Method method;
        public string value;

        public override Status GetValue()
        {
            if (Game.Data.Get<Skill>(value) == null)
                return Status.Error;
            CharacterInfoData player = Game.GameData.Character[GameConfig.Player];
            if (method == Method.Add || method == Method.Assign)
                player.LearnSkill(value, false, false);
            else
                player.Skill.Remove(value);
            return Status.Success;
        }
    }
}
