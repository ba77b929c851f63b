using System;

namespace Fenratro.Flow
{
    public class SetPlayerSkill
    {
        public Method method;
        public string value;
        public Status GetValue()
        { throw new NotImplementedException(); }
    }
}
