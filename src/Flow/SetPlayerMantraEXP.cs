using Fenratro.Data;

namespace Fenratro.Flow
{
    /// <summary>
    /// Changes the experience of the player's mantra Id; Add goes through the trait quicken.
    /// </summary>
    public class SetPlayerMantraEXP : FlowAction
    {
        public Method method;
        public int value;
        public string Id;

        public override Status GetValue()
        {
            CharacterInfoData player = Game.GameData.Character[GameConfig.Player];
            if (Id == null || !player.Mantra.TryGetValue(Id, out MantraData mantra))
                return Status.Error;
            if (method == Method.Add)
                player.AddMantraExp(Id, value);
            else
                mantra.AddExp(Apply(method, mantra.Exp, value) - mantra.Exp);
            return Status.Success;
        }
    }
}
