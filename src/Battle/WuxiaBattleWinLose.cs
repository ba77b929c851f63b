using System.Collections.Generic;
using Fenratro.Data;

namespace Fenratro.Battle
{
    /// <summary>
    /// The battle's win and lose nodes. A lose node that is reached decides the battle before a
    /// win node does; once decided, the result stays.
    /// </summary>
    public class WuxiaBattleWinLose
    {
        private readonly WuxiaBattleUnit units;

        public WuxiaBattleWinLose(WuxiaBattleUnit units)
        {
            this.units = units;
        }

        public WinLoseType Type { get; set; }
        public List<WinLoseData> Win { get; set; } = new List<WinLoseData>();
        public List<WinLoseData> Lose { get; set; } = new List<WinLoseData>();

        /// <summary>
        /// The battle's turn, kept in step with the state machine's.
        /// </summary>
        public int Turn { get; set; }

        public void CheckWinLose(BattleEventToggleTime time)
        {
            if (Type != WinLoseType.None)
                return;
            if (Lose.Exists(node => IsReached(node, time)))
                Type = WinLoseType.Lose;
            else if (Win.Exists(node => IsReached(node, time)))
                Type = WinLoseType.Win;
        }

        /// <summary>
        /// Exit nodes are keyed by their cell; Value1 holds the unit's character id, a faction's
        /// number or a turn. A turn node is reached at the end of a turn once that turn is over.
        /// </summary>
        private bool IsReached(WinLoseData node, BattleEventToggleTime time)
        {
            switch (node.Type)
            {
                case WinLoseOption.None:
                    return true;
                case WinLoseOption.Turn:
                    return (time == BattleEventToggleTime.EndTurn || time == BattleEventToggleTime.EndAITurn)
                        && Turn > node.Value1;
                case WinLoseOption.FactionDefeat:
                    return units[(Faction)(int)node.Value1].Count == 0;
                case WinLoseOption.TargetDestroy:
                    return !units.WuxiaUnits.Exists(u => u.info?.Id == node.Value1);
                case WinLoseOption.CharacterExit:
                    return units.WuxiaUnits.Exists(u => u.info?.Id == node.Value1 && u.Cell?.Key == node.ID);
                case WinLoseOption.FactionExit:
                    return units.WuxiaUnits.Exists(u => u.faction == (Faction)(int)node.Value1 && u.Cell?.Key == node.ID);
            }
            return false;
        }

        /// <summary>
        /// A node added under an id in use replaces the one there.
        /// </summary>
        public void AddLoseNode(string id, WinLoseOption option, string value = null)
        {
            RemoveLoseNode(id);
            Lose.Add(new WinLoseData(id, option, value, default(ComplexValue)));
        }

        public void RemoveLoseNode(string id)
        {
            Lose.RemoveAll(node => node.ID == id);
        }

        public void RemoveWinNode(string id)
        {
            Win.RemoveAll(node => node.ID == id);
        }
    }
}
