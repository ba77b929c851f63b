/*
 * A flow node that registers a TargetDestroy loss condition for TargetID under WinLoseID. It
 * returns Error when there is no battle manager and Success once the condition is added.
 */
using Fenratro.Data;
using System.ComponentModel;

namespace Fenratro.Flow.Battle
{
    [System.Serializable]
    [Description("動作/增加失敗條件/目標死亡")]
    public class BattleResultLoseTargetDestroy : BattleResultWinLose
    {
        [InputField("目標ID")]
        public string TargetID;

        public override Status GetValue()
        {
            if (WuxiaBattleManager == null)
                return Status.Error;

            WuxiaBattleManager.BattleWinLose.AddLoseNode(WinLoseID, WinLoseOption.TargetDestroy, TargetID);

            return Status.Success;
        }

        public override string ToString()
        {
            return "目標 : " + TargetID + "死亡失敗";
        }
    }
}
