using System;

namespace Fenratro.Flow
{
    public class RunCinematicAction
    {
        public string cinematicId;
        public Status GetValue()
        { throw new NotImplementedException(); }
    }
}
