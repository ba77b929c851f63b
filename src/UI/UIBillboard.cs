using System;
using Fenratro.Battle;

namespace Fenratro.UI
{
    public class UIBillboard
    {
        public void AddUnit(WuxiaUnit unit)
        { throw new NotImplementedException(); }
        public void RemoveUnit(WuxiaUnit unit)
        { throw new NotImplementedException(); }
        public void UpdateUnit(WuxiaUnit unit)
        { throw new NotImplementedException(); }
    }
}
