/*
 * Plays the real Game through map loads, time stages, nurturance commands, NPC rebuilding and
 * culling. Each test starts from a new game in free play, provided by WorldTestHelper, sends
 * LOADING or UI events to the FSM, and runs frames until the state settles. The world creator and
 * the object pool are also tested on their own after a plain boot. Saves go to the helper's
 * temporary folder, and log lines are read from its captured console output.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Fenratro.Creator;
using Fenratro.Data;
using Fenratro.Features;
using Fenratro.FSM.Main;
using Fenratro.Manager;
using Fenratro.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Fenratro.Tests
{
    /// <summary>
    /// Loading maps, free play and the world creator and pool, through the real Game.
    /// </summary>
    public class WorldTests : WorldTestHelper
    {
        [Fact]
        public void LoadingAnotherMapBuildsSceneMusicPlayerNpcsAndCubesThenPlayGoesOn()
        {
            NewGameInPlay();
            var npc = Npc;
            var player = Game.EntityManager.GetPlayerEntity();

            // The FSM enters Loading as soon as the event is sent; one second of frames is enough
            // to reach InGame again.
            Game.FSM.SendEvent("LOADING", new LoadingEventArgs { MapId = "S0202", TimeStage = TimeStage.Default });
            Assert.Equal("Loading", GameHost.State);
            GameHost.Run(1);

            Assert.Equal("InGame", GameHost.State);
            // PreMapId keeps the map the new game starts on, S0605, and the scene name differs
            // from the map id.
            Assert.Equal(("S0202", "S0605", "S02_02"), (Game.GameData.MapId, Game.GameData.PreMapId, SceneManager.GetActiveScene().name));
            Assert.Equal("In_bgm_02.wav", Game.MusicPlayer.current_music);
            // The player entity survives the load and is placed and turned by the new map, while
            // the NPC entity is replaced.
            Assert.Same(player, Game.EntityManager.GetPlayerEntity());
            Assert.Equal(new Vector3(1.5f, 0, -2), PlayerModel.transform.position);
            Assert.True(Vector3.Angle(new Vector3(1, 0, 0), PlayerModel.transform.forward) < 0.1f);
            Assert.NotSame(npc, Npc);
            Assert.True(Npc.GetComponent<NpcComponent>().Model.activeSelf);
            var cube = Game.EntityManager.GetEntities(EntityType.EVENTCUBE).Single();
            Assert.Equal(new Vector3(2, 0, 6), cube.GetComponent<EventCubeComponent>().Model.transform.position);
            // The game listener follows the player model's transform after the reload.
            Assert.Same(PlayerModel.transform, Game.GameListener.target);
        }

        [Fact]
        public void UnchangedLoadsKeepTheMapAndTheEndStageSendsThePlayerToHisRoom()
        {
            NewGameInPlay();
            var npc = Npc;

            // UnChange keeps the map, but IsNextTime still moves the round on to night, and the
            // NPCs are rebuilt anyway.
            Game.FSM.SendEvent("LOADING", new LoadingEventArgs { LoadType = LoadType.UnChange, TimeStage = TimeStage.Default, IsNextTime = true });
            GameHost.Run(1);
            Assert.Equal(("InGame", "S0605", (int)TimeType.Night), (GameHost.State, Game.GameData.MapId, Game.GameData.Round.CurrentTime));
            Assert.NotSame(npc, Npc);

            // The End stage moves the player to S0202 with his model shown and no nurturance
            // screen.
            Game.FSM.SendEvent("LOADING", new LoadingEventArgs { TimeStage = TimeStage.End });
            GameHost.Run(1);
            Assert.Equal(("S0202", TimeStage.End), (Game.GameData.MapId, Game.GameData.Round.CurrentStage));
            Assert.True(PlayerModel.activeSelf);
            Assert.Null(GameHost.Shown<UINurturance>());
        }

        [Fact]
        public void InHisRoomAtTheFreeStageTheNurturanceOpensAndTheAutosaveTakesTheSlotAfterTheNewest()
        {
            NewGameInPlay();
            // All auto slots get the same save, so their save times tie. The 20 ms pause gives
            // slot 7 a strictly later time, so it is the newest, and the autosave on entering the
            // room is expected to go to slot 8.
            GameHost.Await(Game.SaveAsync(GamePlatform.SaveFileName(0, GameSaveType.Auto)));
            for (int i = 1; i < GamePlatform.SlotCount; i++)
                File.Copy(string.Format(GameConfig.SaveFilePath, GamePlatform.SaveFileName(0, GameSaveType.Auto)), string.Format(GameConfig.SaveFilePath, GamePlatform.SaveFileName(i, GameSaveType.Auto)));
            Thread.Sleep(20);
            GameHost.Await(Game.SaveAsync(GamePlatform.SaveFileName(7, GameSaveType.Auto)));

            InHisRoomAtTheFreeStage();

            Assert.Equal("UINurturanceOpen", GameHost.State);
            // The idle id is picked from Ni0001 to Ni0003, so only its form is checked.
            Assert.Matches("^Ni000[1-3]$", Game.GameData.NurturanceIdleId);
            Assert.False(PlayerModel.activeSelf);
            var nurturance = GameHost.Shown<UINurturance>();
            Assert.Equal(new[] { "nu0001", "nu0002" }, nurturance.Orders.Select(x => x.Id));
            Assert.Equal(Game.GameData.Round.TotalTime, Game.GameData.AutoSaveTotalTime);
            // The save is written on another thread, so real time has to pass.
            for (int i = 0; i < 500 && !Newest(8); i++)
            {
                Thread.Sleep(10);
                HostLoop.Step(GameHost.Frame);
            }
            Assert.True(Newest(8));
        }

        /// <summary>
        /// True when the slot's save time is the latest and no other slot shares it; headers are
        /// indexed by slot number.
        /// </summary>
        private static bool Newest(int slot)
        {
            var headers = Game.Platform.ListSaveHeaderFile(GameSaveType.Auto);
            return headers.All(h => h.SaveTime <= headers[slot].SaveTime) && headers.Count(h => h.SaveTime == headers[slot].SaveTime) == 1;
        }

        /// <summary>
        /// The next day begins in the room (the round's force map), then the free stage comes.
        /// </summary>
        private static void InHisRoomAtTheFreeStage()
        {
            // The sequence must be Free and then Begin: Begin is expected to land on the force
            // stage in S0202, and an unchanged load then moves on to Free without leaving the
            // room.
            Game.FSM.SendEvent("LOADING", new LoadingEventArgs { TimeStage = TimeStage.Free });
            GameHost.Run(1);
            Game.FSM.SendEvent("LOADING", new LoadingEventArgs { TimeStage = TimeStage.Begin });
            GameHost.Run(1);
            Assert.Equal(("InGame", "S0202", TimeStage.Force), (GameHost.State, Game.GameData.MapId, Game.GameData.Round.CurrentStage));
            Game.FSM.SendEvent("LOADING", new LoadingEventArgs { LoadType = LoadType.UnChange, TimeStage = TimeStage.Free });
            GameHost.Run(1);
        }

        [Fact]
        public void AnOpenCommandRunsItsCinematicIntoTheNextTimeWithItsRewardsAndAClosedOneStays()
        {
            NewGameInPlay();
            InHisRoomAtTheFreeStage();
            var nurturance = GameHost.Shown<UINurturance>();
            int money = Game.GameData.Money;

            // nu0002 is closed, so it only logs its message; the time of day and the money stay as
            // they were.
            nurturance.Choose("nu0002");
            GameHost.Run(1);
            Assert.Equal(("UINurturanceOpen", (int)TimeType.Day, money), (GameHost.State, Game.GameData.Round.CurrentTime, Game.GameData.Money));
            Assert.Contains("[UI] UINurturance: 尚未結識同窗", output.ToString());

            // nu0001 goes through Loading while its cinematic plays, then returns at night with
            // its cost of 10 taken and the cinematic cleared.
            nurturance.Choose("nu0001");
            Assert.Equal("Loading", GameHost.State);
            Assert.False(InNurturance.cinematic.IsComplete());
            RunUntil("UINurturanceOpen", 5);
            Assert.Equal(((int)TimeType.Night, money - 10), (Game.GameData.Round.CurrentTime, Game.GameData.Money));
            Assert.Null(InNurturance.cinematic);
        }

        [Fact]
        public void FreePlayRebuildsAnNpcWhoseBehaviourChangedAndRunsItsSchedule()
        {
            NewGameInPlay();
            var npc = Npc;
            Assert.Same(Game.GameData.Behaviour["bh0102_01"], npc.GetComponent<NpcComponent>().Behaviour);

            // Lets the second behaviour's create condition match the Free stage, so leaving the UI
            // is expected to replace the NPC.
            Game.GameData.Behaviour["bh0102_02"].CreateCondition.SetVariable("Stage", "Free");
            // Opening UI pauses the NPC's state machine; UI_END and a short run rebuild the NPC
            // with the new behaviour.
            Game.FSM.SendEvent("UI");
            Assert.True(npc.GetComponent<NPCStateMachine>().IsPause);
            Game.FSM.SendEvent("UI_END");
            GameHost.Run(0.1f);

            Assert.NotSame(npc, Npc);
            Assert.DoesNotContain(npc, Game.EntityManager.GetEntities(EntityType.NPC));
            Assert.Same(Game.GameData.Behaviour["bh0102_02"], Npc.GetComponent<NpcComponent>().Behaviour);
            var schedule = Npc.GetComponent<NpcSchedulerComponent>();
            Assert.True(schedule.IsRunning);
            // The schedule logs the animations it plays and finishes within two seconds.
            Assert.Contains("plays Walk_01, Idle_01", output.ToString());
            GameHost.Run(2f);
            Assert.True(schedule.IsComplete());
        }

        [Fact]
        public void CullingShowsOnlyTheModelsNearThePlayerWhileEnabled()
        {
            NewGameInPlay();
            var model = Npc.GetComponent<NpcComponent>().Model;
            Assert.True(model.activeSelf);

            // At 100 units away the NPC model is hidden after a frame.
            PlayerModel.transform.position = new Vector3(100, 0, 0);
            GameHost.Run(0.1f);
            Assert.False(model.activeSelf);

            // While the culler is disabled, models keep their last state even when the player
            // comes back.
            Game.Culler.Enabled = false;
            PlayerModel.transform.position = Vector3.zero;
            GameHost.Run(0.1f);
            Assert.False(model.activeSelf);
            // Enabling the culler shows the model again at once, with no frame run in between.
            Game.Culler.Enabled = true;
            Assert.True(model.activeSelf);
        }

        [Fact]
        public void TheWorldCreatorRunsItsStepsInTurnAndReportsEachThenCompletes()
        {
            GameHost.Boot();
            var creator = new GameWorldCreator();
            var model = new GameObject("model");
            int updated = 0, completed = 0;
            creator.Updated += n => updated += n;
            creator.Completed += () => completed++;

            creator.AddCreator(new PlayerWaitInfo(model.transform, new Vector3(1, 2, 3), new Vector3(-1, 0, 0)));
            // A wait info with no transform is not added, so the count stays at 1.
            creator.AddCreator(new PlayerWaitInfo(null, Vector3.zero, Vector3.forward));
            Assert.False(creator.IsFinished);
            Assert.Equal(1, creator.Count);

            // After 0.15 s the position is already set but Updated has not fired; after another
            // 0.5 s, Updated adds up to 2, Completed fires once and the facing is applied.
            GameHost.Run(0.15f);
            Assert.Equal(new Vector3(1, 2, 3), model.transform.position);
            Assert.Equal(0, updated);
            GameHost.Run(0.5f);
            Assert.Equal((2, 1, true), (updated, completed, creator.IsFinished));
            Assert.True(Vector3.Angle(new Vector3(-1, 0, 0), model.transform.forward) < 0.1f);

            // A creator whose prefab path does not exist still reaches done.
            var missing = new EventCubeCreateInfo("EventCube/none.prefab", null, new EventCube { Id = "ec9999" });
            missing.StartCreate();
            GameHost.Run(0.1f);
            Assert.True(missing.isDone);
        }

        [Fact]
        public void ThePoolGrowsByItsInflationTypeAndTakesBackOnlyItsOwnObjects()
        {
            GameHost.Boot();
            var pool = new GameWorldPool();
            var prefab = GameObject.CreatePrefab("box");
            // Two objects to start with, and DOUBLE growth, so taking a third is expected to grow
            // the pool to four.
            pool.InitPool("box", prefab, 2, PoolInflationType.DOUBLE);
            Assert.Null(pool.GetObjectFromPool("none", prefab));

            var taken = Enumerable.Range(0, 3).Select(_ => pool.GetObjectFromPool("box", prefab)).ToList();
            Assert.All(taken, go => Assert.True(go.activeSelf && go.transform.parent == null));
            Assert.Equal(3, taken.Distinct().Count());
            // FindObjectsOfType skips inactive objects by default, so the three taken are found
            // and the one idle in the pool is the added one.
            Assert.Equal(4, Object.FindObjectsOfType<PoolObject>().Length + 1);

            // A second return of the same object and an object from outside the pool have no
            // visible effect.
            pool.ReturnObjectToPool(taken[0]);
            pool.ReturnObjectToPool(taken[0]);
            pool.ReturnObjectToPool(new GameObject("stranger"));
            Assert.False(taken[0].activeSelf);
            // With false, the object comes back still inactive, and the next request gives a
            // different object.
            Assert.Same(taken[0], pool.GetObjectFromPool("box", prefab, false));
            Assert.False(taken[0].activeSelf);
            Assert.NotSame(taken[0], pool.GetObjectFromPool("box", prefab));

            // An unknown pool name with a prefab and a size creates that pool on demand and tags
            // the object with its name.
            var auto = pool.GetObjectFromPool("ball", GameObject.CreatePrefab("ball"), true, 1);
            Assert.Equal("ball", auto.GetComponent<PoolObject>().poolName);

            // Clearing leaves objects that are out of the pool alive, and afterwards the box pool
            // no longer exists.
            pool.ClearPool();
            GameHost.Run(0.1f);
            Assert.True(taken[1] != null);
            Assert.Null(pool.GetObjectFromPool("box", prefab));
        }
    }
}
