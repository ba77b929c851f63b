using System;
using System.Threading.Tasks;
using Fenratro.Components;
using Fenratro.Controller;
using Fenratro.Creator;
using Fenratro.Data;
using Fenratro.Events;
using Fenratro.FSM.Battle;
using Fenratro.FSM.StateMachines;
using Fenratro.Features;
using Fenratro.Resource;
using Fenratro.UI;
using Ninject;
using UnityEngine;
using UnityEngine.Audio;

namespace Fenratro
{
    public static class Game
    {
        public static IKernel Kernel { get; set; }
        public static IDataProvider Data { get; set; }
        public static GameData GameData { get; set; }
        public static IResourceProvider Resource { get; set; }
        public static UIManager UI { get; set; }
        public static IEventRouter Event { get; set; }
        public static IEntityManager EntityManager { get; set; }
        public static ICullingManager Culler { get; set; }
        public static MainStateMachine FSM { get; set; }
        public static BattleStateMachine BattleStateMachine { get; set; }
        public static GameCamera MainCamera { get; set; }
        public static GameListener GameListener { get; set; }
        public static InputManager Input { get; set; }
        public static MusicPlayer MusicPlayer { get; set; }
        public static AudioMixer AudioMixer { get; set; }
        public static UpdaterManager Updater { get; set; }
        public static GameWorldCreator WorldCreator { get; set; }
        public static GameWorldPool WorldPool { get; set; }
        public static GamePlatform Platform { get; set; }
        public static void ReBoot()
        { throw new NotImplementedException(); }
        public static Task SaveAsync(string filename)
        { throw new NotImplementedException(); }
    }
}
