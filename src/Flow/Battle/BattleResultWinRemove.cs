/*
 * A flow node that deletes the win condition registered under WinLoseID. It returns Error when
 * there is no battle manager and Success otherwise.
 */
using System.ComponentModel;

namespace Fenratro.Flow.Battle
{
    [System.Serializable]
    [Description("動作/移除勝利條件")]
    public class BattleResultWinRemove : BattleResultWinLose
    {
        public override Status GetValue()
        {
            if (WuxiaBattleManager == null)
                return Status.Error;

            WuxiaBattleManager.BattleWinLose.RemoveWinNode(WinLoseID);

            return Status.Success;
        }

        public override string ToString()
        {
            return $"移除勝利條件 : {WinLoseID}";
        }
    }
}
