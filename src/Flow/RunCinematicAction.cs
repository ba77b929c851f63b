/*
 * Asks the main state machine to play a cinematic by sending the CINEMATIC event carrying the id.
 */
using Fenratro.FSM.Main;
using Fenratro.Utility;

namespace Fenratro.Flow
{
    /// <summary>
    /// Starts the cinematic through the main flow (CINEMATIC).
    /// </summary>
    public class RunCinematicAction : FlowAction
    {
        public string cinematicId;

        public override Status GetValue()
        {
            // An id this check rejects logs an error and returns Error, so no event is sent.
            if (cinematicId.IsNullOrEmpty())
            {
                Logger.LogError("沒有演出編號");
                return Status.Error;
            }
            Game.FSM.SendEvent("CINEMATIC", new CinematicEventArgs { CinematicId = cinematicId });
            return Status.Success;
        }
    }
}
