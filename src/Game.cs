/*
 * Boots the game from one MonoBehaviour whose Awake fills the static service properties in
 * dependency order, builds default game data, and only then adds and starts the main state
 * machine. The Ninject kernel supplies the resource and data providers as singletons, and the
 * resource provider is then handed to the music player and event router built after it. Update
 * pumps the event router every frame. SaveAsync copies the player model's position and facing into
 * GameData before serializing it to the save path.
 */
using System.IO;
using System.Threading.Tasks;
using Artemis;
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
    /// <summary>
    /// The start: the component on the GameObject named GameConfig.MainGameObjectName. Its Awake
    /// builds the services that the game reaches through these static properties, then the main
    /// state machine, which it starts at InitGame.
    /// </summary>
    public class Game : MonoBehaviour
    {
        private static EventRouter router;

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

        private void Awake()
        {
            // Statics outlive any one Game instance, so these three are reset here rather than
            // left over from an earlier Awake.
            MainCamera = null;
            GameListener = null;
            BattleStateMachine = null;

            // The providers come first: the music player and router below take Resource, and
            // ReBoot passes Kernel to GameData.GetDefault.
            Kernel = new StandardKernel();
            Kernel.Bind<IResourceProvider>().To<ResourceProvider>().InSingletonScope();
            Kernel.Bind<IDataProvider>().To<DataProvider>().InSingletonScope();
            Resource = Kernel.Get<IResourceProvider>();
            Data = Kernel.Get<IDataProvider>();
            Platform = new GamePlatform();

            AudioMixer = new AudioMixer("Mixer", new[] { "Default" }, new[] { "Master", "Master/Music", "Master/Sound" });
            // Updater and Input are components on this GameObject and share its lifetime, while UI
            // sits on a child object.
            Updater = gameObject.AddComponent<UpdaterManager>();
            Input = gameObject.AddComponent<InputManager>();
            UI = AddChild("UI").AddComponent<UIManager>();
            MusicPlayer = new MusicPlayer(Resource, Updater);
            // The router is kept in a private field as well as exposed as Event, so Update can
            // call its concrete Update method.
            router = new EventRouter(Resource, Updater, new EntityWorld());
            Event = router;

            WorldCreator = new GameWorldCreator();
            WorldPool = new GameWorldPool();
            EntityManager = new EntityManager();
            Culler = new CullingManager();

            // Game data exists before the state machine is created, so the machine started below
            // finds it ready.
            ReBoot();

            // Created last, after every service it can reach through these static properties.
            FSM = AddChild("MainStateMachine").AddComponent<MainStateMachine>();
            FSM.StartMachine();
        }

        /// <summary>
        /// Buffered events go out once a frame.
        /// </summary>
        private void Update()
        {
            router.Update();
        }

        /// <summary>
        /// Parents the new object under Game's transform; UI and MainStateMachine are created this
        /// way.
        /// </summary>
        private GameObject AddChild(string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(transform);
            return child;
        }

        /// <summary>
        /// Starts over with a new game's data.
        /// </summary>
        public static void ReBoot()
        {
            // Replaces the whole GameData object; GetDefault builds it from the kernel and
            // Initialize prepares it before use.
            GameData = GameData.GetDefault(Kernel);
            GameData.Initialize();
        }

        /// <summary>
        /// Writes the game, with the player's place, to GameConfig.SaveFilePath under the name. There
        /// is no screen to capture, so the save's screenshot is blank.
        /// </summary>
        public static async Task SaveAsync(string filename)
        {
            // Keeps an existing screenshot and only turns null into an empty string.
            GameData.ScreenShot ??= string.Empty;
            // Without a player entity or model, whatever position and facing GameData already held
            // are saved unchanged.
            GameObject model = EntityManager.GetPlayerEntity()?.GetComponent<ObjectComponent>().Model;
            if (model != null)
            {
                GameData.PlayerPostioion = model.transform.position;
                GameData.PlayerForward = model.transform.forward;
            }
            byte[] buffer = await GameDataHepler.SaveFileAsync(GameData);
            // GameConfig.SaveFilePath is a format string whose placeholder takes the file name, as
            // ListSaveHeaderFile does with slot names.
            string path = string.Format(GameConfig.SaveFilePath, filename);
            // The folder is made first because File.WriteAllBytes creates no directories; an
            // existing file is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllBytes(path, buffer);
            Debug.Log("Saved " + path);
        }
    }
}
