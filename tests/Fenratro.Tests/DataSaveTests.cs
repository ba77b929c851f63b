/*
 * Writes GameData to bytes with GameDataHepler and reads it back. The tests also read save headers
 * without loading the whole game, check the signature and byte-order-mark rules on load, and try
 * the async and debug-text saves. The constructor sets the static GameData.ScreenShot to a known
 * three-byte image so headers carry it, and Dispose clears it after the base cleanup. Some tests
 * write into a SaveData directory under the working folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Fenratro.Data;
using Fenratro.Manager;
using Xunit;

namespace Fenratro.Tests
{
    public class DataSaveTests : WorldTestHelper
    {
        public DataSaveTests()
        {
            // Base64 of {1, 2, 3}; the header test reads these bytes back as ScreenShotData.
            GameData.ScreenShot = Convert.ToBase64String(new byte[] { 1, 2, 3 });
        }

        public override void Dispose()
        {
            base.Dispose();
            // ScreenShot is static, so it is cleared here to keep it out of other tests.
            GameData.ScreenShot = null;
        }

        [Fact]
        public void NewGameHasPlayerPartyRoundAndExterior()
        {
            GameData data = DataTestHelper.NewGame();

            Assert.True(data.Community[GameConfig.Player].IsOpen);
            Assert.False(data.Community["in0102"].IsOpen);
            // There are eleven Community entries, and only the player's is open.
            Assert.Equal(11, data.Community.Count);
            Assert.Equal(new[] { GameConfig.Player }, data.Party);
            Assert.Equal((1, 1, 1, 1), (data.Round.CurrentRound, data.Round.CurrentYear, data.Round.CurrentMonth, data.Round.CurrentRoundOfMonth));
            Assert.Equal(((int)TimeType.Day, TimeStage.Begin), (data.Round.CurrentTime, data.Round.CurrentStage));
            Assert.Equal(data.Round.TotalTime, data.AutoSaveTotalTime);
            CharacterInfoData player = data.Character[GameConfig.Player];
            Assert.Equal(GameConfig.Player, player.Id);
            Assert.Equal("it010001", player.Equip[EquipType.Weapon]);
            Assert.Equal(new[] { "ma010101" }, player.Skill.Keys);
            // The player's exterior row may be either of two ids, so both are accepted.
            Assert.Contains(data.Exterior[GameConfig.Player].Id, new[] { "in0101", "in0115" });
            Assert.Equal("宋遠舟", data.Exterior[GameConfig.Player].FullName());
        }

        [Fact]
        public void SavedGameReadsBackMoneyInventoryCharactersAndRound()
        {
            GameData data = DataTestHelper.NewGame();
            data.Money = 321;
            data.MapId = "S0605";
            data.PlayerPostioion = new UnityEngine.Vector3(1, 2, 3);
            data.Inventory.Add("it010002", 2);
            data.Inventory.UseProps("it020001", data.Character["in0102"]);
            data.Character[GameConfig.Player].Trait.AddTrait("tr0003");
            data.Character[GameConfig.Player].HP = 70;
            data.Round.NextRound(TimeType.Day);
            data.EventCube["ec0001"].Position = new UnityEngine.Vector3(5, 0, 5);

            GameData loaded = GameDataHepler.LoadFile(GameDataHepler.SaveFile(data));
            Game.GameData = loaded;
            loaded.Initialize();

            Assert.Equal((321, "S0605"), (loaded.Money, loaded.MapId));
            Assert.Equal(new UnityEngine.Vector3(1, 2, 3), loaded.PlayerPostioion);
            Assert.Equal(2, loaded.Inventory.PropsCount("it010002"));
            Assert.Equal(2, loaded.Round.CurrentRound);
            // ec0001 keeps its changed position and a rotation of (0, 90, 0); an event cube id
            // with no row gives null.
            Assert.Equal((new UnityEngine.Vector3(5, 0, 5), new UnityEngine.Vector3(0, 90, 0)), (loaded.EventCube["ec0001"].Position, loaded.EventCube["ec0001"].Rotation));
            Assert.Null(loaded.EventCube["ec0999"]);
            Assert.Equal(data.Exterior[GameConfig.Player].Id, loaded.Exterior[GameConfig.Player].Id);
            CharacterInfoData player = loaded.Character[GameConfig.Player];
            // The trait chain and HP 70 survive the load. Attack 10 + 5 + 24 shows it010001 still
            // equipped, because it010002 was only added to the bag.
            Assert.Equal(new[] { "tr0001", "tr0003", "tr0004" }, player.Trait.Keys.OrderBy(k => k));
            Assert.Equal(70, player.HP);
            Assert.Equal(10 + 5 + 24, player.Property[CharacterProperty.Attack].Value);
            CharacterInfoData npc = loaded.Character["in0102"];
            // in0102 was given it020001 before saving, and its Max_HP comes back as 120 + 20 + 40
            // = 180.
            Assert.Equal("it020001", npc.Equip[EquipType.Cloth]);
            Assert.Equal(120 + 20 + 40, npc.Property[CharacterProperty.Max_HP].Value);
            Assert.Equal(SkillColumn.None, npc.Skill["ma010102"].Column);
            Assert.Equal(2, npc.Skill["ma010102"].Level);
        }

        [Fact]
        public void HeaderIsReadWithoutTheGameDataAndTheSaveListHasTwentySlots()
        {
            GameData data = DataTestHelper.NewGame();
            data.Quest.CurrentQuestId = "q0001";
            Directory.CreateDirectory("SaveData");
            // Slot 3 gets a real save; slot 5 gets text that is not a save.
            File.WriteAllBytes(string.Format(GameConfig.SaveFilePath, GamePlatform.SaveFileName(3, GameSaveType.Auto)), GameDataHepler.SaveFile(data));
            File.WriteAllText(string.Format(GameConfig.SaveFilePath, GamePlatform.SaveFileName(5, GameSaveType.Auto)), "not a save");

            var headers = new GamePlatform().ListSaveHeaderFile(GameSaveType.Auto);

            Assert.Equal(20, headers.Count);
            // Of the 20 entries only slot 3 has data, so the unreadable slot 5 counts as empty.
            Assert.Equal(new[] { 3 }, Enumerable.Range(0, 20).Where(i => headers[i].HasData));
            PathOfWuxiaSaveHeader header = headers[3];
            Assert.Equal(("宋遠舟", "入學試煉", 1, 1), (header.Name, header.QuestName, header.Year, header.Month));
            Assert.Equal(new byte[] { 1, 2, 3 }, header.ScreenShotData);
            Assert.Equal(data.GameVersion, header.GameVersion);
            // The same slot under Manual is empty, so Auto and Manual saves use separate file
            // names.
            Assert.False(new GamePlatform().ListSaveHeaderFile(GameSaveType.Manual)[3].HasData);
        }

        [Fact]
        public void SignatureDecidesTheLoadAndALeadingByteOrderMarkIsSkipped()
        {
            GameData data = DataTestHelper.NewGame();
            data.Money = 9;
            byte[] save = GameDataHepler.SaveFile(data);

            // EF BB BF is the UTF-8 byte order mark; with it in front, both the load and the
            // header read still succeed.
            byte[] withBom = new byte[] { 0xEF, 0xBB, 0xBF }.Concat(save).ToArray();
            Assert.Equal(9, GameDataHepler.LoadFile(withBom).Money);
            var header = new PathOfWuxiaSaveHeader();
            GameDataHepler.GetSaveHeader(withBom, ref header);
            Assert.True(header.HasData);

            // Swaps the leading signature for a different string. LoadFile then gives null, and
            // GetSaveHeader leaves the header passed by ref as it was.
            byte[] wrong = Encoding.ASCII.GetBytes("WUXIASCHOOL_B_0_9").Concat(save.Skip(GameConfig.GameDataHeader.Length)).ToArray();
            Assert.Null(GameDataHepler.LoadFile(wrong));
            var kept = new PathOfWuxiaSaveHeader { Name = "kept" };
            GameDataHepler.GetSaveHeader(wrong, ref kept);
            Assert.Equal("kept", kept.Name);
            // An empty array loads as null without throwing.
            Assert.Null(GameDataHepler.LoadFile(new byte[0]));
        }

        [Fact]
        public async Task AsyncFormsAndTheDebugTextSave()
        {
            GameData data = DataTestHelper.NewGame();
            data.Money = 77;

            GameData loaded = await GameDataHepler.LoadFileAsync(await GameDataHepler.SaveFileAsync(data));
            Assert.Equal(77, loaded.Money);

            Directory.CreateDirectory("SaveData");
            GameDataHepler.SaveFile(data, "debug");
            // The debug save is text: two signature lines, the player's name, a blank line, then
            // the data as JSON on the last line.
            string[] lines = File.ReadAllLines(string.Format(GameConfig.DebugSaveFilePath, "debug"));
            Assert.Equal(new[] { "WUXIASCHOOL_B_1_0", "WUXIASCHOOL_B_1_0", "宋遠舟", "" }, lines.Take(4));
            Assert.Contains("\"Money\":77", lines.Last());
        }
    }
}
