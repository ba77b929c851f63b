using System.Collections.Generic;
using System.Linq;
using Fenratro.Data;

namespace Fenratro.Battle
{
    public partial class WuxiaUnit
    {
        /// <summary>
        /// The turn from which each used skill can be used again.
        /// </summary>
        private readonly Dictionary<string, int> readyTurns = new Dictionary<string, int>();

        private static int BattleTurn => Game.BattleStateMachine != null ? Game.BattleStateMachine.Turn : 0;

        /// <summary>
        /// The equipped skills that the unit has the MP for and that are not cooling down.
        /// </summary>
        public List<SkillData> GetAvailableSkills()
        {
            return info.Skill.Values.Where(skill => skill.Column != SkillColumn.None && skill.Item != null
                && MP >= skill.Item.RequestAP
                && (!readyTurns.TryGetValue(skill.Id, out int ready) || BattleTurn >= ready)).ToList();
        }

        /// <summary>
        /// A used skill waits its MaxCD turns.
        /// </summary>
        public void StartCoolDown(SkillData skill)
        {
            if (skill.Item.MaxCD > 0)
                readyTurns[skill.Id] = BattleTurn + skill.Item.MaxCD + 1;
        }
    }
}
