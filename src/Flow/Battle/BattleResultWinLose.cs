using System;
using Fenratro.Battle;

namespace Fenratro.Flow.Battle
{
    public class BattleResultWinLose
    {
        public string WinLoseID;
        public WuxiaBattleManager WuxiaBattleManager { get; set; }
        public virtual Status GetValue()
        { throw new NotImplementedException(); }
    }
}
