/*
 * A flow node that registers a Turn loss condition under WinLoseID, passing Turn as text, so turn
 * 10 becomes "10". It returns Error when there is no battle manager.
 */
using Fenratro.Data;
using System.ComponentModel;

namespace Fenratro.Flow.Battle
{
    [System.Serializable]
    [Description("動作/增加失敗條件/到達回合數")]
    public class BattleResultLoseTurn : BattleResultWinLose
    {
        [InputField("第幾回合")]
        public int Turn;

        public override Status GetValue()
        {
            if (WuxiaBattleManager == null)
                return Status.Error;

            WuxiaBattleManager.BattleWinLose.AddLoseNode(WinLoseID, WinLoseOption.Turn, Turn.ToString());

            return Status.Success;
        }

        public override string ToString()
        {
            return "到達 : " + Turn + "回合數失敗";
        }
    }
}
