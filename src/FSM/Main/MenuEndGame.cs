/*
 * Returns to the main menu as soon as it is entered. It hides all UI, reboots the game, sets the
 * map to Main and sends FINISHED with IsReturnMain set, which makes Loading queue a random
 * backdrop scene.
 */
using BehaviourMachine;
using DG.Tweening;
using Fenratro.Controller;
using Fenratro.Components;
using Fenratro.Creator;
using Fenratro.Data;
using Fenratro.Features;
using Fenratro.FSM.NPC;
using Fenratro.FSM.StateMachines;
using Fenratro.Resource;
using Fenratro.UI;
using Fenratro.Utility;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fenratro.FSM.Main
{
    public class MenuEndGame : MainState
    {
        protected override void OnEnable()
        {
            UI.HideAll();
            OnFinish();
        }

        private void OnFinish()
        {
            LoadingEventArgs args = new LoadingEventArgs
            {
                IsReturnMain = true
            };

            Game.ReBoot();
            GameData.SetMap("Main");

            SendEvent("FINISHED", args);
        }
    }
}
