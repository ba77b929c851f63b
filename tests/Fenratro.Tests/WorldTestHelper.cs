using System;
using System.IO;
using System.Linq;
using Artemis;
using Fenratro.Features;
using Fenratro.UI;
using UnityEngine;

namespace Fenratro.Tests
{
    /// <summary>
    /// A new game played through its opening into free play on the default map, saves kept in a
    /// folder of their own, and the console lines written meanwhile.
    /// </summary>
    public class WorldTestHelper : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;
        private readonly string directory = Directory.GetCurrentDirectory();
        private readonly TextWriter console = Console.Out;
        protected readonly StringWriter output = new StringWriter();

        public WorldTestHelper()
        {
            Directory.SetCurrentDirectory(folder);
            Console.SetOut(output);
        }

        public virtual void Dispose()
        {
            Console.SetOut(console);
            Directory.SetCurrentDirectory(directory);
            Directory.Delete(folder, true);
        }

        public static void NewGameInPlay()
        {
            GameHost.BootToMenu();
            GameHost.Shown<UIMain>().NewGamePressed();
            GameHost.Shown<UIRegistration>().OnEnterGame();
            RunUntil("InGame", 10);
        }

        /// <summary>
        /// Runs frames until the state is enabled (at most the seconds given).
        /// </summary>
        public static void RunUntil(string state, float seconds)
        {
            for (float t = 0; t < seconds && GameHost.State != state; t += GameHost.Frame)
                HostLoop.Step(GameHost.Frame);
            Xunit.Assert.Equal(state, GameHost.State);
        }

        public static GameObject PlayerModel => Game.EntityManager.GetComponent<ObjectComponent>(GameConfig.Player).Model;

        public static Entity Npc => Game.EntityManager.GetEntities(EntityType.NPC).Single();
    }
}
