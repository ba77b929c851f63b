/*
 * Checks how DataProvider reads the shipped tables. It covers converters for nested fields,
 * vectors and colours in JSON, a missing table, icons loaded after parsing, mantra effects, the
 * rules of other tables, flow graphs read from JSON, and RoundManager stepping through times,
 * months and years. Images wraps ResourceProvider so a test can choose which image paths exist
 * while text tables still load from the files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Data.Converter;
using Fenratro.Flow;
using Fenratro.Manager;
using Fenratro.Resource;
using UnityEngine;
using Xunit;

namespace Fenratro.Tests
{
    public class DataTableTests
    {
        /// <summary>
        /// The shipped tables, with images only at the paths given and every load recorded.
        /// </summary>
        private class Images : IResourceProvider
        {
            private readonly ResourceProvider files = new ResourceProvider();
            private readonly string[] images;
            public readonly List<string> Loaded = new List<string>();

            public Images(params string[] images) => this.images = images;

            public T Load<T>(string path) where T : UnityEngine.Object
            {
                // TextAsset loads pass through so the tables still parse. Any other load is
                // recorded and answered with a Sprite named after the path, or with null if the
                // path is not listed.
                if (typeof(T) == typeof(TextAsset))
                    return files.Load<T>(path);
                Loaded.Add(path);
                return images.Contains(path) ? (T)(UnityEngine.Object)new Sprite { name = path } : null;
            }

            /// <summary>
            /// Completes at once with the synchronous result.
            /// </summary>
            public Task<T> LoadAsync<T>(string path) where T : UnityEngine.Object => Task.FromResult(Load<T>(path));

            public Task LoadSceneAsync(string path) => Task.CompletedTask;
        }

        [Fact]
        public void TablesAreReadThroughTheirConverters()
        {
            var data = new DataProvider(new ResourceProvider());

            CharacterInfo info = data.Get<CharacterInfo>("in0102");
            Assert.Equal((2, Element.Wood, false, 1.5f), (info.Level, info.Element, info.CanChangeElement, info.GrowthFactor));
            // Equip slots are read by position; only the second slot, it020001, is set.
            Assert.Equal(("", "it020001", ""), (info.Equip[0], info.Equip[1], info.Equip[2]));
            Assert.Equal(120, info.Property[CharacterProperty.Max_HP]);
            Assert.Equal((2, 2), (info.GrowProperty[CharacterUpgradableProperty.Str].Min, info.GrowProperty[CharacterUpgradableProperty.Str].Max));
            Assert.Equal(("ma010102", 2, SkillColumn.None), (info.Skills[0].Id, info.Skills[0].Level, info.Skills[0].Column));
            Assert.Equal(new List<PropsCategory> { PropsCategory.Sword, PropsCategory.Herb }, data.Get<CharacterExterior>("in0115").PreferenceType);
            Assert.Equal(new Vector3(1.5f, 0, -2), data.Get<Map>("S0202").DefaultPosition);

            Props props = data.Get<Props>("it040003");
            Assert.Equal(PropsCategory.Elixir, props.PropsCategory);
            // Each effect prints back in its table form through ToText.
            Assert.Equal("(BattleBuffer, bf0001, 1)(BattleClearBuffer, Negative, 1)", string.Concat(props.PropsEffect.Select(e => e.ToText())));
            Assert.Equal(PropsCategory.Fist, new Props().PropsCategory);
            Assert.Equal(new List<string> { "in0102" }, data.Get<Props>("it050001").CanUseID);
            Assert.IsType<PropsBattleProperty>(data.Get<Props>("it030001").PropsEffect.Single());

            // Unknown and null ids give null. The full list has 10 rows, and each call returns the
            // same list instance.
            Assert.Null(data.Get<Props>("it999999"));
            Assert.Null(data.Get<Props>(null));
            Assert.Equal(10, data.Get<Props>().Count);
            Assert.Same(data.Get<Props>(), data.Get<Props>());
        }

        [Fact]
        public void VectorsAndColoursInTheirJsonForms()
        {
            var cells = (List<CellData>)new CellDataConverter().StringToField("[{\"Pos\":{\"x\":1,\"z\":2},\"Coord\":{\"x\":3,\"y\":-1},\"Element\":\"Fire\"}]");
            // Pos puts x and z into a Vector3 with y 0. GetKey adds -2 as a third coordinate, so 3
            // + (-1) + (-2) = 0. Walkable, absent from the JSON, reads true.
            Assert.Equal((new Vector3(1, 0, 2), "3,-1,-2", Element.Fire, true), (cells[0].Pos, cells[0].GetKey(), cells[0].Element, cells[0].Walkable));

            var color = (ColorChannel)new JsonConverter<ColorChannel>().StringToField("{\"Channel_1\":\"1,0,0\",\"Channel_2\":\"0,0,1,0.5\",\"Opacity\":0.5}");
            // A three-part colour gets alpha 1, and a four-part one takes its fourth value as
            // alpha. Channel_3, absent from the JSON, reads green 1.
            Assert.Equal((1f, 0f, 1f), (color.Channel_1.r, color.Channel_1.g, color.Channel_1.a));
            Assert.Equal((0.5f, 1f, 0.5f), (color.Channel_2.a, color.Channel_3.g, color.Opacity));
            // A Vector3 can also be read from a comma-separated string.
            Assert.Equal(new Vector3(1, 2.5f, 3), Newtonsoft.Json.JsonConvert.DeserializeObject<GameCameraData>("{\"AnchorPoint\":\"1,2.5,3\"}").AnchorPoint);
        }

        [Fact]
        public void AMissingTableLogsAndIsEmpty()
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // Console output is redirected to read the log, and restored in finally so a failing
            // assert can't leave it redirected.
            Console.SetOut(output);
            try
            {
                Assert.Empty(new DataProvider(new ResourceProvider()).Get<Achievement>());
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("Achievement.txt", output.ToString());
        }

        [Fact]
        public void AfterParseHooksLoadIconsWithTheirFallbacks()
        {
            // Only these three image paths exist; every other icon load gives null.
            var images = new Images("Image/Icon/si010001.png", "Image/Icon/mi0101.png", "Image/HeadProtrait/in0102_General_s.png");
            var data = new DataProvider(images);

            Assert.Equal("Image/Icon/si010001.png", data.Get<Skill>("ma010101").Icon.name);
            Assert.Null(data.Get<Skill>("ma020101").Icon);
            Assert.Equal("Image/Icon/mi0101.png", data.Get<Mantra>("xinfa0101").Icon.name);
            Assert.Null(data.Get<Mantra>("xinfa0102").Icon);
            // bk0001 first tries Image/Icon/bi0001.png, gets nothing and falls back to si010001,
            // as the load order checked below shows.
            Assert.Equal("Image/Icon/si010001.png", data.Get<Book>("bk0001").Icon.name);
            Assert.Equal("Image/HeadProtrait/in0102_General_s.png", data.Get<Nurturance>("nu0002").Icon.name);
            Assert.Null(data.Get<Nurturance>("nu0001").Icon);
            Assert.Equal(new[] { "Image/Icon/bi0001.png", "Image/Icon/si010001.png" }, images.Loaded.Skip(images.Loaded.IndexOf("Image/Icon/bi0001.png")).Take(2));
            // Outside play mode the escaped \n stays as a backslash and an n; StringTool.Replace
            // with false turns it into a newline.
            Assert.Equal(Application.isPlaying ? "第一行\n第二行" : "第一行\\n第二行", data.Get<StringTable>("st0001").Text);
            Assert.Equal("第一行\n第二行", Utility.StringTool.Replace(data.Get<StringTable>("st0001").Text, false));
        }

        [Fact]
        public void MantraEffectsAndDescriptions()
        {
            Mantra mantra = new DataProvider(new ResourceProvider()).Get<Mantra>("xinfa0101");

            MantraEffectDescription run = mantra.MantraRunEffectDescription[0];
            // With no level the description is plain. At level 1 the label and text each get a
            // colour tag; at level 4 the level-5 entry is wrapped in one other colour.
            Assert.Equal("運行：攻擊提升, 隨等級成長", run.GetDescription());
            Assert.Equal("<color=#F5CE78>運行：</color>\n<color=#00ff00>攻擊提升, 隨等級成長</color>", run.GetDescription(1));
            Assert.Equal("<color=#8A8A8A>五成：\n防禦提升</color>", mantra.MantraRunEffectDescription[1].GetDescription(4));
            Assert.Equal("(1, 運行：攻擊提升, 隨等級成長)(5, 五成：防禦提升)", string.Concat(mantra.MantraRunEffectDescription.Select(e => e.ToText())));

            MantraPropertyEffect attack = mantra.MantraPropertyEffects[0];
            Assert.Equal((BattleProperty.Attack, Method.Add), (attack.Property, attack.Method));
            // The attack effect gives 15 for (3, 10, 0). The second effect gives 0 at level 2 and
            // 24 at level 6 with the other arguments unchanged.
            Assert.Equal(15, attack.GetValue(3, 10, 0));
            Assert.Equal(0, mantra.MantraPropertyEffects[1].GetValue(2, 10, 200));
            Assert.Equal(24, mantra.MantraPropertyEffects[1].GetValue(6, 10, 200));
            // The buffer effect gives null at level 4 and bf0001 from level 5.
            Assert.Null(mantra.BufferEffects[0].GetBufferId(4));
            Assert.Equal("bf0001", mantra.BufferEffects[0].GetBufferId(5));
        }

        [Fact]
        public void RulesOfTheOtherTables()
        {
            var data = new DataProvider(new ResourceProvider());

            List<ShopPeriod> periods = data.Get<Shop>("sh0001").ShopPeriods;
            // Of rounds 0 to 9, the periods of sh0001 cover 1, 2 and 5 through 8.
            Assert.Equal(new[] { 1, 2, 5, 6, 7, 8 }, Enumerable.Range(0, 10).Where(r => periods.Any(p => p.CheckInPeriod(r))));

            List<NurturanceReward> rewards = data.Get<Nurturance>("nu0001").Rewards;
            Assert.Equal(CharacterUpgradableProperty.Str, ((NurturanceRewardUpgradableProperty)rewards[0]).Prop);
            Assert.Equal("(0,0,30)(2,0,-10)", string.Concat(rewards.Select(r => r.ToText())));
            // Get with a type value that has no reward kind gives null.
            Assert.Null(NurturanceReward.Get((NurturanceRewardType)9, 0, 1));

            Quest quest = data.Get<Quest>("q0001");
            Assert.Equal(("it010002", "Money", 50), (quest.EvaluationReward[EvaluationLevel.A].Id, quest.EvaluationReward[EvaluationLevel.C].Id, quest.EvaluationReward[EvaluationLevel.C].Count));
            // A quest with no next quest holds an empty string, not null.
            Assert.Equal(string.Empty, quest.NextQuestId);
            Evaluation evaluation = data.Get<Evaluation>("ev0001");
            Assert.Equal((10, "全員存活, 無人倒下"), (evaluation.EvaluationPointInfo[0].Value, evaluation.EvaluationPointInfo[0].Description));

            Book book = data.Get<Book>("bk0001");
            Assert.Equal((5, "無閱讀條件", "rw_xinfa0101"), (book.MaxReadTime, book.ReadConditionDescription, book.ReadEffect.Single()));
            Assert.Equal(WeatherType.Rainy, data.Get<Round>("2").WeatherType);

            Assert.Equal("tk0002", data.Get<Talk>("tk0001").FailTalkId);

            ComplexValue number = 12;
            ComplexValue text = "abc";
            // ComplexValue converts implicitly from int and string; text cast to int reads 0.
            Assert.Equal(("12", 0, "abc"), ((string)number, (int)text, (string)text));
        }

        [Fact]
        public void FlowGraphRunsItsNodesInOrderAndReadsItsVariables()
        {
            DataTestHelper.NewGame();
            string json = "[{\"$type\":\"Fenratro.Flow.RewardProps, Fenratro\",\"propsId\":\"it040001\",\"method\":\"Add\",\"value\":2},"
                + "{\"$type\":\"Fenratro.Flow.CheckVariable, Fenratro\",\"name\":\"Id\",\"value\":\"7\"}]";
            // Two nodes chosen by $type: a reward of two it040001, then a check of variable Id
            // against "7".
            BaseFlowGraph graph = BaseFlowGraph.FromJson<BaseFlowGraph>(json);

            // Each GetValue runs the nodes in order, so the reward runs on both calls and the
            // count reaches 4. Only the second call sees Id, where the int 7 matches "7".
            Assert.False(graph.GetValue<bool>());
            graph.SetVariable("Id", 7);
            Assert.True((bool)graph.GetValue());
            Assert.Equal(4, Game.GameData.Inventory.PropsCount("it040001"));

            // Running the first node alone adds two more, making 6.
            Assert.Equal(Status.Success, ((RewardProps)graph.List[0].Node).GetValue());
            Assert.Equal(6, Game.GameData.Inventory.PropsCount("it040001"));
            Assert.Null(new BaseFlowGraph().GetValue());
            // An unknown $type fails during deserialization.
            Assert.Throws<Newtonsoft.Json.JsonSerializationException>(() => BaseFlowGraph.FromJson<BaseFlowGraph>("[{\"$type\":\"Fenratro.Flow.Nothing, Fenratro\"}]"));
        }

        [Fact]
        public void RoundsRunThroughTimesMonthsAndYearsAndTellTheirChanges()
        {
            DataTestHelper.NewGame();
            RoundManager round = Game.GameData.Round;
            var changed = new List<string>();
            // Every property change is recorded in order, so the list below also checks which
            // properties fire and how often.
            round.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            round.NextTime();
            round.NextTime();
            Assert.Equal(((int)TimeType.Night, 1), (round.CurrentTime, round.TotalTime));
            round.NextRound(TimeType.Day);
            // NextRound reaches round 2 at Day; round 2's row brings Rainy weather and the forced
            // map S0202.
            Assert.Equal((2, (int)TimeType.Day, (int)WeatherType.Rainy, 2), (round.CurrentRound, round.CurrentTime, round.CurrentWeather, round.TotalTime));
            Assert.Equal("S0202", round.Item.ForceMapId);
            round.SetStage(TimeStage.Force);
            Assert.Equal(new[] { "CurrentTime", "TotalTime", "TotalTime", "CurrentRoundOfMonth", "CurrentTime", "CurrentRound", "CurrentWeather", "CurrentStage" }, changed);

            for (int i = 0; i < 47; i++)
                round.NextRound(TimeType.Day);
            // 47 more rounds reach round 49, the first round of month 1 in year 2, so a year here
            // spans 48 rounds. Item is then null and the weather reads Sunny.
            Assert.Equal((49, 2, 1, 1), (round.CurrentRound, round.CurrentYear, round.CurrentMonth, round.CurrentRoundOfMonth));
            Assert.Null(round.Item);
            Assert.Equal((int)WeatherType.Sunny, round.CurrentWeather);
        }
    }
}
