using System;

namespace Fenratro.Flow
{
    public class SetPlayerSkillEXP
    {
        public Method method;
        public int value;
        public string Id;
        public Status GetValue()
        { throw new NotImplementedException(); }
    }
}
