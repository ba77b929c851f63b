/*
 * Caches CharacterExteriorData objects by id, building each one from the CharacterExterior table
 * in Game.Data the first time its id is read.
 */
using FileHelpers;
using Fenratro.Data.Converter;
using MessagePack;
using System;

namespace Fenratro.Data
{
	[MessagePackFormatter(typeof(InheritableDictionaryFormatter<string, CharacterExteriorData, CharacterExteriorManager>))]
	public class CharacterExteriorManager : Fenratro.Utility.InheritableDictionary<string, CharacterExteriorData>
	{

		[IgnoreMember]
		public IDataProvider Data => Game.Data;


		public override CharacterExteriorData this[string id]
		{
				
			get
			{
				// If the table has no row for the id, the exception names the table and id; errors
				// from building the object are rewrapped with the id.
				if (ContainsKey(id) == false)
				{
					CharacterExterior exterior = Data.Get<CharacterExterior>(id);
					if (exterior == null)
					{
						throw new Exception(string.Format("請檢查{0}.txt 是否有該ID : {1}", "CharacterExterior", id));
					}
					try
					{
						CharacterExteriorData data = new CharacterExteriorData(exterior);
						Add(id, data);
					}
					catch (Exception e)
					{
						throw new Exception(string.Format("找不到或讀取錯誤，{0} ID = {1} , 其他資訊: {2}", "CharacterExterior", id, e));
					}
				}
				return base[id];
			}
			set
			{
				// Assigning null removes a non-null entry and adds nothing, so the next read
				// rebuilds it from the table.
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
	}
}
