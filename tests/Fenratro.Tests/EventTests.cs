/*
 * Tests the EventRouter that the booted Game builds, by sending events through Game.Event and
 * stepping frames with GameHost and HostLoop. The cases cover these paths: buffered sends that
 * wait for a frame and keep their order, talks that turn the player and the NPC toward each other
 * before UITalk opens, effects placed on attach points or targets or flown toward a target, an
 * actor's animation event track, weapon unfolding, timed object creation and battle-move
 * callbacks. Each test rebuilds Game first, and log lines are checked through the inherited output
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenratro.Actor;
using Fenratro.Animation;
using Fenratro.Data;
using Fenratro.Events;
using Fenratro.Features;
using Fenratro.UI;
using UnityEngine;
using Xunit;

namespace Fenratro.Tests
{
    /// <summary>
    /// The event router that Game builds, and its handlers.
    /// </summary>
    public class EventTests : WorldTestHelper
    {
        /// <summary>
        /// The cast holds only once GameHost has booted the real Game; the recording router in
        /// DataTestHelper is not an EventRouter, so the cast would throw there.
        /// </summary>
        private static EventRouter Router => (EventRouter)Game.Event;

        private class Ping : EventArgs
        {
            public int N;
        }

        /// <summary>
        /// Constructing this handler is enough for it to receive Ping: the test never calls
        /// AddListener and still sees every buffered Ping delivered.
        /// </summary>
        private class Pings : GlobalEventHandler<Ping>
        {
            public readonly List<int> Got = new List<int>();

            public Pings(EventRouter router) : base(router)
            {
            }

            public override void OnEvent(Ping e)
            {
                Got.Add(e.N);
                // Sending N = 3 while N = 1 is being handled shows that an event buffered during
                // delivery still goes out in the same frame, after the ones already queued.
                if (e.N == 1)
                    router.Send(new Ping { N = 3 }, true);
            }
        }

        [Fact]
        public void BufferedEventsWaitForTheFrameThenGoOutInOrder()
        {
            GameHost.Boot();
            var pings = new Pings(Router);

            // The second argument true buffers the send, so nothing arrives until the frame is
            // stepped. One step then delivers 1 and 2, plus the 3 that was queued while 1 was
            // being handled.
            Router.Send(new Ping { N = 1 }, true);
            Router.Send(new Ping { N = 2 }, true);
            Assert.Empty(pings.Got);
            HostLoop.Step(GameHost.Frame);
            Assert.Equal(new[] { 1, 2, 3 }, pings.Got);

            // After removal the unbuffered Ping 4 reaches no handler, so the count stays at 3, and
            // the router logs a message naming Ping.
            Router.RemoveListener(pings);
            Router.Send(new Ping { N = 4 });
            Assert.Equal(3, pings.Got.Count);
            Assert.Contains("Ping 無此型別的事件處理器", output.ToString());
        }

        [Fact]
        public void TalkingToAnNpcTurnsBothThenShowsTheLinesWithTheOwnerBound()
        {
            NewGameInPlay();
            var npc = Npc;
            var npcModel = npc.GetComponent<NpcComponent>().Model;
            bool hidden = false;
            // Pausing the NPC's state machine holds the talk back: half a second later UITalk
            // still has no current line. Once the NPC is unpaused, the turn and the lines follow.
            npc.GetComponent<NPCStateMachine>().IsPause = true;

            Game.Event.Send(new TalkEventArgs { TalkId = "tk0001", Owner = npc, OnViewHide = () => hidden = true });
            GameHost.Run(0.5f);
            Assert.Null(GameHost.Shown<UITalk>().Current);
            npc.GetComponent<NPCStateMachine>().IsPause = false;
            GameHost.Run(0.5f);

            // Both actors must face each other to within half a degree: the player faces along dir
            // and the NPC faces along -dir.
            var dir = npcModel.transform.position - PlayerModel.transform.position;
            Assert.True(Vector3.Angle(dir, PlayerModel.transform.forward) < 0.5f);
            Assert.True(Vector3.Angle(-dir, npcModel.transform.forward) < 0.5f);
            var talk = GameHost.Shown<UITalk>();
            // The talk's behaviour gets the NPC bound as its Entity variable, and the first shown
            // line is tk0001 with one it040001 held.
            Assert.Same(npc, Game.Data.Get<Talk>("tk0001").Behaviour.GetVariable<Artemis.Entity>("Entity"));
            Assert.Equal(("tk0001", 1), (talk.Current.Id, Game.GameData.Inventory.PropsCount("it040001")));

            // Advancing past the talk hides it, runs the OnViewHide callback and returns the main
            // state to InGame.
            talk.Next();
            Assert.True(hidden);
            Assert.Null(GameHost.Shown<UITalk>());
            Assert.Equal("InGame", GameHost.State);
        }

        [Fact]
        public void AnUnknownTalkOnlyLogs()
        {
            GameHost.Boot();
            // An unknown id only logs; UITalk is never created, so Get returns null rather than a
            // hidden screen.
            Game.Event.Send(new TalkEventArgs { TalkId = "nope" });
            Assert.Contains("找不到編號: nope的對話", output.ToString());
            Assert.Null(Game.UI.Get<UITalk>());
        }

        [Fact]
        public void EffectsLandOnTheAttachPointOnEachTargetOrFlyAndAMissingOneLogs()
        {
            GameHost.Boot();
            var source = new GameObject("source");
            source.AddComponent<AnimalEffectPoint>();
            // The Head point sits at local (0, 2, 0) with scale 2 and a 90° yaw. An effect offset
            // of (0, 1, 0) is scaled to (0, 2, 0), giving the expected world position (0, 4, 0).
            var head = new GameObject(nameof(AnimalAttachPoint.Head));
            head.transform.SetParent(source.transform);
            head.transform.localPosition = new Vector3(0, 2, 0);
            head.transform.localScale = Vector3.one * 2;
            head.transform.rotation = Quaternion.Euler(0, 90, 0);
            var targets = new List<GameObject> { new GameObject("a"), new GameObject("b") };
            targets[1].transform.position = new Vector3(4, 0, 0);

            Game.Event.Send(new EffectEventArgs { PrefabPath = "fx_cast", Source = source, ParentAttachPoint = AnimalAttachPoint.Head, Position = new Vector3(0, 1, 0), Rotation = new Vector3(90, 0, 0), IgnoreParentRotation = true, Duration = 0.5f });
            // The clone exists as soon as Send returns, so it can be found before the frame runs;
            // its position and facing are checked after one frame.
            Transform onHead = head.transform.Find("fx_cast(Clone)");
            HostLoop.Step(GameHost.Frame);
            Assert.True(onHead.position == new Vector3(0, 4, 0));
            Assert.True(onHead.forward == Quaternion.Euler(0, 90, 0) * Quaternion.Euler(90, 0, 0) * Vector3.forward);
            // With IsOnTarget, one clone is parented under each of the two targets.
            Game.Event.Send(new EffectEventArgs { PrefabPath = "fx_cast", Source = source, Target = targets, IsOnTarget = true, Duration = 0.5f });
            Assert.All(targets, t => Assert.NotNull(t.transform.Find("fx_cast(Clone)")));
            // Only the second target, at (4, 0, 0), is sent. Single() also checks that the earlier
            // sends made no MoveTo. With a duration of 1 s, after 0.5 s the flyer should be near
            // the midpoint (2, 0, 0) and facing +x.
            Game.Event.Send(new EffectEventArgs { PrefabPath = "fx_cast", Source = source, Target = targets.Skip(1).ToList(), IsOnTarget = true, IsEmitter = true, IsEmitForward = true, Duration = 1 });
            var flying = UnityEngine.Object.FindObjectsOfType<EffectEventHandler.MoveTo>().Single();
            GameHost.Run(0.5f);
            Assert.True(Vector3.Distance(new Vector3(2, 0, 0), flying.transform.position) < 0.2f);
            Assert.True(flying.transform.forward == new Vector3(1, 0, 0));
            // About 0.63 s have now passed since the Head effect started: one frame, then 0.5 s,
            // then 0.1 s. That is past its 0.5 s duration, so it has been removed.
            GameHost.Run(0.1f);
            Assert.Null(head.transform.Find("fx_cast(Clone)"));

            Game.Event.Send(new EffectEventArgs { PrefabPath = "fx_none", Source = source });
            Assert.Contains("找不到特效檔，路徑 = fx_none", output.ToString());
        }

        [Fact]
        public void AnActorsEventTrackSendsItsEffectAtItsTime()
        {
            GameHost.Boot();
            var actor = new GameObject("actor").AddComponent<NPCActorController>();
            // The test_cast clip's track must send fx_cast by 0.3 s and try the missing fx_missing
            // only after that, but by 0.5 s.
            actor.PlayAnimations(new[] { new Fenratro.Flow.AnimationClipInfo { ClipName = "test_cast" } });
            GameHost.Run(0.3f);
            Assert.NotNull(actor.transform.Find("fx_cast(Clone)"));
            Assert.DoesNotContain("fx_missing", output.ToString());
            GameHost.Run(0.2f);
            Assert.Contains("找不到特效檔，路徑 = fx_missing", output.ToString());
        }

        [Fact]
        public void WeaponsUnfoldObjectsAreCreatedAndBattleEventsReachTheirSubscribers()
        {
            GameHost.Boot();
            var model = new GameObject("model");
            var weapon = new GameObject("sword").AddComponent<WeaponAnimController>();
            weapon.transform.SetParent(model.transform);
            model.AddComponent<NPCActorController>().OverrideDefault(new CharacterExteriorData());
            // The unfold event's Source is the model, yet the weapon is a child of it, and that
            // child's IsUnfolded flag is set.
            Game.Event.Send(new UnfoldingWeaponEventArgs { Source = model, IsOpen = true });
            Assert.True(weapon.IsUnfolded);

            Game.Event.Send(new ObjectCreateEventArgs { PrefabPath = "Effects/fx_cast.prefab", Parent = model.transform, Position = new Vector3(0, 1, 0), Duration = 0.5f });
            var created = model.transform.Find("fx_cast(Clone)").gameObject;
            Assert.Equal((model.transform, new Vector3(0, 1, 0)), (created.transform.parent, created.transform.position));
            // The 0.5 s duration has passed by 0.6 s. The Unity == overload reports the destroyed
            // object as null, which Assert.Null on the reference would not.
            GameHost.Run(0.6f);
            Assert.True(created == null);
            Game.Event.Send(new ObjectCreateEventArgs { PrefabPath = "none.prefab" });
            Assert.Contains("找不到物件，路徑 = none.prefab", output.ToString());

            BattlMoveEventArgs moved = null;
            // The router's battle-move handler raises BattleMovePostProcess with the sent args, so
            // the mover, the move and the time all come back unchanged.
            Router.BattleMoveEventHander.BattleMovePostProcess += e => moved = e;
            Game.Event.Send(new BattlMoveEventArgs { Mover = model, Move = BattleMoveEventNode.MoveTo.Target, MoveTime = 0.4f });
            Assert.Equal((model, BattleMoveEventNode.MoveTo.Target, 0.4f), (moved.Mover, moved.Move, moved.MoveTime));
        }
    }
}
