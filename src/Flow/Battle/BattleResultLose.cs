/*
 * A flow node that, when evaluated, registers an immediate-loss condition under WinLoseID with
 * WinLoseOption.None and no argument. It returns Error when no battle manager is available.
 */
using Fenratro.Data;
using System.ComponentModel;

namespace Fenratro.Flow.Battle
{
    [System.Serializable]
    [Description("動作/增加失敗條件/直接失敗")]
    public class BattleResultLose : BattleResultWinLose
    {
        public override Status GetValue()
        {
            if (WuxiaBattleManager == null)
                return Status.Error;

            WuxiaBattleManager.BattleWinLose.AddLoseNode(WinLoseID, WinLoseOption.None);

            return Status.Success;
        }

        public override string ToString()
        {
            return "直接失敗";
        }
    }
}
