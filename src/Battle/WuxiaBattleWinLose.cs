using System;
using System.Collections.Generic;
using Fenratro.Data;

namespace Fenratro.Battle
{
    public class WuxiaBattleWinLose
    {
        public WinLoseType Type { get; set; }
        public List<WinLoseData> Lose { get; set; }
        public void CheckWinLose(BattleEventToggleTime time)
        { throw new NotImplementedException(); }
        public void AddLoseNode(string id, WinLoseOption option, string value = null)
        { throw new NotImplementedException(); }
        public void RemoveLoseNode(string id)
        { throw new NotImplementedException(); }
        public void RemoveWinNode(string id)
        { throw new NotImplementedException(); }
    }
}
