/*
 * Turns a player or NPC model toward a direction, one frame's step at a time. OnEnable takes the
 * arguments from eventArgs and tries a zero-length step, which finishes at once when there is
 * nothing to turn. Update then advances by deltaTime. The last step sends FINISHED back to Idle
 * and then runs the callback.
 */
using Fenratro.Features;
using Fenratro.FSM.Player;
using UnityEngine;

namespace Fenratro.FSM.NPC
{
    /// <summary>
    /// Turns the machine's model about the vertical axis toward TrunEventArgs.Direction at
    /// Speed degrees a second, then sends FINISHED and calls OnCompleted. A paused machine holds.
    /// </summary>
    public class Turn : GameState<GameStateMachine>
    {
        /// <summary>
        /// At 720 degrees a second, a half turn of 180 degrees takes a quarter second.
        /// </summary>
        private const float Speed = 720f;
        private TrunEventArgs args;

        /// <summary>
        /// Adds Idle and Turn to the machine and starts it at Idle.
        /// </summary>
        public static void Build(GameStateMachine machine)
        {
            var idle = machine.AddState<Idle>();
            var turn = machine.AddState<Turn>();
            machine.AddGlobalTransition("TURN", turn);
            machine.AddTransition(turn, GameStateMachine.FINISHED, idle);
            machine.SetStartState(idle);
            machine.StartMachine();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Arguments of another type give null, and the turn then finishes on the first step.
            args = fsm.eventArgs as TrunEventArgs;
            Step(0);
        }

        private void Update()
        {
            Step(Time.deltaTime);
        }

        private void Step(float deltaTime)
        {
            // While the machine is paused, no step is taken and args are kept, so the turn resumes
            // later. Time spent paused is not made up.
            bool paused = fsm is NPCStateMachine npc ? npc.IsPause : fsm is PlayerStateMachine player && player.IsPause;
            if (paused || !enabled)
                return;

            GameObject model = fsm is NPCStateMachine n ? n.Model : (fsm as PlayerStateMachine)?.Model;
            // Height is dropped so the model only turns about the vertical axis. A zero or
            // near-zero direction skips turning and finishes at once.
            Vector3 direction = args == null ? Vector3.zero : new Vector3(args.Direction.x, 0, args.Direction.z);
            if (model != null && direction.sqrMagnitude > 1e-6f)
            {
                Vector3 forward = model.transform.forward;
                forward.y = 0;
                float angle = Vector3.Angle(forward, direction);
                float step = Speed * deltaTime;
                // At 60 frames a second the step is about 12 degrees, so a 90-degree turn takes
                // about eight frames and the last one snaps to the direction.
                if (angle > step)
                {
                    // The cross product's y tells which side the target lies on, so the model
                    // turns the shorter way.
                    float sign = Vector3.Cross(forward, direction).y < 0 ? -1 : 1;
                    model.transform.forward = Quaternion.Euler(0, sign * step, 0) * forward;
                    return;
                }
                model.transform.forward = direction;
            }

            // The callback is taken and args cleared before FINISHED, so the callback runs with
            // the machine back in Idle and may start a new turn.
            var completed = args?.OnCompleted;
            args = null;
            SendEvent(GameStateMachine.FINISHED);
            completed?.Invoke();
        }
    }
}
