/*
 * A flow node that registers a CharacterExit loss condition for the unit named by TargetID under
 * WinLoseID. It returns Error when there is no battle manager and Success otherwise.
 */
using Fenratro.Data;
using System.ComponentModel;

namespace Fenratro.Flow.Battle
{
    [System.Serializable]
    [Description("動作/增加失敗條件/角色到達目標點")]
    public class BattleResultLoseCharacterExit : BattleResultWinLose
    {
        [InputField("目標ID")]
        public string TargetID;

        public override Status GetValue()
        {
            if (WuxiaBattleManager == null)
                return Status.Error;

            WuxiaBattleManager.BattleWinLose.AddLoseNode(WinLoseID, WinLoseOption.CharacterExit, TargetID);

            return Status.Success;
        }

        public override string ToString()
        {
            return "目標 : " + TargetID + "到達目標點失敗";
        }
    }
}
