using System;
using System.Collections.Generic;
using System.Linq;
using Fenratro.Actor;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Battle
{
    /// <summary>
    /// The units of a battle, made from its area's placements.
    /// </summary>
    public class WuxiaBattleUnit : MonoBehaviour
    {
        public int NumberOfFaction { get; set; }
        public List<WuxiaUnit> WuxiaUnits { get; set; } = new List<WuxiaUnit>();

        public List<WuxiaUnit> this[Faction faction]
        {
            get { return WuxiaUnits.FindAll(unit => unit.faction == faction); }
        }

        public event Action<WuxiaUnit> UnitAdd;
        public event Action<WuxiaUnit> UnitRemove;
        public event Action<WuxiaUnit> UpdateUnit;

        /// <summary>
        /// One unit per placement on an empty cell of the grid. The player's side are the game's
        /// own characters ("Player" is the player); enemies are made afresh from their table row
        /// for this battle.
        /// </summary>
        public void Generate(List<BattleUnitPlacement> placements, WuxiaBattleGrid grid)
        {
            WuxiaUnits = new List<WuxiaUnit>();
            foreach (BattleUnitPlacement placement in placements)
            {
                WuxiaCell cell = grid.HexInfoList.TryGetValue(placement.Cell, out WuxiaCell c) ? c : null;
                CharacterInfoData info = placement.Faction == Faction.Enemy
                    ? EnemyInfo(placement.CharacterId)
                    : Game.GameData.Character[placement.CharacterId];
                if (cell == null || cell.Unit != null || info?.Id == null)
                {
                    Logger.LogError($"戰鬥單位 {placement.CharacterId} 無法放在格子 {placement.Cell}");
                    continue;
                }
                var go = new GameObject(placement.CharacterId);
                go.transform.SetParent(transform, false);
                var unit = go.AddComponent<WuxiaUnit>();
                unit.Actor = go.AddComponent<ActorController>();
                unit.Initialize(info, placement.Faction, cell);
                unit.Changed += u => UpdateUnit?.Invoke(u);
                WuxiaUnits.Add(unit);
                UnitAdd?.Invoke(unit);
            }
            NumberOfFaction = WuxiaUnits.Select(unit => unit.faction).Distinct().Count();
        }

        private static CharacterInfoData EnemyInfo(string id)
        {
            CharacterInfo row = Game.Data.Get<CharacterInfo>(id);
            return row == null ? null : new CharacterInfoData(row);
        }

        /// <summary>
        /// Takes the unit, dead or gone from the field, off the battle, its cell and the scene.
        /// </summary>
        public void OnUnitDestory(WuxiaUnit unit, bool isDead)
        {
            if (unit == null || !WuxiaUnits.Remove(unit))
                return;
            Logger.Log($"{unit.name} {(isDead ? "陣亡" : "離場")}");
            if (unit.Cell != null && unit.Cell.Unit == unit)
                unit.Cell.Unit = null;
            UnitRemove?.Invoke(unit);
            unit.gameObject.SetActive(false);
        }
    }
}
