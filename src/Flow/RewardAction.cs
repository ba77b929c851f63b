using System;

namespace Fenratro.Flow
{
    public class RewardAction
    {
        public string Rewardid;
        public Status GetValue()
        { throw new NotImplementedException(); }
    }
}
