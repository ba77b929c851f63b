/*
 * Holding state for scripted battle events. On entry it sets fsm.OnEvent, which other states check
 * to skip their own flow, and its empty input overrides ignore all keys and axes. OnEventFinish
 * clears the flag, reruns the win/lose check for the toggle time stored in fsm.Time, and sends
 * ENDBATTLE if the battle is decided. Otherwise it maps fsm.Time back to the event that re-enters
 * the interrupted state.
 */
using Fenratro.Battle;
using Fenratro.Controller;
using UnityEngine;

namespace Fenratro.FSM.Battle
{
    public class OnEvent : BattleState
    {
        protected override void OnEnable()
        {
            fsm.OnEvent = true;
        }

        protected override void OnDisable()
        {
        }

        public override void OnKeyUp(Key key)
        {
        }

        public override void OnKeyDown(Key key)
        {
        }

        public override void OnKeyHeld(Key key)
        {
        }

        public override void OnRightAxisMove(Vector2 axis)
        {
        }

        public override void OnLeftAxisMove(Vector2 axis)
        {
        }

        public override void OnDPadAxisMove(Vector2 axis)
        {
        }

        public override void OnThirdAxisMove(float axis)
        {
        }

        public void OnEventFinish()
        {
            fsm.OnEvent = false;

            fsm.WinLose.CheckWinLose(fsm.Time);

            if (fsm.WinLose.Type != WinLoseType.None)
            {
                SendEvent("ENDBATTLE");
                return;
            }

            switch (fsm.Time)
            {
                case Data.BattleEventToggleTime.BeginBattle:
                    SendEvent("BEGINBATTLE");
                    break;
                case Data.BattleEventToggleTime.BeginTurn:
                    SendEvent("BEGINTURN");
                    break;
                case Data.BattleEventToggleTime.BeginUnit:
                    SendEvent("BEGINUNIT");
                    break;
                case Data.BattleEventToggleTime.EndBattle:
                    SendEvent("ENDBATTLE");
                    break;
                case Data.BattleEventToggleTime.EndTurn:
                // EndTurn and EndAITurn both resume with ENDTURN; a time value not listed sends
                // nothing.
                case Data.BattleEventToggleTime.EndAITurn:
                    SendEvent("ENDTURN");
                    break;
                case Data.BattleEventToggleTime.EndUnit:
                    SendEvent("ENDUNIT");
                    break;
            }
        }
    }
}
