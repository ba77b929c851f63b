/*
 * A table row describing one round: name, remark, weather, linked message ids, group and internal
 * practice flags, and the map and cinematic ids of a begin event and a forced event. FileHelpers
 * reads the columns in FieldOrder order, and gaps between the numbers are allowed. Each property
 * setter ignores an equal value; otherwise it stores the value and raises OnPropertyChanged with
 * the property's name. Object fields marked FieldHidden are not read from the file and are not set
 * in this class.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fenratro.Data
{
	public class Round : Item
	{
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;
        
		[FileHelpers.FieldOrderAttribute(10)] 
		[DisplayName("名稱(節日名稱??)")]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				// string.Equals of two nulls is true, so assigning null to an unset name raises
				// nothing.
				if (string.Equals(this.name, value))
				{
					return;
				}
				this.name = value;
				this.OnPropertyChanged("Name");
			}
		}

		/// <summary>
		/// remark starts as an empty string, unlike name and the id strings, which start null.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string remark = string.Empty;
		
		[FileHelpers.FieldOrderAttribute(15)]
		[DisplayName("備註")]
		public string Remark
		{
			get
			{
				return this.remark;
			}
			set
			{
				if (string.Equals(this.remark, value))
				{
					return;
				}
				this.remark = value;
				this.OnPropertyChanged("Remark");
			}
		}

        /// <summary>
        /// Defaults to Sunny when the value is unset; the column is parsed by EnumConverter for
        /// WeatherType.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private WeatherType weatherType = WeatherType.Sunny;
		
		[FileHelpers.FieldOrderAttribute(20)] 
		[DisplayName("天氣")]
		[FileHelpers.FieldConverter(typeof(Fenratro.Data.Converter.EnumConverter<WeatherType>))]
		public WeatherType WeatherType
		{
			get
			{
				return this.weatherType;
			}
			set
			{
				if (this.weatherType == value)
				{
					return;
				}
				this.weatherType = value;
				this.OnPropertyChanged("WeatherType");
			}
		}

		/// <summary>
		/// Holds the FriendMessaging id as text; LinkTo names the FriendMessaging member.
		/// </summary>
		[LinkToAttribute("FriendMessaging")]
		[DisplayName("朋友訊息")]
		[FileHelpers.FieldOrderAttribute(30)]
		public string FriendMessagingId;

        /// <summary>
        /// This is a list, while ToolManMessaging below holds a single Messaging.
        /// </summary>
        [FileHelpers.FieldHidden]
        [Fenratro.Flow.Filter]
        public List<Messaging> FriendMessaging;

		[LinkToAttribute("ToolManMessaging")]
		[DisplayName("工具人訊息")]
		[FileHelpers.FieldOrderAttribute(40)]
		public string ToolManMessagingId;
 
        [FileHelpers.FieldHidden]
        [Fenratro.Flow.Filter]
        public Messaging ToolManMessaging;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isGroupPractice;
		
		[FileHelpers.FieldOrderAttribute(50)]
		[DisplayName("是否團練")]
        public bool IsGroupPractice
		{
			get
			{
				return this.isGroupPractice;
			}
            set
            {
                // Compared with ==, so only a real flip between true and false raises a change.
                if (this.isGroupPractice == value)
                {
                    return;
                }
                this.isGroupPractice = value;
                this.OnPropertyChanged("IsGroupPractice");
            }
        }


		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isInternalPractice;
		[FileHelpers.FieldOrderAttribute(60)]
		[DisplayName("是否內修")]
        public bool IsInternalPractice
		{
			get
			{
				return this.isInternalPractice;
			}
            set
            {
                if (this.isInternalPractice == value)
                {
                    return;
                }
                this.isInternalPractice = value;
                this.OnPropertyChanged("IsInternalPractice");
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string beginMapId;
        /// <summary>
        /// The begin pair (orders 100 and 110) and the forced pair (150 and 160) each name one map
        /// and one cinematic.
        /// </summary>
        [FileHelpers.FieldOrderAttribute(100)]
        [DisplayName("開始事件場景編號")]
        public string BeginMapId
        {
            get
            {
                return this.beginMapId;
            }
            set
            {
                if (string.Equals(this.beginMapId, value))
                {
                    return;
                }
                this.beginMapId = value;
                this.OnPropertyChanged("BeginMapId");
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string beginCinematicId;
        [FileHelpers.FieldOrderAttribute(110)]
        [DisplayName("開始事件演出編號")]
        public string BeginCinematicId
        {
            get
            {
                return this.beginCinematicId;
            }
            set
            {
                if (string.Equals(this.beginCinematicId, value))
                {
                    return;
                }
                this.beginCinematicId = value;
                this.OnPropertyChanged("BeginCinematicId");
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string forceMapId;
        [FileHelpers.FieldOrderAttribute(150)]
        [DisplayName("強制事件場景編號")]
        public string ForceMapId
        {
            get
            {
                return this.forceMapId;
            }
            set
            {
                if (string.Equals(this.forceMapId, value))
                {
                    return;
                }
                this.forceMapId = value;
                this.OnPropertyChanged("ForceMapId");
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string forceCinematicId;
        [FileHelpers.FieldOrderAttribute(160)]
        [DisplayName("強制事件演出編號")]
        public string ForceCinematicId
        {
            get
            {
                return this.forceCinematicId;
            }
            set
            {
                if (string.Equals(this.forceCinematicId, value))
                {
                    return;
                }
                this.forceCinematicId = value;
                this.OnPropertyChanged("ForceCinematicId");
            }
        }

    }
}
