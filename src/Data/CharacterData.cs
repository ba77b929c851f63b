/*
 * Game data records and containers for characters, battle schedules, win/lose conditions, maps,
 * forging and conditions. CharacterTraitData holds a character's traits keyed by trait id, adds
 * and removes chained traits, and folds the effects of all held traits into flat bonuses,
 * percentage multipliers or lists of buff ids. CharacterInfoManager builds character info on its
 * first index lookup, and once Initialize has run it refreshes every stored entry whenever the
 * round manager raises PropertyChanged. The table rows BattleSchedule, Map and Forge, and
 * Condition's Description, use setters that return early on an unchanged value and otherwise raise
 * OnPropertyChanged with the property name.
 */
using System;
using System.Collections.Generic;
using Fenratro;
using Newtonsoft.Json;
using MessagePack;
using MessagePack.Formatters;
using Fenratro.Utility;
using Fenratro.Data.Converter;
using Fenratro.Flow;
using Fenratro.Flow.Battle;
using FileHelpers;

namespace Fenratro.Data
{
	/// <summary>
	/// 特性, Key為特性ID
	/// </summary>
	[MessagePackFormatter(typeof(GenericDictionaryFormatter<string, TraitData, CharacterTraitData>))]
	public class CharacterTraitData : EventBasedDictionary<string, TraitData>
	{
		public CharacterTraitData() { }
		/// <summary>
		/// A null list leaves the dictionary empty, and of duplicate trait ids the first wins.
		/// Traits loaded here are added directly, so no chain check runs, unlike AddTrait.
		/// </summary>
		public CharacterTraitData(List<string> table)
		{
			if (table == null)
				return;
			for (int i = 0; i < table.Count; i++)
			{
				var data = new TraitData(table[i]);
				if (!ContainsKey(data.Id))
					this.Add(data.Id, data);
			}
		}

		/// <summary>
		/// 增加特性，並檢查連鎖特性
		/// </summary>
		public void AddTrait(string id)
		{
			// Only an id not yet held is added. The chain check runs after the Add, so the trait
			// just added counts toward its own prerequisites.
			if (!ContainsKey(id))
			{
				TraitData traitData = new TraitData(id);
				Add(traitData.Id, traitData);
				// The chain runs only when both lists exist. An empty checklist counts as
				// satisfied, so the add list is applied at once.
				if (traitData.Item.CheckChainTraitList != null && traitData.Item.AddChainTraitList != null)
					check_add_chain_trait(traitData.Item.CheckChainTraitList, traitData.Item.AddChainTraitList);
			}
		}

		/// <summary>
		/// 移除特性及其連鎖特性
		/// </summary>
		public void RemoveTrait(string id)
		{
			if (ContainsKey(id))
			{
				TraitData traitData = this[id];
				// The entry is taken out before its chain list is processed, and the chained ids
				// are removed whether or not they arrived through the chain.
				Remove(id);
				if (traitData.Item.CheckChainTraitList != null && traitData.Item.AddChainTraitList != null)
					check_remove_chain_trait(traitData.Item.CheckChainTraitList, traitData.Item.AddChainTraitList);
			}
		}

		/// <summary>
		/// Removes every id in addlist that is present; checklist does not take part, so a chained
		/// trait goes even if its other prerequisites still hold.
		/// </summary>
		void check_remove_chain_trait(List<string> checklist, List<string> addlist)
		{
			for (int i = 0; i < addlist.Count; i++)
			{
				if (ContainsKey(addlist[i]))
				{
					Remove(addlist[i]);
				}
			}
		}

		/// <summary>
		/// Chain rule: all ids in checklist must be held before any id in addlist is granted. For
		/// example, with checklist [A, B] and addlist [C], adding B while A is held adds C. Chained
		/// traits are added with Add rather than AddTrait, so their own chains do not cascade.
		/// </summary>
		void check_add_chain_trait(List<string> checklist, List<string> addlist)
		{
			bool allPresent = true;

			for (int i = 0; i < checklist.Count; i++)
			{
				string id = checklist[i];
				if (!ContainsKey(id))
				{
					allPresent = false;
					break;
				}
			}

			if (!allPresent)
				return;

			for (int i = 0; i < addlist.Count; i++)
			{
				if (!ContainsKey(addlist[i]))
				{
					TraitData traitData = new TraitData(addlist[i]);
					Add(traitData.Id, traitData);
				}
			}
		}

		/// <summary>
		/// 數值屬性直接加算
		/// </summary>
		public int GetTraitEffect(CharacterUpgradableProperty prop)
		{
			// Sums only Simple effects for the given property across all traits, skipping traits
			// whose Item is null. Each value is cast to int before adding, so values 1.7 and 2.6
			// give 1 + 2 = 3.
			int result = 0;
			foreach (var e in this)
			{
				if (e.Value.Item == null)
					continue;
				var list = e.Value.Item.TraitEffects;
				for (int i = 0; i < list.Count; i++)
				{
					TraitEffect effect = list[i];
					if (effect.Type != TraitEffectType.Simple)
						continue;
					if (effect.Property != prop)
						continue;
					result += (int)effect.Value;
				}
			}
			return result;
		}

		/// <summary>
		/// 百分比加乘
		/// </summary>
		public float GetTraitEffect(TraitEffectType type, CharacterUpgradableProperty prop)
		{
			float result = 0;
			foreach (var e in this)
			{
				if (e.Value.Item == null)
					continue;
				var list = e.Value.Item.TraitEffects;
				for (int i = 0; i < list.Count; i++)
				{
					TraitEffect effect = list[i];
					// Matches effects of type UpgradableProperty with the given property, whatever
					// type is passed.
					if (effect.Type != TraitEffectType.UpgradableProperty)
						continue;
					if (effect.Property != prop)
						continue;
					result += effect.Value;
				}
			}
			// Percentages are summed and then turned into one multiplier, not compounded: effects
			// of 10 and 15 give 1 + 25 / 100 = 1.25. With no match the result is 1.
			return 1 + result / 100;
		}

		/// <summary>
		/// Matches effects of the given type whose Id equals the skill type written as a decimal
		/// string, and returns a multiplier as the overload above does. Traits whose Item is null
		/// are skipped.
		/// </summary>
		public float GetTraitEffect(TraitEffectType type, int skilltype)
		{
			float result = 0;
			// The effect Id must equal this text exactly: skill type 3 matches "3" but not "03".
			string skillTypeId = skilltype.ToString();
			foreach (var e in this)
			{
				if (e.Value.Item == null)
					continue;
				var list = e.Value.Item.TraitEffects;

				for (int i = 0; i < list.Count; i++)
				{
					var effect = list[i];
					if (effect.Type != type)
						continue;
					if (effect.Id != skillTypeId)
						continue;
					result += effect.Value;
				}
			}
			return 1 + result / 100;
		}

		/// <summary>
		/// Counts every effect of the given type, whatever its property or id. One effect of -20
		/// gives 1 + (-20) / 100 = 0.8.
		/// </summary>
		public float GetTraitEffect(TraitEffectType type)
		{
			float result = 0;
			foreach (var e in this)
			{
				if (e.Value.Item == null)
					continue;
				var list = e.Value.Item.TraitEffects;
				for (int i = 0; i < list.Count; i++)
				{
					TraitEffect effect = list[i];
					if (effect.Type != type)
						continue;
					result += effect.Value;
				}
			}
			return 1 + result / 100;
		}

		/// <summary>
		/// 取得自身buffer的編號
		/// </summary>
		public List<string> GetTraitEffect()
		{
			// Each call returns a new list of SelfBuffer effect ids in iteration order. An id that
			// appears on several traits is listed once per appearance.
			List<string> result = new List<string>();
			foreach (var e in this)
			{
				if (e.Value.Item == null)
					continue;
				var list = e.Value.Item.TraitEffects;
				for (int i = 0; i < list.Count; i++)
				{
					TraitEffect effect = list[i];
					if (effect.Type != TraitEffectType.SelfBuffer)
						continue;
					result.Add(effect.Id);
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Carries one value in both integer and text form, so a win/lose parameter can be read either
	/// way through the implicit conversions. The default struct has iValue 0 and sValue null.
	/// </summary>
	public struct ComplexValue
	{
		public int iValue;
		public string sValue;

		/// <summary>
		/// The text form is the decimal form of the integer, so 42 gives "42".
		/// </summary>
		public ComplexValue(int ival)
		{
			iValue = ival;
			sValue = iValue.ToString();
		}

		public ComplexValue(string sval)
		{
			// On a failed parse iValue stays 0 while the text is kept, so "abc" gives (0, "abc")
			// and null gives (0, null).
			int.TryParse(sval, out iValue);
			sValue = sval;
		}

		public static implicit operator ComplexValue(int ival)
		{
			return new ComplexValue(ival);
		}

		public static implicit operator ComplexValue(string sval)
		{
			return new ComplexValue(sval);
		}

		public static implicit operator int (ComplexValue value)
		{
			return value.iValue;
		}

		public static implicit operator string (ComplexValue value)
		{
			return value.sValue;
		}
	}

	/// <summary>
	/// 勝敗條件的表格物件
	/// </summary>
	public class WinLoseData
	{
		/// <summary>
		/// 編號，存據中使用
		/// </summary>
		[DisplayName("編號")]
		public string ID;

		/// <summary>
		/// 勝負條件的類型
		/// </summary>
		[DisplayName("類型")]
		public WinLoseOption Type;

		/// <summary>
		/// 判斷數值1
		/// </summary>
		[DisplayName("判斷數值1")]
		public ComplexValue Value1;

		/// <summary>
		/// 判斷數值2
		/// </summary>
		[DisplayName("判斷數值2")]
		public ComplexValue Value2;

		public WinLoseData() { }

		public WinLoseData(string id, WinLoseOption type, ComplexValue value1, ComplexValue value2)
		{
			this.ID = id;
			this.Type = type;
			this.Value1 = value1;
			this.Value2 = value2;
		}
	}

	/// <summary>
	/// 戰鬥排程資訊檔
	/// </summary>
	[Serializable]
	public class BattleSchedule : Item
	{
		/// <summary>
		/// 排程名稱
		/// </summary>
		[FieldOrder(5)]
		[DisplayName("排程名稱")]
		public string Name
		{
			get { return name; }
			set
			{
				// string.Equals treats two nulls as equal, so setting null over null raises no
				// event.
				if (string.Equals(name, value))
					return;
				name = value;
				OnPropertyChanged(nameof(Name));
			}
		}
		string name;

		/// <summary>
		/// 戰鬥排程
		/// </summary>
		[FieldOrder(50)]
		[FieldConverter(typeof(BattleBehaviourConverter))]
		[DisplayName("戰鬥排程")]
		public BattleBehaviourGraph BattleSchedules
		{
			get { return battleSchedules; }
			set
			{
				if (battleSchedules == value)
					return;
				battleSchedules = value;
				OnPropertyChanged(nameof(BattleSchedules));
			}
		}
		BattleBehaviourGraph battleSchedules;

		/// <summary>
		/// 排程備註
		/// </summary>
		[DisplayName("排程備註")]
		[FieldOrder(60)]
		public string Remark
		{
			get { return remark; }
			set
			{
				if (string.Equals(remark, value))
					return;
				remark = value;
				OnPropertyChanged(nameof(Remark));
			}
		}
		string remark;

		/// <summary>
		/// 勝利條件描述
		/// </summary>
		[DisplayName("勝利描述")]
		[FieldOrder(80)]
		public string WinTip
		{
			get { return winTip; }
			set
			{
				if (string.Equals(winTip, value))
					return;
				winTip = value;
				OnPropertyChanged(nameof(WinTip));
			}
		}
		string winTip;

		/// <summary>
		/// 敗北條件描述
		/// </summary>
		[FieldOrder(90)]
		[DisplayName("失敗描述")]
		public string LoseTip
		{
			get { return loseTip; }
			set
			{
				if (string.Equals(loseTip, value))
					return;
				loseTip = value;
				OnPropertyChanged(nameof(LoseTip));
			}
		}
		string loseTip;
	}

	/// <summary>
	/// 角色初始化訊息
	/// </summary>
	[MessagePackFormatter(typeof(InheritableDictionaryFormatter<string, CharacterInfoData, CharacterInfoManager>))]
	public class CharacterInfoManager : InheritableDictionary<string, CharacterInfoData>
	{
		/// <summary>
		/// Both properties read global Game state at call time and are excluded from MessagePack
		/// serialization.
		/// </summary>
		[IgnoreMember]
		public IDataProvider Data => Game.Data;

		[IgnoreMember]
		public GameData GameData => Game.GameData;

		public override CharacterInfoData this[string id]
		{
			get
			{
				// Lazy creation: a missing id is built from the CharacterInfo table row and
				// stored, so later lookups return the same instance.
				if (!ContainsKey(id))
				{
					var item = Data.Get<CharacterInfo>(id);
					if (item == null)
					{
						Logger.Log($"請檢查{nameof(CharacterInfo)}.txt 是否有該ID : {id}", Logger.LogLevel.ERROR);
						// A row missing from the table gives a new empty CharacterInfoData that is
						// not stored, so each such lookup returns a different object and changes
						// to it are lost.
						return new CharacterInfoData();
					}

					try
					{
						var value = new CharacterInfoData(item);
						// A new entry is synced to the current round with flag false before it is
						// stored, as the round handler does later.
						value.OnRoundChange(GameData.Round.CurrentRound, false);
						Add(id, value);
					}
					catch (Exception e)
					{
						Logger.Log($"找不到或讀取錯誤，{nameof(CharacterInfo)} ID = {id} , 其他資訊: {e}", Logger.LogLevel.ERROR);
					}
				}
				return base[id];
			}
			set
			{
				// Assignment replaces the entry. A null value removes a present non-null entry and
				// stores nothing.
				if (ContainsKey(id) && base[id] != null)
				{
					Remove(id);
				}
				if (value != null)
				{
					Add(id, value);
				}
			}
		}

		/// <summary>
		/// Call after the dictionary is filled (for example after loading). It copies each key into
		/// its entry's Id, attaches equipment and trait effects, then refreshes with flag true.
		/// </summary>
		public void Initialize()
		{
			foreach (var kv in this)
			{
				kv.Value.Id = kv.Key;
				kv.Value.AttachEquipEffect();
				kv.Value.AttachTraitEffect();
				kv.Value.OnRoundChange(GameData.Round.CurrentRound, true);
			}
			// Each call adds another subscription, so calling it twice makes every round change
			// refresh each entry twice.
			GameData.Round.PropertyChanged += OnRoundChange;
		}

		/// <summary>
		/// Runs on any property change of the round manager, not just the round number, and reads
		/// CurrentRound from the sender cast to RoundManager.
		/// </summary>
		void OnRoundChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			var roundManager = sender as Manager.RoundManager;
			foreach (var kv in this)
			{
				kv.Value.OnRoundChange(roundManager.CurrentRound, false);
			}
		}
	}

	/// <summary>
	/// 地圖表格
	/// </summary>
	[FileHelpers.DelimitedRecord("\t")]
	public class Map : Item
	{
		/// <summary>
		/// 地圖名字
		/// </summary>
		[DisplayName("名稱")]
		[FieldOrder(10)]
		public string Name
		{
			get { return name; }
			set
			{
				if (string.Equals(name, value))
					return;
				name = value;
				OnPropertyChanged(nameof(Name));
			}
		}
		string name;

		/// <summary>
		/// 場景編號，用來讀取模型或場景建置的編號
		/// </summary>
		[FieldOrder(20)]
		[DisplayName("場景編號")]
		public string Scenes
		{
			get { return scenes; }
			set
			{
				if (string.Equals(scenes, value))
					return;
				scenes = value;
				OnPropertyChanged(nameof(Scenes));
			}
		}
		string scenes;

		/// <summary>
		/// 場所編號
		/// </summary>
		[FieldOrder(30)]
		[DisplayName("場所編號")]
		public string Place
		{
			get { return place; }
			set
			{
				if (string.Equals(place, value))
					return;
				place = value;
				OnPropertyChanged(nameof(Place));
			}
		}
		string place;

		/// <summary>
		/// 玩家的預設位置
		/// </summary>
		[DisplayName("預設位置(玩家)")]
		[FieldOrder(40)]
		[FieldConverter(typeof(Vector3Converter))]
		public UnityEngine.Vector3 DefaultPosition
		{
			get { return defaultPosition; }
			set
			{
				// Unity's Vector3 equality is approximate, so a change smaller than its tolerance
				// is ignored and raises no event.
				if (defaultPosition == value)
					return;
				defaultPosition = value;
				OnPropertyChanged(nameof(DefaultPosition));
			}
		}
		UnityEngine.Vector3 defaultPosition;

		/// <summary>
		/// 玩家的預設旋轉
		/// </summary>
		[DisplayName("預設旋轉值(玩家)")]
		[FieldOrder(50)]
		[FieldConverter(typeof(Vector3Converter))]
		public UnityEngine.Vector3 DefaultRotation
		{
			get { return defaultRotation; }
			set
			{
				if (defaultRotation == value)
					return;
				defaultRotation = value;
				OnPropertyChanged(nameof(DefaultRotation));
			}
		}
		UnityEngine.Vector3 defaultRotation;

		/// <summary>
		/// 音樂，進入地圖之後會播放的音樂
		/// </summary>
		[DisplayName("播放的音樂")]
		[FieldOrder(60)]
		public string Music
		{
			get { return music; }
			set
			{
				if (string.Equals(music, value))
					return;
				music = value;
				OnPropertyChanged(nameof(Music));
			}
		}
		string music;

		/// <summary>
		/// 戰鬥場景最遠的距離
		/// </summary>
		[FieldOrder(70)]
		[DisplayName("戰鬥最遠距離")]
		public float BattleDis
		{
			get { return battleDis; }
			set
			{
				// Exact float comparison: any change, however small, raises the event.
				if (battleDis == value)
					return;
				battleDis = value;
				OnPropertyChanged(nameof(BattleDis));
			}
		}
		float battleDis;
	}

	/// <summary>
	/// 打鐵表格
	/// </summary>
	[FileHelpers.DelimitedRecord("\t")]
	public class Forge : Item
	{
		/// <summary>
		/// 備註
		/// </summary>
		[FieldOrder(15)]
		[DisplayName("備註")]
		public string Remark
		{
			get { return remark; }
			set
			{
				if (string.Equals(remark, value))
					return;
				remark = value;
				OnPropertyChanged(nameof(Remark));
			}
		}
		/// <summary>
		/// Starts as an empty string instead of null, so an unset remark reads as "".
		/// </summary>
		string remark = string.Empty;

		/// <summary>
		/// 打鐵的Props編號
		/// </summary>
		[FieldOrder(20)]
		[DisplayName("鍛造裝備編號 (Props編號)")]
		public string PropsId
		{
			get { return propsId; }
			set
			{
				if (string.Equals(propsId, value))
					return;
				propsId = value;
				OnPropertyChanged(nameof(PropsId));
			}
		}
		string propsId;

		/// <summary>
		/// 需求等級
		/// </summary>
		[FieldOrder(30)]
		[DisplayName("鍛造需求等級")]
		public int Level
		{
			get { return level; }
			set
			{
				if (level == value)
					return;
				level = value;
				OnPropertyChanged(nameof(Level));
			}
		}
		int level;

		/// <summary>
		/// 商品開啟回合
		/// </summary>
		[DisplayName("開啟回合")]
		[FieldOrder(50)]
		public int OpenRound
		{
			get { return openRound; }
			set
			{
				if (openRound == value)
					return;
				openRound = value;
				OnPropertyChanged(nameof(OpenRound));
			}
		}
		int openRound;


		/// <summary>
		/// 是否為特殊裝備
		/// </summary>
		[DisplayName("是否為特殊裝備")]
		[FieldOrder(100)]
		public bool IsSpecial
		{
			get { return isSpecial; }
			set
			{
				if (isSpecial == value)
					return;
				isSpecial = value;
				OnPropertyChanged(nameof(IsSpecial));
			}
		}
		bool isSpecial;

		/// <summary>
		/// 是否限制數量
		/// </summary>
		[FieldOrder(110)]
		[DisplayName("是否限制數量")]
		public bool IsRestrictionCount
		{
			get { return isRestrictionCount; }
			set
			{
				if (isRestrictionCount == value)
					return;
				isRestrictionCount = value;
				OnPropertyChanged(nameof(IsRestrictionCount));
			}
		}
		bool isRestrictionCount;
	}

	/// <summary>
	/// 條件表格
	/// </summary>
	[Fenratro.Flow.Description("條件")]
	public class Condition : Item
	{
		/// <summary>
		/// 備註提示
		/// </summary>
		[FieldOrder(10)]
		[DisplayName("描述")]
		public string Description
		{
			get { return description; }
			set
			{
				if (string.Equals(description, value))
					return;
				description = value;
				OnPropertyChanged(nameof(Description));
			}
		}
		string description;

		/// <summary>
		/// 條件
		/// </summary>
		[FieldOrder(30)]
		[FieldConverter(typeof(BaseFlowGraphConverter))]
		[DisplayName("條件")]
		BaseFlowGraph graph;
	}
}
