using Fenratro.Data;

namespace Fenratro.Flow
{
    /// <summary>
    /// Add or Assign teaches the player the mantra value; any other method forgets it.
    /// </summary>
    public class SetPlayerMantra : FlowAction
    {
        public Method method;
        public string value;

        public override Status GetValue()
        {
            if (Game.Data.Get<Mantra>(value) == null)
                return Status.Error;
            CharacterInfoData player = Game.GameData.Character[GameConfig.Player];
            if (method == Method.Add || method == Method.Assign)
                player.LearnMantra(value);
            else
                player.Mantra.Remove(value);
            return Status.Success;
        }
    }
}
