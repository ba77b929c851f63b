using System;

namespace Fenratro.UI
{
    public class UIBattleRound
    {
        public void UpdateRound(int round)
        { throw new NotImplementedException(); }
    }
}
