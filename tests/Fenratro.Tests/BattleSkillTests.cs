/*
 * Checks skills on bt0003 through BattleSkillHost. Each test starts the battle, aims a skill from
 * the unit's menu and clicks a cell. GameHost.Run then lets the skill play before HP, MP, marks,
 * the machine's state or skill availability is checked. Previews and messages are read from the
 * captured output, and the marks from Marked, sorted by (q, r).
 */
using System.Collections.Generic;
using System.Linq;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Controller;
using UnityEngine;
using Xunit;
using static Fenratro.Tests.BattleSkillHost;

namespace Fenratro.Tests
{
    /// <summary>
    /// On the battle bt0003: the player at (0,0), its teammate at (-1,1), enemies at (1,0) and
    /// (2,-1), each facing its nearest foe.
    /// </summary>
    public class BattleSkillTests : WorldTestHelper
    {
        /// <summary>
        /// Taken from the battle machine each time, so a unit removed on death is gone from later
        /// reads.
        /// </summary>
        private static List<WuxiaUnit> Enemies => Fsm[Faction.Enemy];
        private static WuxiaUnit Teammate => Fsm[Faction.Teamofplayer][0];

        [Fact]
        public void ALineSkillAimedAtAnEnemyInRangeHitsItAndEndsTheUnit()
        {
            Start("bt0003");
            Assert.Equal("WaitInput", State);
            WuxiaUnit enemy = Enemies[0];
            // The preview shows the hit chance as Hit minus the target's Dodge, so 200 makes the
            // hit certain.
            Player[BattleProperty.Hit] = 200;

            Aim(Player, "ma010101");
            Assert.Equal("UnitAbilityRange", State);
            Assert.Equal(CellMarkType.AbilityRange, Cell(1, 0).MarkType);
            Click(1, 0);
            // A click on a valid target leaves aiming and starts the skill at once.
            Assert.Equal("PlayAbility", State);

            // 0.6 seconds is enough for ma010101 to play and for the machine to leave PlayAbility.
            GameHost.Run(0.6f);
            Assert.Equal(0, enemy.HP);
            Assert.DoesNotContain(enemy, Enemies);
            Assert.Null(Cell(1, 0).Unit);
            Assert.False(enemy.gameObject.activeSelf);
            // ma010101 costs 5 MP.
            Assert.Equal(Player.info.MP - 5, Player.MP);
            Assert.True(Player.IsEndUnit);
            Assert.NotEqual("PlayAbility", State);
        }

        [Fact]
        public void AHostileSkillAimedWhereNoEnemyStandsKeepsTheUnitAimingWithTheTablesMessage()
        {
            Start("bt0003");
            Aim(Player, "ma010101");

            Click(0, 1);
            // The click is refused with a message, and the unit keeps aiming with its MP and
            // action unspent.
            Assert.Contains("[UI] message: 範圍內無可選目標", output.ToString());
            Assert.Equal("UnitAbilityRange", State);
            Assert.False(Player.IsEndUnit);
            Assert.Equal(Player.info.MP, Player.MP);
        }

        [Fact]
        public void LineGroupFanAndRingGroupAreas()
        {
            Start("bt0003");
            Player.info.LearnSkill("ma010102", false, true);
            Player.info.LearnSkill("ma010103", false, true);
            Player.info.LearnSkill("ma030101", false, true);

            Aim(Player, "ma010102");
            Assert.Equal(new List<(int, int)> { (-2, 0), (-1, 0), (-1, 1), (0, 1), (0, 2), (1, -1), (1, 0), (2, -2) }, Marked(CellMarkType.AbilityRange));
            Click(-1, 1);
            Assert.Equal(new List<(int, int)> { (-1, 1) }, Marked(CellMarkType.AbilityTarget));
            // Cancel while aiming goes back to WaitInput, so the next Aim starts from the unit's
            // menu.
            Fsm.CurrentState.OnKeyDown(Key.Cancel);
            Assert.Equal("WaitInput", State);

            Aim(Player, "ma010103");
            Click(-1, 0);
            // ma010103's area around the clicked (-1,0) covers four cells.
            Assert.Equal(new List<(int, int)> { (-2, 0), (-2, 1), (-1, -1), (-1, 0) }, Marked(CellMarkType.AbilityTarget));
            Fsm.CurrentState.OnKeyDown(Key.Cancel);

            Aim(Player, "ma030101");
            Player[BattleProperty.Hit] = 200;
            int teammateHp = Teammate.HP;
            // ma030101 clicked at (0,1) must kill both enemies while the teammate at (-1,1) loses
            // no HP.
            Click(0, 1);
            GameHost.Run(1.1f);
            Assert.Empty(Enemies);
            Assert.Equal(teammateHp, Teammate.HP);
        }

        [Fact]
        public void AHealShowsItsPreviewOnlyOnAlliesAndHealsOnlyThem()
        {
            Start("bt0003");
            Player.info.LearnSkill("ma040101", false, true);
            Teammate.HP = 10;

            Aim(Player, "ma040101");
            Click(1, 0);
            // On an enemy the heal gives no preview and no action.
            Assert.Null(Screen.HealInfo);
            Assert.Contains("[UI] message: 範圍內無可選目標", output.ToString());

            // The heal previewed and applied is twice the player's Attack.
            int heal = Player[BattleProperty.Attack] * 2;
            Click(-1, 1);
            Assert.Contains($"[UI] UIBattle heal on in0102: {heal}\n", output.ToString());
            GameHost.Run(0.6f);
            Assert.Equal(10 + heal, Teammate.HP);
            // ma040101 costs 10 MP.
            Assert.Equal(Player.info.MP - 10, Player.MP);
        }

        [Fact]
        public void TheAttackPreviewReadsTheSideHitTheElementsAndOneShot()
        {
            Start("bt0003");
            WuxiaUnit enemy = Enemies[0];
            // HP is raised to 500 so the later checks deal with a target that is not killed, and
            // so the one-shot's damage is read from this HP.
            enemy[BattleProperty.Max_HP] = enemy.HP = 500;
            Aim(Player, "ma010101");
            // The base damage is max(1, Attack × 1.5 − Defense): with Attack 10 and Defense 5 it
            // is 10. With Attack 2 and Defense 5 it is −2, and the floor raises it to 1.
            float basic = System.MathF.Max(1f, Player[BattleProperty.Attack] * 1.5f - enemy[BattleProperty.Defense]);
            int hit = Player[BattleProperty.Hit] - enemy[BattleProperty.Dodge];

            Click(1, 0);
            Assert.Contains($"attack on en0102: hit {hit}%, critical 0%, damage {Mathf.RoundToInt(basic)}, Front\n", output.ToString());

            AimAgain();
            // Facing +z turns the enemy's side towards the player on the +x line, which adds 10 to
            // the hit chance.
            enemy.FaceTo(enemy.transform.position + Vector3.forward);
            Click(1, 0);
            Assert.Matches($"attack on en0102: hit {hit + 10}%, critical 0%, damage \\d+, Side\n", output.ToString());

            AimAgain();
            // Facing straight away from the player gives Back, which adds 20. Water against the
            // enemy's element then multiplies the damage by 1.2 twice.
            enemy.FaceTo(enemy.transform.position + (enemy.transform.position - Player.transform.position));
            Player.Element = Element.Water;
            Click(1, 0);
            Assert.Contains($"attack on en0102: hit {hit + 20}%, critical 0%, damage {Mathf.RoundToInt(basic * 1.2f * 1.2f)}, Back, element advantage\n", output.ToString());

            AimAgain();
            Player[BattleLiberatedState.One_Shot] = 1;
            int hp = enemy.HP;
            Click(1, 0);
            // One_Shot makes the previewed damage equal the enemy's current HP.
            Assert.Contains($"attack on en0102: hit {hit + 20}%, critical 0%, damage {hp}, Back", output.ToString());
        }

        /// <summary>
        /// The player acts again once its skill has played, and aims ma010101 once more.
        /// </summary>
        private static void AimAgain()
        {
            // InfiniteAction lets the player act again after the previous skill has played; then
            // ma010101 is aimed again.
            Player[BattleLiberatedState.InfiniteAction] = 1;
            GameHost.Run(0.6f);
            Aim(Player, "ma010101");
        }

        [Fact]
        public void AnElementChangeSkillPicksFromTheOtherElementsOrCancels()
        {
            Start("bt0003");
            Player.info.LearnSkill("ma050101", false, true);

            Aim(Player, "ma050101");
            // The five elements are offered in this order. The player's current None is not among
            // them.
            Assert.Equal(new List<Element> { Element.Metal, Element.Wood, Element.Water, Element.Fire, Element.Earth }, Screen.Attributes);
            Screen.OnAttributeCancel();
            // Cancel returns to WaitInput and keeps the element.
            Assert.Equal(("WaitInput", Element.None), (State, Player.Element));

            Aim(Player, "ma050101");
            Screen.OnAttributeSelect((int)Element.Water);
            // Picking Water sets the element and costs 5 MP without ending the unit, and the list
            // is closed.
            Assert.Equal(("WaitInput", Element.Water, Player.info.MP - 5), (State, Player.Element, Player.MP));
            Assert.Null(Screen.Attributes);
            Assert.False(Player.IsEndUnit);
        }

        [Fact]
        public void OnlySkillsWithTheirMpAndPastTheirCoolDownCanBeUsed()
        {
            Start("bt0003");
            Player.info.LearnSkill("ma010102", false, true);
            Player.info.LearnSkill("ma030101", false, false);
            // Skills are listed in this order, and ma030101, learned with the last flag false, is
            // not among them.
            Assert.Equal(new[] { "ma010101", "ma010102" }, Player.GetAvailableSkills().Select(s => s.Id));

            Aim(Player, "ma010102");
            Click(1, 0);
            GameHost.Run(0.6f);
            Assert.DoesNotContain(Player.GetAvailableSkills(), s => s.Id == "ma010102");
            // After ma010102 is used on turn 1 it is still cooling down on turn 3 and usable again
            // on turn 4.
            Fsm.Turn = 3;
            Assert.DoesNotContain(Player.GetAvailableSkills(), s => s.Id == "ma010102");
            Fsm.Turn = 4;
            Assert.Contains(Player.GetAvailableSkills(), s => s.Id == "ma010102");

            // 4 MP is below the cost of every skill the player has, including ma010101's 5, so
            // none is offered.
            Player.MP = 4;
            Assert.Empty(Player.GetAvailableSkills());
        }
    }
}
