/*
 * Holds an editable copy of one character's appearance row. It is built from a CharacterExterior
 * row, keeps each value in a backing field, and raises PropertyChanged whenever a property is set
 * to a different value. Revert copies the row's values back, so the same object can be reset to
 * the table defaults after edits, and the row constructor is just a call to Revert. String
 * properties compare ordinally, value-type properties by equality, and the preference list by
 * reference. The two weapon flags are not read from the row, so Revert always sets them to false.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Fenratro.Controller;
using Fenratro.Flow;
using Fenratro.Utility;
using System;
using Newtonsoft.Json;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fenratro.Data
{
	public class CharacterExteriorData : ICharacterExteriorData, INotifyPropertyChanged, IRecoverable<CharacterExterior>
	{
		#region Field
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string id;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string remark;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string surName;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string name;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string nickname;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string protrait;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string description;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Gender gender;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Size size;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string model;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string animMapId;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private float height;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<PropsCategory> preferenceType;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isShowProtrait;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isWeaponActive = false;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isWeaponHandheld = false;

		/// <summary>
		/// Every property below follows the same pattern. An unchanged value returns early, and a
		/// changed value is stored before PropertyChanged is raised, so handlers read the new
		/// value. The event name comes from nameof, which keeps it matched to the property.
		/// </summary>
		public string Id
		{
			get { return id; }
			set
			{
				// Ordinal comparison is case-sensitive and treats null and "" as different, so
				// setting "" over null still notifies.
				if (string.Equals(id, value, System.StringComparison.Ordinal)) return;
				id = value;
				OnPropertyChanged(nameof(Id));
			}
		}

		public string Remark
		{
			get { return remark; }
			set
			{
				if (string.Equals(remark, value, System.StringComparison.Ordinal)) return;
				remark = value;
				OnPropertyChanged(nameof(Remark));
			}
		}
		public string SurName
		{
			get { return surName; }
			set
			{
				if (string.Equals(surName, value, System.StringComparison.Ordinal)) return;
				surName = value;
				OnPropertyChanged(nameof(SurName));
			}
		}

		public string Name
		{
			get { return name; }
			set
			{
				if (string.Equals(name, value, System.StringComparison.Ordinal)) return;
				name = value;
				OnPropertyChanged(nameof(Name));
			}
		}
		public string Nickname
		{
			get { return nickname; }
			set
			{
				if (string.Equals(nickname, value, System.StringComparison.Ordinal)) return;
				nickname = value;
				OnPropertyChanged(nameof(Nickname));
			}
		}
		
		public string Protrait
		{
			get { return protrait; }
			set
			{
				if (string.Equals(protrait, value, System.StringComparison.Ordinal)) return;
				protrait = value;
				OnPropertyChanged(nameof(Protrait));
			}
		}
		public string Description
		{
			get { return description; }
			set
			{
				if (string.Equals(description, value, System.StringComparison.Ordinal)) return;
				description = value;
				OnPropertyChanged(nameof(Description));
			}
		}

		public Gender Gender
		{
			get { return gender; }
			set
			{
				if (this.gender == value) return;
				this.gender = value;
				OnPropertyChanged(nameof(Gender));
			}
		}
		public Size Size
		{
			get { return size; }
			set
			{
				if (this.size == value) return;
				this.size = value;
				OnPropertyChanged(nameof(Size));
			}
		}
		public string Model
		{
			get { return model; }
			set
			{
				if (string.Equals(model, value, System.StringComparison.Ordinal)) return;
				model = value;
				OnPropertyChanged(nameof(Model));
			}
		}
		public string AnimMapId
		{
			get { return animMapId; }
			set
			{
				if (string.Equals(animMapId, value, System.StringComparison.Ordinal)) return;
				animMapId = value;
				OnPropertyChanged(nameof(AnimMapId));
			}
		}
		public float Height
		{
			get { return height; }
			set
			{
				if (this.height == value) return;
				this.height = value;
				OnPropertyChanged(nameof(Height));
			}
		}

		/// <summary>
		/// Equality here is by reference. Assigning another list with the same contents still
		/// notifies, and editing the current list in place does not.
		/// </summary>
		public List<PropsCategory> PreferenceType
		{
			get { return preferenceType; }
			set
			{
				if (this.preferenceType == value) return;
				this.preferenceType = value;
				OnPropertyChanged(nameof(PreferenceType));
			}
		}


		public bool IsShowProtrait
		{
			get { return isShowProtrait; }
			set
			{
				if(isShowProtrait == value) return;
				isShowProtrait = value;
				OnPropertyChanged(nameof(IsShowProtrait));
			}
		}

		public bool IsWeaponActive
		{
			get { return isWeaponActive; }
			set
			{
				if (isWeaponActive == value) return;
				isWeaponActive = value;
				OnPropertyChanged(nameof(IsWeaponActive));
			}
		}

		public bool IsWeaponHandheld
		{
			get { return isWeaponHandheld; }
			set
			{
				if (isWeaponHandheld == value) return;
				isWeaponHandheld = value;
				OnPropertyChanged(nameof(IsWeaponHandheld));
			}
		}
		#endregion

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Leaves every field at its default: strings and PreferenceType are null and every flag is
		/// false until Revert or the setters fill them.
		/// </summary>
		public CharacterExteriorData() { }

		/// <summary>
		/// 建立角色
		/// </summary>
		/// <param name="item">角色表</param>
		public CharacterExteriorData(CharacterExterior item)
		{
			Revert(item);
		}

		/// <summary>
		/// Concatenates the two parts with no separator, so SurName "Li" and Name "Wei" give
		/// "LiWei"; a null part adds nothing.
		/// </summary>
		public string FullName()
        {
			return SurName + Name;
		}

		#region Methods
		/// <summary>
		/// 復原至該ID的預設數值
		/// </summary>
		public void Revert(CharacterExterior item)
		{
			
			// Each assignment goes through its setter, so a revert raises one notification per
			// property whose value actually differs, in this order.
			Id = item.Id;
			Remark = item.Remark;
			SurName = item.SurName;
			Name = item.Name;
			Nickname = item.Nickname;
			// A row portrait of "0" means the character's own id is used, so Id "A12" with
			// Protrait "0" gives Protrait "A12".
			Protrait = item.Protrait != "0" ? item.Protrait : item.Id;
			Description = item.Description;
			Gender = item.Gender;
			Size = item.Size;
			Model = item.Model;
			AnimMapId = item.AnimMapId;
			Height = item.Height;
			// A copy, so changes to this list leave the row's list as it is.
			PreferenceType = new List<PropsCategory>(item.PreferenceType);
            IsShowProtrait = item.IsShowProtrait;
			// These are always cleared rather than copied, so a revert also drops any weapon state
			// set since.
			IsWeaponActive = false;
			IsWeaponHandheld = false;
		}

		/// <summary>
		/// Virtual, so a subclass can extend the notification; with no subscribers the
		/// null-conditional call does nothing.
		/// </summary>
		public virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

	}
}
