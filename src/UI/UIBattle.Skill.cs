using System;
using System.Collections.Generic;
using System.Linq;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.FSM.Battle;

namespace Fenratro.UI
{
    /// <summary>
    /// The battle screen's skill parts: the menu's skills, the attack and heal previews and the
    /// element list of an element-change skill.
    /// </summary>
    public partial class UIBattle
    {
        public record SkillInfo(int HitRate, int CriticalRate, int Value, DamageDirection Direction, bool IsElementAdvantage, WuxiaUnit Target);

        /// <summary>
        /// The element list's clicks, set while it is open: pick an element's number, or cancel.
        /// </summary>
        public Action<int> OnAttributeSelect;
        public Action OnAttributeCancel;

        /// <summary>
        /// The shown attack preview; null when closed.
        /// </summary>
        public SkillInfo AttackInfo { get; private set; }

        /// <summary>
        /// The shown heal preview; null when closed.
        /// </summary>
        public SkillInfo HealInfo { get; private set; }

        /// <summary>
        /// The elements the open list offers; null when closed.
        /// </summary>
        public List<Element> Attributes { get; private set; }

        /// <summary>
        /// The menu's skill: the unit whose menu is open aims the skill, if it is one of its
        /// available skills.
        /// </summary>
        public void OnSkill(string skillId)
        {
            WuxiaUnit unit = MenuUnit;
            SkillData skill = unit?.GetAvailableSkills().Find(s => s.Id == skillId);
            if (skill == null)
            {
                Log($"UIBattle cannot use {skillId}");
                return;
            }
            CloseMenu();
            Log($"UIBattle {unit.name} aims {skill.Item.Name}: ClickCell x,y,z uses it");
            fsm.SendEvent(BattleStateMachine.ABILITYRANGE, new UnitAbilityRangeEventArgs { selectedUnit = unit, skill = skill });
        }

        public void OpenAttackInfo(int hitRate, int criticalRate, int damage, DamageDirection direction, bool isElementAdvantage, WuxiaUnit target)
        {
            AttackInfo = new SkillInfo(hitRate, criticalRate, damage, direction, isElementAdvantage, target);
            Log($"UIBattle attack on {target.name}: hit {hitRate}%, critical {criticalRate}%, damage {damage}, {direction}{(isElementAdvantage ? ", element advantage" : "")}");
        }

        public void CloseAttackInfo()
        {
            AttackInfo = null;
        }

        public void OpenHealInfo(int hitRate, int criticalRate, int heal, bool isElementAdvantage, WuxiaUnit target)
        {
            HealInfo = new SkillInfo(hitRate, criticalRate, heal, DamageDirection.None, isElementAdvantage, target);
            Log($"UIBattle heal on {target.name}: {heal}");
        }

        public void CloseHealInfo()
        {
            HealInfo = null;
        }

        /// <summary>
        /// Lists the elements other than the current one; a pick or cancel closes the list first.
        /// </summary>
        public void OpenAttributeList(Element current, Action<int> onSelect, Action onCancel)
        {
            Attributes = Enum.GetValues<Element>().Where(e => e != Element.None && e != current).ToList();
            OnAttributeSelect = element =>
            {
                CloseAttributeList();
                onSelect(element);
            };
            OnAttributeCancel = () =>
            {
                CloseAttributeList();
                onCancel();
            };
            Log($"UIBattle elements: {string.Join(", ", Attributes.Select(e => $"{(int)e} {e}"))}: OnAttributeSelect n, OnAttributeCancel");
        }

        private void CloseAttributeList()
        {
            Attributes = null;
            OnAttributeSelect = null;
            OnAttributeCancel = null;
        }
    }
}
