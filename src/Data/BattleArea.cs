using System;
using System.Collections.Generic;

namespace Fenratro.Data
{
    public class BattleArea : Item
    {
        public string BattleMap { get; set; }
        public List<string> DropProps { get; set; }
        public string AfterWinMovie { get; set; }
        public string AfterLoseMovie { get; set; }
        public void AddDropProps()
        { throw new NotImplementedException(); }
    }
}
