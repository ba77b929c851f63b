using System.Collections.Generic;
using FileHelpers;
using Fenratro.Data.Converter;

namespace Fenratro.Data
{
    public class BattleArea : Item
    {
        [DisplayName("戰鬥場景編號")]
        [FieldOrder(10)]
        public string BattleMap { get; set; }

        [DisplayName("掉落物品")]
        [FieldOrder(20)]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> DropProps { get; set; } = new List<string>();

        [DisplayName("勝利後演出")]
        [FieldOrder(30)]
        public string AfterWinMovie { get; set; }

        [DisplayName("失敗後演出")]
        [FieldOrder(40)]
        public string AfterLoseMovie { get; set; }

        /// <summary>
        /// Puts one of each drop into the player's inventory.
        /// </summary>
        public void AddDropProps()
        {
            foreach (string id in DropProps)
                Game.GameData.Inventory.Add(id);
        }
    }
}
