/*
 * Holds game-wide settings as static fields. These are fixed resource paths and format strings
 * that other code fills with string.Format, load and startup switches, UI state names, and user
 * options. The fields marked [JsonProperty] are the ones flagged for JSON handling: the UI sound
 * folder, log level, language, display, volume and grid toggles. Logger reads LogLevel on each
 * call to decide what gets printed. Every member is static, so a change made anywhere is seen at
 * once by all readers.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;


namespace Fenratro
{
	[Serializable]
	public sealed class GameConfig
	{
		/// <summary>
		/// A compile-time constant, unlike the other members, so its value is copied into calling
		/// code when compiled rather than read at run time.
		/// </summary>
		public const string GameVersion = "1.036041003";

		public static string ConfigName = "Config.json";
		public static bool IsSkipOpening = false;

		public static bool IsLoadAll = true;
		public static bool IsLoadNpc = true;
		public static bool IsLoadEventCube = true;
		public static bool IsLoadUI = true;
		public static bool IsPreloadEffect = true;
		public static float BlackScreenFadeTime = 0.3f;


		public static string DefaultMapId = "S0605";
		public static string Player = "Player";
		public static string PlayerTag = "Player";
		public static string BattleFSMPath = "FSM/BattleStateMachine";
		public static string BattleManager = "Battle/WuxiaBattleManager";

		public static string PlayerRoomMapId = "S0202";

		public static string AssetBundlePath = "AssetBundles/";//assetbundle打包的目的地
		public static string AssetBundleSheet = "AssetBundles/AssetBundleSheet.sheet"; //资源表，用于索引ab包
		public static int AssetBundleMaxCount = 100;
		public static bool IsResourcesLoadFromAssetBundle = true;     //是否使用打包的assetbundle资源
		/// <summary>
		/// The {0} slot takes a save name; the debug variant differs only by appending the .json
		/// extension.
		/// </summary>
		public static string SaveFilePath = "SaveData/{0}";
		public static string DebugSaveFilePath = "SaveData/{0}.json";
		public static string GameDataHeader = "WUXIASCHOOL_B_1_0";

		public static string MainGameObjectName = "Game";
		/// <summary>
		/// Takes three arguments and uses {2} twice, once as a folder and once as the file name;
		/// DefaultModelPath has the same shape filled in.
		/// </summary>
		public static string ModelPath = "Character/{0}_{1}/{2}/Prefab/{2}.prefab";
		public static string DefaultModelPath = "Character/Female_m/in0102/Prefab/in0102.prefab";
		public static string BackgroundMusicPath = "Audio/Music/{0}";
        /// <summary>
        /// UI点击音效路径
        /// </summary>
		[JsonProperty]
		public static string UISoundFolder = "Audio/Sound/UI/";
		public static string TalkAudioPath = "Resources_Audio/Talk/{0}";
		public static string EnvironmentalSoundPath = "Audio/Sound/Environmental/{0}";
		public static string EffectPath = "Config/Effect/";
		public static string EffectPathFormat = "Config/Effect/{0}.json";
		public static string EffectPrefabPath = "Effects";
		public static string EffectPrefabPathFormat = "Effects/{0}.prefab";
		public static string CinematicPath = "Config/Cinematic/{0}.json";
		public static string SchedulerPath = "Config/Schedule/{0}.json";
		public static string NpcAnimatorPath = "Characters/Animator/OverrideNPC.overrideController";
		public static string AnimationPath = "Character/All_action/Animation/";
		public static string UnitAnimatorPath = "Characters/Animator/OverrideUnit.overrideController";
		public static string BattleLuaScriptPath = "Config/Battle/Lua/";
		public static string BattleImagePath = "Image/UI/UIUtility/BattleText/{0}.png";
		public static string ButtleSchedulePath = "Config/Battle/Schedule/";
		public static string ButtleBufferPath = "Config/Battle/Buffer/";
		public static string IconPath = "Image/Icon/{0}.png";
		public static string FullProtraitPath = "Image/FullProtrait/{0}.png";
		public static string FullEmotionalProtraitPath = "Image/FullProtrait/{0}_{1}.png";
		public static string HalfProtraitPath = "Image/HalfProtrait/{0}_General.png";
		public static string HeadProtraitPath = "Image/HeadProtrait/{0}_General_s.png";
		/// <summary>
		/// The {0:00} and {0:000} formats zero-pad an integer, so 3 gives Element_03.png here and 7
		/// gives PropsCategory007.png below.
		/// </summary>
		public static string ElementPath = "Image/Icon/Element_{0:00}.png";
		public static string PropsCategoryPath = "Image/Icon/PropsCategory{0:000}.png";
		public static string NurturanceBackPath = "Image/NurturanceBack/{0}_{1}.png";
		/// <summary>
		/// StringEnumConverter makes the level read and written as enum names rather than numbers.
		/// The default DEBUG | ERROR is 8 | 32 = 40, which lets Logger.Log print DEBUG and ERROR
		/// calls but drops its default MESSAGE level.
		/// </summary>
		[JsonProperty]
		[JsonConverter(typeof(StringEnumConverter))]
		public static Logger.LogLevel LogLevel = Logger.LogLevel.DEBUG | Logger.LogLevel.ERROR;
		public static string Normal = "Normal";
		public static string Highlighted = "Highlighted";
		public static string UnHighlighted = "UnHighlighted";
		public static string Disabled = "Disabled";
		public static string Show = "Show";
		public static string Close = "Close";
		public static string Pressed = "Pressed";

		[JsonProperty]
		public static string Language = "chs";
		[JsonProperty]
		public static string Quality = "Fantastic";
		[JsonProperty]
		public static string Resolution = "1920x1080";
		[JsonProperty]
		public static bool FullScreen = true;
		[JsonProperty]
		public static int vSyncCount = 1;
		/// <summary>
		/// A multiplier that MusicPlayer applies on top of each track's own volume factor;
		/// SoundVolume plays the same role for sound effects.
		/// </summary>
		[JsonProperty]
		public static float MusicVolume = 1;
		[JsonProperty]
		public static float SoundVolume = 1;
		[JsonProperty]
		public static bool IsShowNormalGrid = false;
		[JsonProperty]
		public static bool IsShowElement = false;
		public static int mod_ShilianLayer = 1;
	}
}
