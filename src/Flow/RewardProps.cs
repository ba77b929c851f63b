using System;

namespace Fenratro.Flow
{
    public class RewardProps
    {
        public string propsId;
        public Method method;
        public int value;
        public Status GetValue()
        { throw new NotImplementedException(); }
    }
}
