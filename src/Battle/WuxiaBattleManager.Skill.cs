using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenratro.Data;
using Fenratro.FSM.Battle;
using Fenratro.UI;

namespace Fenratro.Battle
{
    /// <summary>
    /// The skills of a battle: the units they aim at, and the queue of skill events that Process
    /// plays.
    /// </summary>
    public partial class WuxiaBattleManager
    {
        /// <summary>
        /// Seconds each hit of a skill takes to play.
        /// </summary>
        private const float HitTime = 0.5f;

        private readonly Queue<Func<Task>> skillEvents = new Queue<Func<Task>>();

        /// <summary>
        /// Whether the cell holds what the skill's TargetType aims at: a friend (the attacker
        /// too), a foe, any unit, or no unit for a tile.
        /// </summary>
        public bool CheckSkillUnit(WuxiaCell cell, SkillData skill, WuxiaUnit attacker)
        {
            WuxiaUnit unit = cell.Unit;
            switch (skill.Item.TargetType)
            {
                case TargetType.Friendly:
                    return unit != null && !unit.IsEnemy(attacker.faction);
                case TargetType.Hostile:
                    return unit != null && unit.IsEnemy(attacker.faction);
                case TargetType.AllUnits:
                    return unit != null;
                default:
                    return unit == null;
            }
        }

        /// <summary>
        /// Queues the attacker's skill aimed at point on the defenders.
        /// </summary>
        public void CreateSkillEvent(WuxiaUnit attacker, WuxiaCell point, SkillData skill, List<WuxiaUnit> defenders)
        {
            skillEvents.Enqueue(() => PlaySkill(attacker, point, skill, defenders));
        }

        /// <summary>
        /// Queues the unit's change to the element (an Element's number) by the skill.
        /// </summary>
        public void CreateChangeElementEvent(WuxiaUnit unit, int element, SkillData skill)
        {
            skillEvents.Enqueue(() =>
            {
                UseSkill(unit, skill);
                unit.Element = (Element)element;
                Game.BattleStateMachine?.SendBillborard(new BillborardArg { Unit = unit, Text = unit.Element.ToString() });
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Plays the queued skill events in order.
        /// </summary>
        public async Task Process()
        {
            while (skillEvents.Count > 0)
                await skillEvents.Dequeue()();
        }

        /// <summary>
        /// The numbers of the skill's hit on the defender, with hit and critical rolled.
        /// </summary>
        private Damage Calculate(WuxiaUnit attacker, WuxiaUnit defender, SkillData skill)
        {
            BattleComputer computer = BattleComputer.Instance;
            var damage = new Damage(attacker, defender);
            computer.Initialize();
            computer.AttachBattleComputerProperty(attacker, defender);
            damage.skill_coefficient = computer.Calculate_Skill_Coefficient(skill);
            if (skill.Item.DamageType == DamageType.Heal)
            {
                computer.Calculate_Heal_Point(damage, skill);
                damage.IsHit = true;
                return damage;
            }
            computer.ProcessTargetOrientation(damage,
                (defender.Cell.transform.position - attacker.Cell.transform.position).normalized, defender.transform.forward);
            damage.Hit_Rate = computer.Calculate_Hit_Rate(damage);
            damage.Critical_Rate = computer.Calculate_Critical_Rate();
            damage.IsHit = UnityEngine.Random.value * 100f < damage.Hit_Rate;
            damage.IsCritical = UnityEngine.Random.value * 100f < damage.Critical_Rate;
            damage.basic_damage = skill.Item.DamageType == DamageType.Throwing
                ? computer.Calculate_Basic_Dart_Damage(damage.IsCritical)
                : computer.Calculate_Basic_Damage(damage.IsCritical);
            damage.element_coefficient = computer.ProcessElementTable(ElementTable);
            computer.Calculate_Final_Damage(damage, skill);
            if (attacker[BattleLiberatedState.One_Shot] >= 1)
                damage.final_damage = defender.HP;
            return damage;
        }

        /// <summary>
        /// The skill's cost: its MP, its cool-down and the buffers it gives its user.
        /// </summary>
        private static void UseSkill(WuxiaUnit unit, SkillData skill)
        {
            unit.MP -= skill.Item.RequestAP;
            unit.StartCoolDown(skill);
            foreach (string buffer in skill.Item.SelfBuffList ?? new List<string>())
                unit.AddBuffer(buffer, true);
        }

        /// <summary>
        /// The attacker turns to the point and hits each defender in turn: a heal restores HP, a
        /// hit takes it and leaves the skill's buffers on a defender that lives.
        /// </summary>
        private async Task PlaySkill(WuxiaUnit attacker, WuxiaCell point, SkillData skill, List<WuxiaUnit> defenders)
        {
            UnityEngine.Debug.Log($"[Battle] {attacker.name} uses {skill.Item.Name}");
            attacker.FaceTo(point.transform.position);
            UseSkill(attacker, skill);
            for (int i = 0; i < defenders.Count; i++)
            {
                WuxiaUnit defender = defenders[i];
                Damage damage = Calculate(attacker, defender, skill);
                Game.Event.Send(new BattleStateMachine.AnimationAttackEventArgs { IsLast = i == defenders.Count - 1 });
                await HitTime;
                if (damage.IsHeal)
                {
                    defender.Damage(damage.final_damage, MessageType.Recovery);
                }
                else if (!damage.IsHit)
                {
                    Game.BattleStateMachine?.SendBillborard(new BillborardArg { Unit = defender, Text = "Miss" });
                }
                else
                {
                    defender.Damage(-damage.final_damage, MessageType.Damage);
                    if (defender.HP > 0)
                    {
                        foreach (string buffer in skill.Item.TargetBuffList ?? new List<string>())
                            defender.AddBuffer(buffer, true);
                    }
                }
            }
        }
    }
}
