/*
 * Holds one UpgradeableProperty per CharacterUpgradableProperty slot, each filled either with
 * default entries or with a starting level from an int table.
 */
using Fenratro.Data.Converter;
using Fenratro.Flow;
using Fenratro.Utility;
using MessagePack;
using Newtonsoft.Json;

namespace Fenratro.Data
{ 
	[MessagePackFormatter(typeof(EnumArrayFormatter<CharacterUpgradableProperty, UpgradeableProperty, CharacterUpgradeablePropertyData>))]
	public class CharacterUpgradeablePropertyData : NotifyPropertyChangedEnumArray<CharacterUpgradableProperty, UpgradeableProperty>
	{
		const int maxlevel = 10000;
		/// <summary>
		/// 建立可提升數值表
		/// </summary>
		public CharacterUpgradeablePropertyData()
		{
			for (int i = 0; i < Count; i++)
				this[i] = new UpgradeableProperty();
		}
		
		public CharacterUpgradeablePropertyData(EnumArray<CharacterUpgradableProperty, int> table)
		{
			if (table == null)
			{
				for (int i = 0; i < Count; i++)
					this[i] = new UpgradeableProperty();
				return;
			}

			for (int i = 0; i < Count; i++)
			{
				// Each slot starts at the table's level with zero experience and a level cap of
				// 10000; a null table gives default entries instead.
				this[i] = new UpgradeableProperty(table[i], 0, maxlevel);
			}		
		}
	}
}
