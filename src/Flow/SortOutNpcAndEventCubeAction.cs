using System;

namespace Fenratro.Flow
{
    public class SortOutNpcAndEventCubeAction
    {
        public Status GetValue()
        { throw new NotImplementedException(); }
    }
}
