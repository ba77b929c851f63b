using Fenratro.Data;
using Fenratro.Features;
using Fenratro.Manager;

namespace Fenratro.FSM.Main
{
    /// <summary>
    /// A nurturance command. Entered from the screen, it starts the command's cinematic and loads
    /// the next time of day, which a night ends with a new round; entered again after that load, it
    /// grants the rewards when the cinematic completes and goes back to play.
    /// </summary>
    public class InNurturance : MainState
    {
        public static SchedulerComponent cinematic;

        protected override async void OnEnable()
        {
            if (fsm.lastEnabledState.stateName == "UINurturanceOpen")
            {
                cinematic = new CinematicComponent(Game.Updater.Frame);
                cinematic.SetScheduler(string.Format(GameConfig.CinematicPath, uiNurturance.Selected.MovieNumber));
                cinematic.Execute();
                SendEvent("LOADING", new LoadingEventArgs
                {
                    IsNurturance = true,
                    IsNextTime = true,
                    MapId = GameData.MapId,
                    LoadType = LoadType.UnChange,
                    TimeStage = GameData.Round.CurrentTime == (int)TimeType.Night ? TimeStage.Begin : TimeStage.Default,
                });
                return;
            }

            while (cinematic != null && !cinematic.IsComplete())
                await 0.1f;
            if (cinematic != null)
            {
                uiNurturance.AddNurturanceReward();
                cinematic = null;
            }
            SendEvent("UI_END");
        }
    }
}
