/*
 * Root of one save's state: play time, map, player pose, camera snapshot, money, emotion, and one
 * manager object per game system, all serialized except the members marked as ignored. GetDefault
 * builds a new-game instance with a fixed starting community, a party of the player alone, the
 * player's character data and a randomly chosen exterior. Initialize sets up the character and
 * behaviour managers. RecordCameraInfo and WriteCameraInfo form a pair around IsRecord that saves
 * the follow camera and restores it once.
 */
using System;
using UnityEngine;
using Ninject;
using MessagePack;
using Newtonsoft.Json;
using Fenratro.Components;
using Fenratro.Utility;
using Fenratro.Data.Converter;

namespace Fenratro.Data
{
	public class GameData {
        /// <summary>
        /// Forwards to the global Game.Data and is excluded from saving, so it is always looked up
        /// live.
        /// </summary>
        [JsonIgnore, MessagePack.IgnoreMember]
        public IDataProvider Data {
            get => Game.Data;
        }

        public void Initialize() {
            Character.Initialize();
            Behaviour.Initialize();
        }

        /// <summary>
        /// Resets only the clock and the player's pose; managers, money and everything else keep
        /// their values.
        /// </summary>
        public void StartNewGame() {
            TotalTime = new TimeSpan();
            StartTime = DateTime.Now;
            PlayerPostioion = Vector3.zero;
            PlayerForward = Vector3.zero;
        }

        /// <summary>
        /// Resolves the data provider from the supplied kernel rather than from Game.Data.
        /// </summary>
        public static GameData GetDefault(IKernel kernel) {
            GameData ret = new GameData();

            ret.GameVersion = "1.036041003";

            // The player's community entry is created with true, and ten fixed ids are created
            // with false.
            ret.Community.Add(GameConfig.Player, new CommunityData(true));
            ret.Community.Add("in0102", new CommunityData(false));
            ret.Community.Add("in0106", new CommunityData(false));
            ret.Community.Add("in0103", new CommunityData(false));
            ret.Community.Add("in0107", new CommunityData(false));
            ret.Community.Add("in0105", new CommunityData(false));
            ret.Community.Add("in0111", new CommunityData(false));
            ret.Community.Add("in0104", new CommunityData(false));
            ret.Community.Add("in0110", new CommunityData(false));
            ret.Community.Add("in0109", new CommunityData(false));
            ret.Community.Add("in0703", new CommunityData(false));


            ret.Party.Add(GameConfig.Player);

            ret.TotalTime = new TimeSpan();
            ret.StartTime = DateTime.Now;
            ret.PlayerPostioion = Vector3.zero;
            ret.PlayerForward = Vector3.zero;
            // Round is reset before its TotalTime is copied, so the auto-save counter starts from
            // the fresh round's value.
            ret.Round.StartNewGame();
            ret.AutoSaveTotalTime=ret.Round.TotalTime;

            IDataProvider provider = kernel.Get<IDataProvider>();

            // The player's info is read from the "in0101" entry and stored under
            // GameConfig.Player.
            CharacterInfo playerInfo = provider.Get<CharacterInfo>("in0101");
            CharacterInfoData playerData = new CharacterInfoData(playerInfo,GameConfig.Player);
            ret.Character.Add(GameConfig.Player,playerData);

            // Range with int bounds returns 0 to 99, so rolls 0-49 pick exterior "in0101" and
            // rolls 50-99 pick "in0115", an even split.
            int exteriorRoll = UnityEngine.Random.Range(0,100);
            if(exteriorRoll < 50 ){
                CharacterExterior playerExterior = provider.Get<CharacterExterior>("in0101");
                CharacterExteriorData exteriorData=new CharacterExteriorData(playerExterior);
                ret.Exterior.Add(GameConfig.Player,exteriorData);
            }else{
                CharacterExterior playerExterior = provider.Get<CharacterExterior>("in0115");
                CharacterExteriorData exteriorData=new CharacterExteriorData(playerExterior);
                ret.Exterior.Add(GameConfig.Player,exteriorData);
            }

            return ret;
        }

        public string GameVersion { get; set; } = string.Empty;

        public TimeSpan TotalTime { get; set; }

        /// <summary>
        /// StartTime, Picture and PreMapId are not saved, so after a load they hold default values
        /// until they are set again.
        /// </summary>
        [JsonIgnore, MessagePack.IgnoreMember]
        public DateTime StartTime { get; set; }

        [JsonIgnore, MessagePack.IgnoreMember]
        public Texture2D Picture { get; set; }

        [JsonIgnore, MessagePack.IgnoreMember]
        public String PreMapId { get; set; }

        public String MapId { get; set; }

        /// <summary>
        /// Keeps the previous map id before replacing it. PreMapId is not saved, so it only holds
        /// within a session.
        /// </summary>
        public void SetMap(string id) {
            PreMapId = MapId;
            MapId = id;
        }

        /// <summary>
        /// 角色当前位置
        /// </summary>
        [JsonConverter(typeof(ShortVector3JsonConverter))]
        public Vector3 PlayerPostioion { get; set; }

        /// <summary>
        /// 角色当前方向
        /// </summary>
        [JsonConverter(typeof(ShortVector3JsonConverter))]
        public Vector3 PlayerForward { get; set; }

		public GameCameraData CameraData { get; set; } = new GameCameraData();

        public string MusicName { get; set; } = string.Empty;

        public Inventory Inventory { get; set; } = new Inventory();
        /// <summary>
        /// The public field emotion carries no ignore attribute, while the ignored Emotion property
        /// clamps writes to 0..100 (130 becomes 100, -5 becomes 0). Writing the field directly
        /// skips the clamp.
        /// </summary>
        public int emotion=100;
        [MessagePack.IgnoreMember,JsonIgnore]
        public int Emotion
        {
            get
            {
                return emotion;
            }
            set
            {
                emotion = value;
                emotion = Mathf.Clamp(emotion,0,100);
            }
        }

        [DisplayName("養成待機的ID")]
        public string NurturanceIdleId = "Ni0001";

        [DisplayName("金錢")]
        public int Money { get; set; }

        public int AutoSaveTotalTime { get; set; }

        /// <summary>
        /// Static, so this is shared by every GameData instance and belongs to no single save.
        /// </summary>
        [JsonIgnore, MessagePack.IgnoreMember]
        public static Vector2 ScreenShotSize { get; set; } = Vector2.zero;
        [MessagePack.IgnoreMember,Newtonsoft.Json.JsonIgnore]
        public static string ScreenShot { get; set; } = null;
        public Community Community
        {
            get;
            set;
        } = new Community();

        public Party Party
        {
            get;
            set;
        } = new Party();

        public Fenratro.Manager.FlagManager Flag
        {
            get;
            set;
        } = new Fenratro.Manager.FlagManager();

        public Fenratro.Manager.RoundManager Round
        {
            get;
            set;
        } = new Fenratro.Manager.RoundManager();
        public Fenratro.Manager.QuestManager Quest {
            get;
            set;
        } = new Fenratro.Manager.QuestManager();
        public Fenratro.Manager.CommissionManager Commission
        {
            get;
            set;
        } = new Fenratro.Manager.CommissionManager();
        public Fenratro.Manager.ElectiveManager Elective
        {
            get;
            set;
        } = new Fenratro.Manager.ElectiveManager();
        public Fenratro.Manager.NurturanceOrderManager NurturanceOrder
        {
            get;
            set;
        } = new Fenratro.Manager.NurturanceOrderManager();

        public CharacterInfoManager Character
        {
            get;
            set;
        } = new CharacterInfoManager();

        public CharacterExteriorManager Exterior
        {
            get;
            set;
        } = new CharacterExteriorManager();

        public CharacterBehaviourManager Behaviour
        {
            get;
            set;
        } = new CharacterBehaviourManager();
        public EventCubeManager EventCube
        {
            get;
            set;
        } = new EventCubeManager();

        public ReadBookManager ReadBookManager
        {
	        get;
	        set;
        } = new ReadBookManager();

        public Fenratro.Manager.AlchemyManager Alchemy
        {
            get;
            set;
        } = new Fenratro.Manager.AlchemyManager();

        public Fenratro.Manager.ForgeManager Forge
        {
            get;
            set;
        } = new Fenratro.Manager.ForgeManager();

		public Fenratro.Manager.ShopManager Shop
        {
            get;
            set;
        } = new Fenratro.Manager.ShopManager();

        public Fenratro.Manager.EvaluationManager Evaluation
        {
            get;
            set;
        } = new Fenratro.Manager.EvaluationManager();

        /// <summary>
        /// Only a camera in LimitFollow mode is recorded; otherwise IsRecord keeps its previous
        /// value.
        /// </summary>
        public void RecordCameraInfo() {
            GameCamera camera = Game.MainCamera;
            if (camera != null && camera.Mode == GameCamera.CameraMode.LimitFollow) {
                CameraData.Record(camera);
                IsRecord = true;
            }
        }

        public void WriteCameraInfo() {
            GameCamera camera = Game.MainCamera;
            // Restores only when a record exists and no battle is running, then clears IsRecord
            // either way. A record is therefore applied at most once, and it is dropped if a
            // battle was in progress.
            if (camera != null && IsRecord && !InBattle) {
                CameraData.Write(camera);
            }
            IsRecord = false;
        }

        /// <summary>
        /// Replaces the stored anchor and change time only while a record is pending, so the next
        /// WriteCameraInfo applies these values instead of the recorded ones.
        /// </summary>
        public void WriteCameraInfoInCinematic(Vector3 _anchorpoint, float _changetime) {
            if (IsRecord) {
                CameraData.AnchorPoint = _anchorpoint;
                CameraData.ChangeTime = _changetime;
            }
        }

        [JsonIgnore, MessagePack.IgnoreMember]
        public bool InBattle { get; set; } = false;

        public bool IsRecord = false;
    }
}
