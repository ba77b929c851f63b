/*
 * Runs the title screen as a main state. Entering fades in, opens the main menu UI, plays the
 * theme and destroys any leftover registration UI. Each menu button is bound to a handler that
 * hides the menu and opens a sub-UI or sends a state event. Sub-UIs get callbacks that return to
 * the menu, and OnDisable closes every sub-UI and clears those callbacks. New game goes through
 * registration and then sends LOADING with the default map, while the member list sends MOVIE.
 */
using Fenratro.Components;
using Fenratro.Data;
using Fenratro.UI;
using System;
using System.Diagnostics;

namespace Fenratro.FSM.Main
{
    public class MainMenu : MainState
    {
        UIMain mainMenu;
        UIRegistration uiRegistration;
        UISaveLoad uiSaveLoad;
        UIOption uiOption;
        GameCamera gameCamera;

        const string member_movie = "Member_{0}.mp4";

        protected override void OnEnable()
        {
            // ui_ending is hidden when coming back from the ending, so it doesn't stay over the
            // menu.
            if (ui_ending != null)
                ui_ending.Hide();
            EnterMain();
        }

        void EnterMain()
        {
            BlackScreenFadeIn();
            OpenMain();
            Game.MusicPlayer.ChangeMusic("In_theme_01.wav",0,1);
            DeleteUIRegistration();
        }

        /// <summary>
        /// The button callbacks are reassigned on every open, including each return from the option
        /// and save/load screens.
        /// </summary>
        void OpenMain()
        {
            mainMenu = UI.Open<UIMain>();
            if(mainMenu == null)
            {
                return;
            }

            mainMenu.NewGamePressed = OnNewGame;
            mainMenu.LoadGamePressed = OnLoadGame;
            mainMenu.OptionPressed = OnOption;
            mainMenu.OuitGamePressed = OnQuitGame;
            mainMenu.MemberListPressed = OnMemberList;

            mainMenu.Show();
        }

        protected override void OnDisable()
        {
            // Callbacks are cleared after closing so that the closed UIs can't call back into this
            // state.
            if (mainMenu != null)
            {
                mainMenu.Close();
            }
            if (uiRegistration != null)
            {
                uiRegistration.Close();
                uiRegistration.OnEnterGame = null;
                uiRegistration.OnEnterMain = null;
            }
            if(uiSaveLoad != null)
            {
                uiSaveLoad.Close();
                uiSaveLoad.OnEnterMain = null;
            }
            if(uiOption != null)
            {
                uiOption.Close();
                uiOption.OnUIHide = null;
            }
        }

        void OnNewGame()
        {
            mainMenu.Hide();
            // After DeleteUIRegistration destroys the object, Unity's overloaded bool check treats
            // the stale field as false, so a fresh registration UI is opened instead of showing
            // the destroyed one.
            if (uiRegistration)
                uiRegistration.Show();
            else
                uiRegistration = UI.Open<UIRegistration>();
            
            uiRegistration.OnEnterGame = OnNewGameShowFinish;
            uiRegistration.OnEnterMain = EnterMain;
        }

        /// <summary>
        /// The registration UI is destroyed before loading starts. LoadingEventArgs asks for the
        /// default map, a fixed opening cinematic id and the creation of NPCs and event cubes.
        /// </summary>
        void OnNewGameShowFinish()
        {
            DeleteUIRegistration();

            string id = GameConfig.DefaultMapId;
            var map = Game.Data.Get<Data.Map>(id);

            LoadingEventArgs le = new LoadingEventArgs();
            le.MapId = map.Id;
            le.CinematicId = "m1101101_00";
            le.IsLoadNpcAndEventCube = true;

            SendEvent("LOADING", le);
        }

        void OnLoadGame()
        {
            mainMenu.Hide();
            uiSaveLoad = Game.UI.Open<UISaveLoad>();
            // false is passed to put the screen in its loading mode, since it is opened from the
            // load button; closing it reopens the main menu through OnEnterMain.
            uiSaveLoad.SetSaveLoad(false);
            uiSaveLoad.OnEnterMain = OpenMain; 
        }

        void OnOption()
        {
            mainMenu.Hide();
            uiOption = Game.UI.Open<UIOption>();
            uiOption.OnUIHide = OpenMain;
        }

        void OnQuitGame()
        {
            // Kills the process immediately, with no save or shutdown steps.
            Process.GetCurrentProcess().Kill();
        }

        void OnMemberList()
        {
            // The movie file name is built from the current language setting. For example, a
            // language value of en gives Member_en.mp4.
            string movieid = string.Format(member_movie, GameConfig.Language);

            MovieEventArgs e = new MovieEventArgs
            {
                MovieID = movieid,
                UITitle = null
            };
            SendEvent("MOVIE",e);
        }

        /// <summary>
        /// The UI is removed from the UI manager before its GameObject is destroyed. The field
        /// itself is not cleared.
        /// </summary>
        void DeleteUIRegistration()
        {
            if (uiRegistration != null)
            {
                UI.Remove(uiRegistration);
                UnityEngine.Object.Destroy(uiRegistration.gameObject);
            }
        }
    }
}
