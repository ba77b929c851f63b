/*
 * Defines a nurturance command row: its name, function, the UI it opens, fatigue added, and
 * flow-graph conditions for showing, opening and a bonus. It also holds display assets, tips and a
 * reward list. After parsing, OnAfterItemParse loads the button icon. NurturanceReward is the base
 * for reward entries. Its Get factory maps a reward type and two ints to the matching subclass,
 * and each subclass writes itself back as a "(type,prop,value)" triple through ToText.
 */
using System.Collections.Generic;
using UnityEngine;
using Fenratro.Resource;
using FileHelpers;
using Fenratro.Utility;
using Fenratro.Data.Converter;
using Fenratro.Flow;

namespace Fenratro.Data
{
	public class Nurturance : Item, IAfterItemParse
	{
		//基本
		[DisplayName("指令名稱")]
		[FieldOrder(10)]
		public string Name;
		[DisplayName("備註")]
		[FieldOrder(20)]
		public string Description;
		// 指令功能
		[FieldOrder(30), DisplayName("指令功能")]
		[FieldConverter(typeof(EnumConverter<NurturanceFunction>))]
		public NurturanceFunction Fuction;
		// 開啟
		[FieldConverter(typeof(EnumConverter<OpenUIType>))]
		[DisplayName("開啟的介面"), FieldOrder(31)]
		public OpenUIType UIType;

		
		[DisplayName("增加的疲憊值"), FieldOrder(35)]
		public int Emotion = 0; 
		// 顯示條件
		[DisplayName("顯示條件"), FieldConverter(typeof(BaseFlowGraphConverter))]
		[FieldOrder(40)]
		public BaseFlowGraph ShowCondition = null;
		// 開啟條件
		[FieldConverter(typeof(BaseFlowGraphConverter))]
		[DisplayName("開放條件"), FieldOrder(50)]
		public BaseFlowGraph OpenCondition = null;

		[DisplayName("加成條件"), FieldOrder(55), FieldConverter(typeof(BaseFlowGraphConverter))]
		public BaseFlowGraph AdditionCondition = null;
		[DisplayName("加成數值"), FieldOrder(57)]
		public float AdditionValue = 0;
		[DisplayName("加成Tip"), FieldOrder(58)]
		public string AdditionTip;

		//背景
		[DisplayName("背景編號"), FieldOrder(60)]
		public string BackGround;
		// 圖示
		[DisplayName("按鈕Icon編號"), FieldOrder(70)]
		public string IconName;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Sprite icon = null;
		[FieldHidden]
		[Filter]
		public Sprite Icon
		{
			get { return icon; }
			set
			{
				// Compares by reference, so only assigning a different sprite object raises the
				// notification.
				if(ReferenceEquals(icon, value)) return;
				icon = value;
				OnPropertyChanged("Icon");
			}
		}
		// 電影
		[DisplayName("Movie編號(基礎編號)"), FieldOrder (80)]
		public string MovieNumber;

		//解鎖
		[DisplayName("未開放的Tip"), FieldOrder(90)]
		public string NotOpenTip;
		[FieldOrder(95), DisplayName("其他提升的Tip")]
		public string OtherTip;
		[FieldOrder(97), DisplayName("設施功能Tip")]
		public string FacilityTip;

		// 獎勵
		[DisplayName("獎勵")]
		[FieldOrder(100), FieldConverter(typeof(NurturanceRewardConverter))]
		public List<NurturanceReward> Rewards = new List<NurturanceReward>();

		/// <summary>
		/// Runs once the row is parsed. When IconName.IsNullOrEmpty() is true, Icon stays unset.
		/// Otherwise IconName is put into a GameConfig path format, the head-portrait path for the
		/// friend function and the general icon path for every other function, and the sprite is
		/// loaded from that path.
		/// </summary>
		public void OnAfterItemParse(IResourceProvider res, IDataProvider data)
		{
			if (IconName.IsNullOrEmpty() == false)
            {
				if (Fuction == NurturanceFunction.Firend)
					Icon = res.Load<Sprite>(string.Format(GameConfig.HeadProtraitPath, IconName));
				else
					Icon = res.Load<Sprite>(string.Format(GameConfig.IconPath, IconName));

			}
		}
	}

	public abstract class NurturanceReward
	{
		public NurturanceRewardType Type;
		public int Value = 0;

		public virtual string ToText()
		{
			// The base writes nothing; each subclass writes its own triple.
			return "";
		}

		/// <summary>
		/// An unknown type returns null, so callers must handle a missing reward. The Money reward
		/// ignores prop.
		/// </summary>
		public static NurturanceReward Get(NurturanceRewardType type,int prop,int value)
        {
			switch (type)
			{
				case NurturanceRewardType.UpgradableProperty:
					return new NurturanceRewardUpgradableProperty(prop, value);
				case NurturanceRewardType.CharacterProperty:
					return new NurturanceRewardCharacterProperty(prop, value);
				case NurturanceRewardType.Money:
					return new NurturanceRewardMoney(prop, value);
				default:
					return null;
			}
		}
	}

	public class NurturanceRewardUpgradableProperty : NurturanceReward
	{
		public CharacterUpgradableProperty Prop;

		public NurturanceRewardUpgradableProperty(int prop,int value)
        {
			Type = NurturanceRewardType.UpgradableProperty;
			// The raw int is cast straight to the enum, so the written triple gives back the same
			// number.
			Prop = (CharacterUpgradableProperty)prop;
			Value = value;
		}
		public override string ToText()
		{
			// Writes all three parts as integers, e.g. prop 2 and value 5 give "(T,2,5)", where T
			// is the type's integer value.
			return string.Format("({0},{1},{2})", (int)Type, (int)Prop, Value);
		}
	}

	public class NurturanceRewardCharacterProperty : NurturanceReward
	{
		public CharacterProperty Prop;

		public NurturanceRewardCharacterProperty(int prop, int value)
		{
			Type = NurturanceRewardType.CharacterProperty;
			Prop = (CharacterProperty)prop;
			Value = value;
		}

		public override string ToText()
		{
			return string.Format("({0},{1},{2})", (int)Type, (int)Prop, Value);
		}
	}

	public class NurturanceRewardMoney : NurturanceReward
	{

		public NurturanceRewardMoney(int prop, int value)
		{
			Type = NurturanceRewardType.Money;
			Value = value;
		}

		public override string ToText()
		{
			// Money has no property, so the middle part is always 0, keeping the same three-part
			// form as the other rewards.
			return string.Format("({0},{1},{2})", (int)Type, 0, Value);
		}
	}
}
