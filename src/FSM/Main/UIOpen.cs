/*
 * State for plain UI screens: runs base enable, then calls NpcPause(true).
 */
using Fenratro.Data;

namespace Fenratro.FSM.Main
{
    /// <summary>
    /// 純開打ＵＩ狀態
    /// </summary>
    public class UIOpen : MainState
    {
        protected override void OnEnable()
        {
            base.OnEnable();
            NpcPause(true);
        }
    }
}
