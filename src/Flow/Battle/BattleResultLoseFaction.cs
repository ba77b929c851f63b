/*
 * A flow node that registers a FactionDefeat loss condition under WinLoseID for the chosen
 * Faction. It returns Error when there is no battle manager and Success once the condition is
 * added.
 */
using Fenratro.Data;
using System.ComponentModel;

namespace Fenratro.Flow.Battle
{
    [System.Serializable]
    [Description("動作/增加失敗條件/陣營全滅")]
    public class BattleResultLoseFaction : BattleResultWinLose
    {
        [InputField("選擇陣營")]
        public Faction Faction;

        public override Status GetValue()
        {
            if (WuxiaBattleManager == null)
                return Status.Error;

            // The faction is passed as its integer value in text, so an enum value of 1 becomes
            // "1".
            WuxiaBattleManager.BattleWinLose.AddLoseNode(WinLoseID, WinLoseOption.FactionDefeat, ((int)Faction).ToString());

            return Status.Success;
        }

        public override string ToString()
        {
            // Faction values other than Player, Enemy and Teamofplayer get an empty label.
            switch (Faction)
            {
                case Faction.Player:
                    return "玩家陣營全滅失敗";
                case Faction.Enemy:
                    return "敵方AI陣營全滅失敗";
                case Faction.Teamofplayer:
                    return "玩家AI陣營全滅失敗";
                default:
                    return "";
            }
        }
    }
}
