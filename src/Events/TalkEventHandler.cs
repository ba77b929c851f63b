/*
 * Opens the talk UI for a talk id looked up in Game.Data. When an owner entity is given, every
 * talk reachable from the first one gets that entity as its Entity variable in its condition and
 * behaviour. The player is also turned toward the owner's NPC model. If that NPC turns as well,
 * the first talk is set from the NPC's turn-completion callback instead of right away.
 */
using Fenratro.FSM;
using Fenratro.Data;
using Fenratro.Features;
using Fenratro.Utility;
using UnityEngine;
using System.Collections.Generic;
using Fenratro.FSM.Player;
using Fenratro.FSM.NPC;
using System;

namespace Fenratro.Events
{
    public class TalkEventHandler : GlobalEventHandler<TalkEventArgs>
    {
        public TalkEventHandler(EventRouter router) : base(router)
        {
        }

        public override void OnEvent(TalkEventArgs args)
        {
            var talk = Game.Data.Get<Talk>(args.TalkId);
            if (talk == null)
            {
                Logger.LogError("找不到編號: " + args.TalkId + "的對話");
                return;
            }

            // The view opens first. The talk is then set on it either immediately or after the NPC
            // finishes turning.
            var ui = Game.UI.Open<UI.UITalk>();

            var owner = args.Owner;
            if (owner != null)
            {
                var children = GetAllTalk(talk);
                for (int i = 0; i < children.Count; i++)
                {
                    var child = children[i];
                    if (child.Condition != null)
                        child.Condition.SetVariable("Entity", owner);
                    if (child.Behaviour != null)
                        child.Behaviour.SetVariable("Entity", owner);
                }

                // A player entity with PlayerStateMachine and ObjectComponent must exist whenever
                // an owner is passed, since both are dereferenced below.
                var playerEntity = Game.EntityManager.GetPlayerEntity();
                var playerFSM = playerEntity.GetComponent<PlayerStateMachine>();
                var playerObject = playerEntity.GetComponent<ObjectComponent>();
                var fsm = owner.GetComponent<NPCStateMachine>();
                var npc = owner.GetComponent<NpcComponent>();
                if (fsm != null && npc != null)
                {
                    // The direction is flattened to the horizontal plane. Example: NPC at (3,1,0)
                    // and player at (0,0,0) give (3,0,0) for the player, and the NPC gets (−3,0,0)
                    // to face back.
                    var dir = npc.Model.transform.localPosition - playerObject.Model.transform.localPosition;
                    dir.y = 0;
                    var turnCmd = new TrunEventArgs() { Direction = dir };
                    playerFSM.SendEvent("TURN", turnCmd);
                    if (npc.Behaviour.IsTurn)
                    {
                        var fsmTurnCmd = new TrunEventArgs()
                        {
                            Direction = -dir,
                            OnCompleted = () => ui.SetFirstTalk(talk, args.OnViewHide, onUIEnd: true),
                        };
                        fsm.SendEvent("TURN", fsmTurnCmd);
                        return; // 阻止執行UI
                    }
                }
            }

            ui.SetFirstTalk(talk, args.OnViewHide, args.OnUIEnd);
        }

        /// <summary>
        /// Walks the talk graph depth-first through NextTalk and FailTalk. The Contains checks skip
        /// talks already collected, so a link back to an earlier talk does not loop forever.
        /// </summary>
        List<Talk> GetAllTalk(Talk talk)
        {
            var list = new List<Talk>();
            var stack = new Stack<Talk>();
            stack.Push(talk);
            while (stack.Count > 0)
            {
                var current = stack.Pop();

                list.Add(current);

                if (current.NextTalk != null)
                {
                    var next = current.NextTalk;
                    int nextCount = next.Count;
                    int index = 0;
                    while (index < nextCount)
                    {
                        if (!list.Contains(next[index]))
                            stack.Push(next[index]);
                        index++;
                    }
                }

                if (current.FailTalk != null && !list.Contains(current.FailTalk))
                {
                    stack.Push(current.FailTalk);
                }
            }
            return list;
        }
    }
}
