using System;

namespace Fenratro.Flow
{
    public class SetFavorabilityEXP
    {
        public string npcId;
        public int value;
        public Method method;
        public Status GetValue()
        { throw new NotImplementedException(); }
    }
}
