/*
 * A flow node that deletes the loss condition registered under WinLoseID. It returns Error when
 * there is no battle manager and Success otherwise.
 */
using System.ComponentModel;

namespace Fenratro.Flow.Battle
{
    [System.Serializable]
    [Description("動作/移除失敗條件")]
    public class BattleResultLoseRemove : BattleResultWinLose
    {
        public override Status GetValue()
        {
            if (WuxiaBattleManager == null)
                return Status.Error;

            WuxiaBattleManager.BattleWinLose.RemoveLoseNode(WinLoseID);

            return Status.Success;
        }

        public override string ToString()
        {
            return $"移除失敗條件 : {WinLoseID}";
        }
    }
}
