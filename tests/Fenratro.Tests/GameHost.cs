using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Fenratro.UI;
using UnityEngine;

namespace Fenratro.Tests
{
    /// <summary>
    /// Boots the real Game as the engine does, on a fresh frame loop, and steps it.
    /// </summary>
    internal static class GameHost
    {
        public const float Frame = 1 / 30f;

        public static string State => Game.FSM.enabledState?.stateName;

        /// <summary>
        /// Makes the Game object on a fresh frame loop; its Awake starts the main state machine.
        /// </summary>
        public static void Start()
        {
            HostLoop.Reset();
            new GameObject(GameConfig.MainGameObjectName).AddComponent<Game>();
        }

        public static void Boot()
        {
            Start();
            Run(1);
        }

        /// <summary>
        /// Boots and leaves the title; the title movie (half a second) ends before the menu.
        /// </summary>
        public static void BootToMenu()
        {
            Boot();
            Game.UI.Get<UITitle>().OnFinish();
            Run(1);
        }

        public static void Run(float seconds)
        {
            HostLoop.Run(seconds, Frame);
        }

        /// <summary>
        /// Runs frames while the task (whose work may be on another thread) is not done.
        /// </summary>
        public static void Await(Task task)
        {
            for (var clock = Stopwatch.StartNew(); !task.IsCompleted && clock.Elapsed.TotalSeconds < 10;)
            {
                Thread.Sleep(1);
                HostLoop.Step(Frame);
            }
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// The open (active) screen of type T, or null.
        /// </summary>
        public static T Shown<T>() where T : Component
        {
            T ui = Game.UI.Get<T>();
            return ui != null && ui.gameObject.activeInHierarchy ? ui : null;
        }
    }
}
