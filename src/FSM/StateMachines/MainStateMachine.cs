/*
 * Wires the main game flow into one machine. InitGame leads through Title and Movie to MainMenu.
 * Loading hands over to InGame, InNurturance or MainMenu, and battle, cinematic, UI and nurturance
 * states return to InGame. Six events are global and reach their state from anywhere. Event names
 * are plain strings shared with the states that send them, so a rename must match at both ends.
 */
using Fenratro.FSM.Main;

namespace Fenratro.FSM.StateMachines
{
    /// <summary>
    /// The game's main flow: its states are components of this GameObject, joined by the events
    /// that they send. It starts at InitGame.
    /// </summary>
    public class MainStateMachine : GameStateMachine
    {
        private void Awake()
        {
            var initGame = AddState<InitGame>();
            var title = AddState<Title>();
            var movie = AddState<Movie>();
            var mainMenu = AddState<MainMenu>();
            var loading = AddState<Loading>();
            var inGame = AddState<InGame>();
            var inCinematic = AddState<InCinematic>();
            var inBattle = AddState<InBattle>();
            var inNurturance = AddState<InNurturance>();
            var endGame = AddState<EndGame>();
            var menuEndGame = AddState<MenuEndGame>();
            var uiOpen = AddState<UIOpen>();
            var uiNurturanceOpen = AddState<UINurturanceOpen>();

            AddTransition(initGame, FINISHED, title);
            AddTransition(title, FINISHED, movie);
            AddTransition(movie, FINISHED, mainMenu);
            AddTransition(mainMenu, "MOVIE", movie);
            AddTransition(loading, FINISHED, inGame);
            // After its own LOADING, InNurturance comes back by this route, then waits for its
            // cinematic and grants the rewards.
            AddTransition(loading, "NURTURANCE", inNurturance);
            AddTransition(loading, "MAINMENU", mainMenu);
            AddTransition(inGame, "UINURTURANCE", uiNurturanceOpen);
            // InNurturance tells this first entry from the one after loading by checking that the
            // last enabled state is UINurturanceOpen.
            AddTransition(uiNurturanceOpen, "NURTURANCE", inNurturance);
            AddTransition(inCinematic, "CINEMATIC_END", inGame);
            AddTransition(inBattle, "BATTLE_END", inGame);
            AddTransition(endGame, FINISHED, loading);
            AddTransition(menuEndGame, FINISHED, loading);
            // Three states end on the same UI_END, each returning to InGame.
            AddTransition(uiOpen, "UI_END", inGame);
            AddTransition(uiNurturanceOpen, "UI_END", inGame);
            AddTransition(inNurturance, "UI_END", inGame);

            // Global transitions fire from any state, so InNurturance reaches Loading with LOADING
            // though no edge from it is listed.
            AddGlobalTransition("LOADING", loading);
            AddGlobalTransition("BATTLE", inBattle);
            AddGlobalTransition("CINEMATIC", inCinematic);
            AddGlobalTransition("UI", uiOpen);
            AddGlobalTransition("ENDGAME", endGame);
            AddGlobalTransition("UI_RETURNMENU", menuEndGame);

            SetStartState(initGame);
        }
    }
}
