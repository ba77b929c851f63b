/*
 * A flow node that registers a FactionExit loss condition under WinLoseID for the chosen Faction.
 * It returns Error when there is no battle manager and Success once the condition is added.
 */
using Fenratro.Data;
using System.ComponentModel;

namespace Fenratro.Flow.Battle
{
    [System.Serializable]
    [Description("動作/增加失敗條件/陣營到達目標點")]
    public class BattleResultLoseFactionExit : BattleResultWinLose
    {
        [InputField("選擇陣營")]
        public Faction Faction;

        public override Status GetValue()
        {
            if (WuxiaBattleManager == null)
                return Status.Error;

            // The faction is passed as its integer value in text, so an enum value of 2 becomes
            // "2".
            WuxiaBattleManager.BattleWinLose.AddLoseNode(WinLoseID, WinLoseOption.FactionExit, ((int)Faction).ToString());

            return Status.Success;
        }

        public override string ToString()
        {
            // Faction values other than Player, Enemy and Teamofplayer get an empty label.
            switch (Faction)
            {
                case Faction.Player:
                    return "玩家陣營到達目標點失敗";
                case Faction.Enemy:
                    return "敵方AI陣營到達目標點失敗";
                case Faction.Teamofplayer:
                    return "玩家AI陣營到達目標點失敗";
                default:
                    return "";
            }
        }
    }
}
