using System;
using System.Collections.Generic;
using Fenratro.Data.Converter;
using FileHelpers;

namespace Fenratro.Data
{
    /// <summary>
    /// Where a unit of a battle stands at its start.
    /// </summary>
    public class BattleUnitPlacement
    {
        public string CharacterId;
        public Faction Faction;

        /// <summary>
        /// The cell's key, "x,y,z".
        /// </summary>
        public string Cell;
    }

    /// <summary>
    /// One battle: its grid, schedule, units, win and lose nodes, drops and the movies after it.
    /// Units are written "id:Faction:x,y,z" and nodes "id:WinLoseOption:value", each list joined
    /// by ';'; an exit node's id is its cell's key.
    /// </summary>
    public class BattleArea : Item
    {
        [DisplayName("名稱")]
        [FieldOrder(10)]
        public string Name { get; set; }

        [DisplayName("戰鬥格子")]
        [FieldOrder(20)]
        public string BattleMap { get; set; }

        [DisplayName("戰鬥排程")]
        [FieldOrder(30)]
        public string BattleSchedule { get; set; }

        [DisplayName("戰鬥單位")]
        [FieldOrder(40)]
        public string Units { get; set; }

        [DisplayName("勝利條件")]
        [FieldOrder(50)]
        public string WinNodes { get; set; }

        [DisplayName("失敗條件")]
        [FieldOrder(60)]
        public string LoseNodes { get; set; }

        [DisplayName("掉落道具")]
        [FieldOrder(70)]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> DropProps { get; set; } = new List<string>();

        [DisplayName("勝利後影片")]
        [FieldOrder(80)]
        public string AfterWinMovie { get; set; }

        [DisplayName("失敗後影片")]
        [FieldOrder(90)]
        public string AfterLoseMovie { get; set; }

        public List<BattleUnitPlacement> GetUnits()
        {
            return Parse(Units, parts => new BattleUnitPlacement
            {
                CharacterId = parts[0],
                Faction = (Faction)Enum.Parse(typeof(Faction), parts[1]),
                Cell = parts[2],
            });
        }

        public List<WinLoseData> GetWinNodes() => Parse(WinNodes, ToNode);

        public List<WinLoseData> GetLoseNodes() => Parse(LoseNodes, ToNode);

        /// <summary>
        /// Puts one of each drop into the player's inventory.
        /// </summary>
        public void AddDropProps()
        {
            foreach (string id in DropProps)
                Game.GameData.Inventory.Add(id);
        }

        private static WinLoseData ToNode(string[] parts)
        {
            var option = (WinLoseOption)Enum.Parse(typeof(WinLoseOption), parts[1]);
            return new WinLoseData(parts[0], option, parts.Length > 2 ? parts[2] : null, default(ComplexValue));
        }

        private static List<T> Parse<T>(string text, Func<string[], T> make)
        {
            var result = new List<T>();
            foreach (string entry in (text ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                result.Add(make(entry.Split(':', StringSplitOptions.TrimEntries)));
            return result;
        }
    }
}
