/*
 * Maps each EquipType slot to the id string of the item held in it, kept in an enum-indexed array
 * and serialized by a MessagePack EnumArrayFormatter. Both indexers raise ValueChanged around
 * every write, and GetEquip turns a slot's id back into its Props record through Game.Data.
 */
using EnumsNET.Unsafe;
using Fenratro.Data.Converter;
using Fenratro.Utility;
using MessagePack;
using System;

namespace Fenratro.Data
{
    [MessagePackFormatter(typeof(EnumArrayFormatter<EquipType, string, CharacterEquipData>))]
    public class CharacterEquipData : EventBasedEnumArray<EquipType, string>
    {
        public event Action<EquipType, string> ValueChanged;

        public override string this[int index]
        {
            get => base[index];
            // The index is first turned into its EquipType. ValueChanged is raised with the old
            // value before the write and with the new value after it, each only when non-empty.
            // For example, Weapon from "A" to "B" raises (Weapon, "A") then (Weapon, "B"), and
            // clearing to "" raises only (Weapon, "A").
            set
            {
                EquipType key = UnsafeEnums.ToObject<EquipType>(indexToEnumMapping[index]);

                if (!base[index].IsNullOrEmpty())
                {
                    ValueChanged?.Invoke(key, base[index]);
                }

                base[index] = value;

                if (!base[index].IsNullOrEmpty())
                {
                    ValueChanged?.Invoke(key, base[index]);
                }
            }
        }

        public override string this[EquipType key]
        {
            get => base[key];
            set
            {
                if (!base[key].IsNullOrEmpty())
                {
                    ValueChanged?.Invoke(key, base[key]);
                }

                base[key] = value;

                if (!base[key].IsNullOrEmpty())
                {
                    ValueChanged?.Invoke(key, base[key]);
                }
            }
        }

        public CharacterEquipData()
        {
            // No handler can be attached while the constructor runs, so these writes raise no
            // ValueChanged.
            for (int i = 0; i < Count; i++)
            {
                this[i] = "";
            }
        }

        public CharacterEquipData(EnumArray<EquipType, string> table)
        {
            if (table == null)
            {
                for (int i = 0; i < Count; i++)
                {
                    this[i] = "";
                }
                return;
            }

            // Copies slot by position, so table must order its slots the same way as this array.
            for (int i = 0; i < Count; i++)
            {
                this[i] = table[i];
            }
        }

        public Props GetEquip(EquipType type)
        {
            // An empty slot yields null without any data lookup.
            if (this[type].IsNullOrEmpty())
                return null;

            return Game.Data.Get<Props>(this[type]);
        }
    }
}
