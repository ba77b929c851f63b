/*
 * Holds a character's stat values. CharacterPropertyData is an enum-indexed array with one
 * PropertyValue per CharacterProperty, and CharacterGrowPropertyData holds one ScopeValue min/max
 * range per CharacterUpgradableProperty; both are serialized by EnumArrayFormatter. GameValue
 * keeps a stored Base plus a runtime Extra, and raises PropertyChanged for the combined Value and
 * for the part that changed. PropertyValue adds equipment and four-attribute bonuses on top of
 * Base. The constructors leave no slot null.
 */
using System;
using MessagePack;
using Fenratro.Data.Converter;
using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.Data
{
	[MessagePackFormatterAttribute(typeof(EnumArrayFormatter<CharacterProperty, PropertyValue, CharacterPropertyData>))]
	public class CharacterPropertyData : NotifyPropertyChangedEnumArray<CharacterProperty, PropertyValue>
	{
		public CharacterPropertyData()
		{
			for (int i = 0; i < Count; i++)
			{
				this[i] = new PropertyValue();
			}
		}

		/// <summary>
		/// Builds each slot from a table of base numbers: table[i] becomes the Base of slot i with
		/// every bonus at zero, so an entry of 12 yields Value 12. A null table gives the same
		/// all-zero result as the parameterless constructor.
		/// </summary>
		public CharacterPropertyData(EnumArray<CharacterProperty, int> table)
		{
			if (table == null)
			{
				for (int i = 0; i < Count; i++)
				{
					this[i] = new PropertyValue();
				}
				return;
			}

			for (int i = 0; i < Count; i++)
			{
				this[i] = new PropertyValue(table[i]);
			}
		}
	}

	[MessagePackFormatterAttribute(typeof(EnumArrayFormatter<CharacterUpgradableProperty, ScopeValue, CharacterGrowPropertyData>))]
	public class CharacterGrowPropertyData : NotifyPropertyChangedEnumArray<CharacterUpgradableProperty, ScopeValue>
	{
		public CharacterGrowPropertyData()
		{
			for (int i = 0; i < Count; i++)
			{
				this[i] = new ScopeValue();
			}
		}

		/// <summary>
		/// Copies each range through Clone, so later edits to this data do not reach the source
		/// table. Null entries become a 0..0 range, as does a null table.
		/// </summary>
		public CharacterGrowPropertyData(EnumArray<CharacterUpgradableProperty, ScopeValue> table)
		{
			if (table == null)
			{
				for (int i = 0; i < Count; i++)
				{
					this[i] = new ScopeValue();
				}
			    return;
			}
  
		    for (int i = 0; i < Count; i++)
		    {
		        this[i] = table[i]==null?new ScopeValue():table[i].Clone();
		    }
		}
	}

	[Serializable]
	public class GameValue : IValue, System.ComponentModel.INotifyPropertyChanged {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private int _base;
		private int _extra;
		[DisplayName("目前值")]
		public int Base {
			get {
				return _base;
			}
			set {
				// Equal assignments raise nothing. A real change raises Value first, because Value
				// depends on Base, and then Base itself.
				if (_base != value) {
					_base = value;					
                    OnPropertyChanged("Value");
					OnPropertyChanged("Base");
				}
			}
        } 

		/// <summary>
		/// Extra is excluded from JSON and MessagePack, so only Base is kept when saving.
		/// </summary>
		[Fenratro.Flow.Filter]
		[Newtonsoft.Json.JsonIgnore, MessagePack.IgnoreMember]
		public int Extra {
			get {

                return _extra;
            }
			set {
				if (_extra != value) {
					_extra = value;
					OnPropertyChanged("Value");
					OnPropertyChanged("Extra");
				}
			}
		}

		[Fenratro.Flow.Filter]
        [Newtonsoft.Json.JsonIgnore]
        public int Value { get { return Base + Extra; } }

        public GameValue()
        {
            Base = 0;
            _extra = 0;
        }

        public GameValue(int value)
        {
            Base = value;
            _extra = 0;
        }

		/// <summary>
		/// Changes _base directly and skips the setter, so subscribers get no PropertyChanged
		/// notice; Add(5) on Base 10 gives 15 without any event.
		/// </summary>
		public void Add(int val)
		{
			_base += val;
		}

		public virtual void OnPropertyChanged(string propertyName) {
			var handler = PropertyChanged;
			if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
	}

	[Serializable]
	public class ScopeValue: System.ComponentModel.INotifyPropertyChanged
	{
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private int _min;
		private int _max;

		[DisplayName("最小值")]
		public int Min
		{
			get
			{
				return _min;
			}
			set
			{
				if (_min !=value)
				{
					_min = value;					
                    OnPropertyChanged("Min");
				}
			}
		} 

		[DisplayName("最大值")]
		public int Max
		{
			get
			{
				return _max;
			}
			set
			{
				if (_max !=value)
				{
					_max = value;					
                    OnPropertyChanged("Max");
				}
			}
		}

        public ScopeValue()
		{
			this._min = 0;
			this._max = 0;
		}

		public ScopeValue(int min, int max)
        {
            _min = min;
            _max = max;
		}

        public ScopeValue Clone()
        {
            return new ScopeValue(Min,Max);
        }

        public virtual void OnPropertyChanged(string propertyName) {
			var handler = PropertyChanged;
			if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
	}

	public class PropertyValue : GameValue
	{
		private int _four_attribute_attach;

		/// <summary>
		/// Unlike Equip_Attach, this property carries no JSON or MessagePack ignore attribute.
		/// Changing it also raises BaseValue, which includes it, while an Equip_Attach change
		/// raises only Value.
		/// </summary>
		public int Four_Attribute_Attach {
			get {
				return _four_attribute_attach;
			}
			set {
				if (_four_attribute_attach != value) {
					_four_attribute_attach = value;
					OnPropertyChanged("Value");
					OnPropertyChanged("BaseValue");
					OnPropertyChanged("Four_Attribute_Attach");
				}
			}
		}

        private int _equip_attach;

		[Fenratro.Flow.Filter]
		[MessagePack.IgnoreMember,Newtonsoft.Json.JsonIgnore]
		public int Equip_Attach {
			get {
				return _equip_attach;
			}
			set {
				if (_equip_attach != value) {
					_equip_attach = value;
					OnPropertyChanged("Value");
					OnPropertyChanged("Equip_Attach");
				}
			}
		}
		

		/// <summary>
		/// Declared without override, this hides GameValue.Value. Through a PropertyValue reference
		/// it reads Base + Equip_Attach + Four_Attribute_Attach (10 + 3 + 2 = 15), but through a
		/// GameValue reference it reads Base + Extra.
		/// </summary>
		[Fenratro.Flow.Filter]
		[MessagePack.IgnoreMember, Newtonsoft.Json.JsonIgnore]
		public int Value { get { return Base + Equip_Attach + Four_Attribute_Attach; } }

		[Fenratro.Flow.Filter]
		[MessagePack.IgnoreMember, Newtonsoft.Json.JsonIgnore]
		public int BaseValue
		{
			get
			{
				return Base + Four_Attribute_Attach;
			}
		}

        public PropertyValue()
        {
            Base = 0;
            Equip_Attach = 0;
        }

		public PropertyValue(int value) : base(value)
		{
            Base = value;
            _equip_attach = 0;
            _four_attribute_attach = 0;
		}

        /// <summary>
        /// The copy takes the full Value as its Base and has zero bonuses, so Base 10, equipment 3
        /// and four-attribute 2 clone to Base 15 and Value 15.
        /// </summary>
        public PropertyValue Clone()
        {
            return new PropertyValue(Value);
        }
	}
}
