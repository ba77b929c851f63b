/*
 * Exercises character data on a game made by DataTestHelper.NewGame. It covers items used on a
 * character or a battle unit, favour and its ranks, inventory counts, growth per round, trait
 * chains, and skills and mantras learned through flow action nodes. It also covers reward actions
 * and exteriors and behaviours reverted to their tables. Most checks read derived values such as
 * Property[...].Value after an action, so they rest on the shipped table numbers; sounds sent
 * along the way are read from DataTestHelper.Sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Events;
using Fenratro.Flow;
using UnityEngine;
using Xunit;

namespace Fenratro.Tests
{
    public class DataCharacterTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts from its own new game.
        /// </summary>
        private readonly GameData data = DataTestHelper.NewGame();
        private CharacterInfoData Player => data.Character[GameConfig.Player];

        [Fact]
        public void UsingAWeaponSwapsTheOldOneBackIntoTheBagAndPlaysTheEquipSound()
        {
            var changes = new List<(EquipType, string)>();
            // The recorded list holds two Weapon notifications: first with the old weapon
            // it010001, then with the new it010002.
            Player.Equip.ValueChanged += (type, id) => changes.Add((type, id));
            data.Inventory.Add("it010002");

            data.Inventory.UseProps("it010002", Player);

            Assert.Equal("it010002", Player.Equip[EquipType.Weapon]);
            Assert.Equal(new[] { (EquipType.Weapon, "it010001"), (EquipType.Weapon, "it010002") }, changes);
            // The new weapon leaves the bag entirely, and the old one comes back with IsNew false,
            // so a swapped-back item is not flagged as new.
            Assert.Equal((0, 1, false), (data.Inventory.PropsCount("it010002"), data.Inventory.PropsCount("it010001"), data.Inventory["it010001"].IsNew));
            // In the save test it010001 is still equipped and Attack is 10 + 5 + 24, so only the
            // middle term moves with the weapon: 5 for it010001, 12 for it010002.
            Assert.Equal(10 + 12 + 24, Player.Property[CharacterProperty.Attack].Value);
            var sound = (SoundEventArgs)DataTestHelper.Sent.Single();
            // Exactly one event is sent, a non-3D sound parented to the UI canvas.
            Assert.Equal(("Audio/Sound/UI/UISE_Equip01.wav", false, Game.UI.Canvas.gameObject), (sound.SoundPath, sound.Is3D, sound.Parent));
        }

        [Fact]
        public void ItemEffectsOnACharacter()
        {
            data.Inventory.UseProps("it020001", Player);
            // The cloth it020001 lifts Max_HP from the player's starting 150 to 170, and HP
            // follows to the new maximum.
            Assert.Equal((170, 170), (Player.Property[CharacterProperty.Max_HP].Value, Player.HP));

            Player.HP = 100;
            // Healing stops at Max_HP: 100 + 50 = 150, then 150 + 50 would be 200 but ends at 170.
            data.Inventory.UseProps("it040001", Player);
            Assert.Equal(150, Player.HP);
            data.Inventory.UseProps("it040001", Player);
            Assert.Equal(170, Player.HP);

            Player.MP = 10;
            data.Inventory.UseProps("it040002", Player);
            Assert.Equal(60, Player.MP);
            Assert.Equal("Audio/Sound/UI/UISE_Medicine01.wav", ((SoundEventArgs)DataTestHelper.Sent.Last()).SoundPath);

            data.Inventory.UseProps("it030001", Player);
            // Used on a character, it030001 leaves Defense at base 7 with nothing attached from
            // equipment; the battle-unit test equips it instead.
            Assert.Equal((7, 0), (Player.Property[CharacterProperty.Defense].Base, Player.Property[CharacterProperty.Defense].Equip_Attach));

            data.Inventory.UseProps("it060001", Player);
            // Vit ends at level 11 with 50 exp left over, and Max_HP rises from 170 to 175 with HP
            // following.
            Assert.Equal((11, 50), (Player.UpgradeableProperty[CharacterUpgradableProperty.Vit].Level, Player.UpgradeableProperty[CharacterUpgradableProperty.Vit].Exp));
            Assert.Equal((175, 175), (Player.Property[CharacterProperty.Max_HP].Value, Player.HP));

            // An id with no table row can be passed to UseProps without throwing.
            data.Inventory.UseProps("it999999", Player);
            Assert.Equal(6, DataTestHelper.Sent.Count);
        }

        [Fact]
        public void AGiftRaisesTheFavourOfItsOwnNpcOnlyAndRanksItUp()
        {
            // it050001 lists only in0102 in CanUseID, so it can go to that NPC but not to the
            // player; an id with no row can't be used at all.
            Assert.True(data.Inventory.CheckCanUse("it050001", "in0102"));
            Assert.False(data.Inventory.CheckCanUse("it050001", GameConfig.Player));
            Assert.True(data.Inventory.CheckCanUse("it040001", GameConfig.Player));
            Assert.False(data.Inventory.CheckCanUse("it999999", GameConfig.Player));

            data.Inventory.UseProps("it050001", Player);
            Assert.Equal(0, data.Community["in0102"].Favorability.Exp);

            CharacterInfoData npc = data.Character["in0102"];
            npc.HP = 1;
            // HP is set to 1 first so the check below can see it brought back to Max_HP after the
            // gift.
            data.Inventory.UseProps("it050001", npc);

            FavorabilityData favour = data.Community["in0102"].Favorability;
            Assert.Equal((2, 5), (favour.Level, favour.Exp));
            // This gift leaves Money at 100 and one it040001 in the bag, while the rank-up on
            // in0103 in the next test leaves Money at 0.
            Assert.Equal((100, 1), (data.Money, data.Inventory.PropsCount("it040001")));
            Assert.Equal(npc.Property[CharacterProperty.Max_HP].Value, npc.HP);
            // Titles depend on both rank and IsLover: once IsLover is set, rank 7 has a title and
            // rank 5 gives an empty string.
            Assert.Equal("同窗好友", favour.GetFavorabilityByRank("in0102", 2));
            favour.IsLover = true;
            Assert.Equal("情投意合", favour.GetFavorabilityByRank("in0102", 7));
            Assert.Equal("", favour.GetFavorabilityByRank("in0102", 5));
        }

        [Fact]
        public void FavourRanksUpOneRankAtATimeUpToTheTop()
        {
            var action = new SetFavorabilityEXP { npcId = "in0103", value = 1000, method = Method.Add };
            // in0103 gets a character built from in0102's table row under its own id before the
            // action runs.
            data.Character["in0103"] = new CharacterInfoData(data.Data.Get<CharacterInfo>("in0102"), "in0103");

            Assert.Equal(Status.Success, action.GetValue());

            FavorabilityData favour = data.Community["in0103"].Favorability;
            // 1000 exp climbs one rank at a time up to level 7; 190 is used on the way and 810 is
            // kept.
            Assert.Equal((7, 1000 - 190), (favour.Level, favour.Exp));
            Assert.Equal(0, data.Money);
        }

        [Fact]
        public void InventoryCountsStacksAndRemovals()
        {
            int changed = 0;
            // Five notifications are counted across the steps below.
            data.Inventory.OnInventoryChanged = () => changed++;

            data.Inventory.Add("it040001", 99990);
            data.Inventory.Add("it040001", 20, false);
            // The count stops at 99999, not 99990 + 20 = 100010, and adding with false does not
            // clear an IsNew that is already set.
            Assert.Equal((99999, true), (data.Inventory.PropsCount("it040001"), data.Inventory["it040001"].IsNew));
            data.Inventory["it040001"].IsNew = false;
            // Assign sets the count outright and keeps the IsNew value already there.
            data.Inventory.Assign("it040001", 3);
            Assert.Equal((3, false), (data.Inventory.PropsCount("it040001"), data.Inventory["it040001"].IsNew));
            // Removing 5 from 3 drops the entry, so the indexer gives null; removing an id not
            // held does not throw.
            data.Inventory.Remove("it040001", 5);
            data.Inventory.Remove("it999999");
            Assert.Null(data.Inventory["it040001"]);
            Assert.Equal(0, data.Inventory.PropsCount("it040001"));
            Assert.Equal(5, changed);
        }

        [Fact]
        public void UsingAnEquipOnABattleUnitSwapsItsSlot()
        {
            var unit = new GameObject("unit").AddComponent<WuxiaUnit>();
            unit.info = data.Character["in0102"];
            data.Inventory.Add("it030001", 2);

            data.Inventory.UseProps("it030001", unit);
            // After two uses, one it030001 is left in the bag and the Jewelry slot holds it.
            data.Inventory.UseProps("it030001", unit);

            Assert.Equal("it030001", unit.info.Equip[EquipType.Jewelry]);
            Assert.Equal(1, data.Inventory.PropsCount("it030001"));
            // Using an item on a battle unit sends no sound event, unlike the same use on a
            // character.
            Assert.Empty(DataTestHelper.Sent);
        }

        [Fact]
        public void ACharacterMadeOnFirstReadCatchesUpItsGrowthAndGrowsEachRound()
        {
            // Uses the global Game.GameData after a reboot, so rounds can pass before in0102 is
            // read for the first time.
            Game.ReBoot();
            GameData game = Game.GameData;
            game.Round.NextRound(TimeType.Day);
            game.Round.NextRound(TimeType.Day);

            CharacterInfoData npc = game.Character["in0102"];
            // Str exp grows by 3 a round: 6 after the two rounds made up on first read at round 3,
            // then 9 after the next round.
            Assert.Equal((3, 6, 2), (npc.Round, npc.UpgradeableProperty[CharacterUpgradableProperty.Str].Exp, npc.UpgradeableProperty[CharacterUpgradableProperty.Vit].Exp));

            game.Round.NextRound(TimeType.Day);
            Assert.Equal(9, npc.UpgradeableProperty[CharacterUpgradableProperty.Str].Exp);
            Assert.Equal(0, game.Character[GameConfig.Player].UpgradeableProperty[CharacterUpgradableProperty.Str].Exp);

            // An id with no row gives a character with a null Id, and that character is not added
            // to the dictionary.
            CharacterInfoData missing = game.Character["in0999"];
            Assert.Null(missing.Id);
            Assert.False(game.Character.ContainsKey("in0999"));
        }

        [Fact]
        public void TraitChainsComeAndGoWithTheirEffects()
        {
            // Adding tr0003 also brings tr0004, beside the tr0001 the player starts with.
            Player.Trait.AddTrait("tr0003");

            Assert.Equal(new[] { "tr0001", "tr0003", "tr0004" }, Player.Trait.Keys.OrderBy(k => k));
            Assert.Equal((12, 11), (Player.UpgradeableProperty[CharacterUpgradableProperty.Str].Value, Player.UpgradeableProperty[CharacterUpgradableProperty.Vit].Value));
            Assert.Equal((155, 155), (Player.Property[CharacterProperty.Max_HP].Value, Player.HP));
            Assert.Equal(2f, Player.Trait.GetTraitEffect(TraitEffectType.MantraQuicken));

            // Removing tr0003 takes tr0004 with it and undoes their effects, so Max_HP goes from
            // 155 back to 150.
            Player.Trait.RemoveTrait("tr0003");
            Assert.Equal(new[] { "tr0001" }, Player.Trait.Keys);
            Assert.Equal((150, 150), (Player.Property[CharacterProperty.Max_HP].Value, Player.HP));

            CharacterInfoData npc = data.Character["in0102"];
            // On in0102, which starts with tr0002, the same trait comes without tr0004.
            npc.Trait.AddTrait("tr0003");
            Assert.Equal(new[] { "tr0002", "tr0003" }, npc.Trait.Keys);
        }

        [Fact]
        public void SkillsAndMantrasAreLearnedAndGrowThroughTheActionNodes()
        {
            // With the second argument true the skill is not learned. The third argument true puts
            // it in Column2; otherwise its column is None.
            Player.LearnSkill("ma010102", true, false);
            Assert.False(Player.Skill.ContainsKey("ma010102"));
            Player.LearnSkill("ma010102", false, false);
            Player.LearnSkill("ma020101", false, true);
            Assert.Equal((SkillColumn.None, SkillColumn.Column2), (Player.Skill["ma010102"].Column, Player.Skill["ma020101"].Column));

            Player.Trait.AddTrait("tr0002");
            Player.Trait.Add("tr0999", new TraitData("tr0999"));
            new SetPlayerSkillEXP { method = Method.Add, value = 40, Id = "ma010101" }.GetValue();
            // 40 exp takes ma010101 to level 2 with 4 left over, and one it040001 shows up in the
            // bag.
            Assert.Equal((2, 4, 1), (Player.Skill["ma010101"].Level, Player.Skill["ma010101"].Exp, data.Inventory.PropsCount("it040001")));
            new SetPlayerSkillEXP { method = Method.Assign, value = 10, Id = "ma010101" }.GetValue();
            Assert.Equal(10, Player.Skill["ma010101"].Exp);

            Player.Trait.AddTrait("tr0003");
            // 28 mantra exp reaches level 2 with none left over; afterwards Spi exp reads 20 and
            // Max_MP base reads 55.
            new SetPlayerMantraEXP { method = Method.Add, value = 28, Id = "xinfa0101" }.GetValue();
            Assert.Equal((2, 0), (Player.Mantra["xinfa0101"].Level, Player.Mantra["xinfa0101"].Exp));
            Assert.Equal((20, 55), (Player.UpgradeableProperty[CharacterUpgradableProperty.Spi].Exp, Player.Property[CharacterProperty.Max_MP].Base));

            Assert.Equal(Status.Success, new SetPlayerMantra { method = Method.Add, value = "xinfa0102" }.GetValue());
            Assert.Equal(Status.Success, new SetPlayerSkill { method = Method.Sub, value = "ma010102" }.GetValue());
            Assert.Equal(new[] { "xinfa0101", "xinfa0102" }, Player.Mantra.Keys);
            Assert.False(Player.Skill.ContainsKey("ma010102"));
            // Error comes from an unknown skill id, from exp for ma020102 (not among the player's
            // skills) and from a reward id with no row.
            Assert.Equal(Status.Error, new SetPlayerSkill { method = Method.Add, value = "ma999999" }.GetValue());
            Assert.Equal(Status.Error, new SetPlayerSkillEXP { method = Method.Add, value = 1, Id = "ma020102" }.GetValue());
            Assert.Equal(Status.Error, new RewardAction { Rewardid = "rw_none" }.GetValue());
        }

        [Fact]
        public void RewardPropsFollowsItsMethod()
        {
            new RewardProps { propsId = "it040001", method = Method.Add, value = 4 }.GetValue();
            // Multiply with value 50 turns the 4 held into 2, and then Sub of 5 from 2 removes the
            // entry.
            new RewardProps { propsId = "it040001", method = Method.Multiply, value = 50 }.GetValue();
            Assert.Equal(2, data.Inventory.PropsCount("it040001"));
            new RewardProps { propsId = "it040001", method = Method.Sub, value = 5 }.GetValue();
            Assert.Null(data.Inventory["it040001"]);
            Assert.Equal(Status.Error, new RewardProps { propsId = "it999999", method = Method.Add, value = 1 }.GetValue());
        }

        [Fact]
        public void ExteriorsAndBehavioursAreMadeFromTheirTablesAndReverted()
        {
            CharacterExteriorData exterior = data.Exterior["in0102"];
            Assert.Equal(("in0102", "柯明石"), (exterior.Protrait, exterior.FullName()));
            exterior.Name = "立夏";
            exterior.IsWeaponActive = true;
            // Revert takes the table row and restores the name and IsWeaponActive changed above,
            // and later the preference list.
            exterior.Revert(data.Data.Get<CharacterExterior>("in0102"));
            Assert.Equal(("柯明石", false), (exterior.FullName(), exterior.IsWeaponActive));
            CharacterExteriorData girl = data.Exterior["in0115"];
            girl.PreferenceType.Add(PropsCategory.Fist);
            girl.Revert(data.Data.Get<CharacterExterior>("in0115"));
            Assert.Equal(new[] { PropsCategory.Sword, PropsCategory.Herb }, girl.PreferenceType);
            // Reading an id with no row throws, for exteriors and for behaviours alike.
            Assert.Throws<Exception>(() => data.Exterior["in0999"]);

            CharacterBehaviourData behaviour = data.Behaviour["bh0102_01"];
            Assert.Equal((new Vector3(3, 0, 4), true, "Idle_01"), (behaviour.Position, behaviour.IsTurn, behaviour.Animation));
            behaviour.Position = Vector3.zero;
            // Initialize puts the table position back on the behaviour object already handed out.
            data.Behaviour.Initialize();
            Assert.Equal(new Vector3(3, 0, 4), behaviour.Position);
            // The behaviour's interactive event raises in0102's favour exp to 5.
            behaviour.InteractiveEvent.GetValue();
            Assert.Equal(5, data.Community["in0102"].Favorability.Exp);
            Assert.Throws<Exception>(() => data.Behaviour["bh0999"]);
        }
    }
}
