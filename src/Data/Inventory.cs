/*
 * Keeps item stacks as a dictionary from item id to an InventoryData holding a count and a
 * new-flag, serialized by a custom MessagePack formatter. Add, Assign and Remove change counts
 * under a lock on the inventory, then raise OnInventoryChanged. UseProps swaps equipment between
 * the inventory and a character's Equip slots: it detaches the old item's effects, puts the old
 * item back, attaches the new item's effects and spends one of it. Item definitions come from
 * Game.Data by id, and CheckCanUse evaluates an item's Condition graph for a given character.
 */
using Fenratro.Battle;
using Fenratro.Data.Converter;
using Fenratro.Events;
using Fenratro.Utility;
using MessagePack;
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace Fenratro.Data
{
    [MessagePackFormatter(typeof(InheritableDictionaryFormatter<string, InventoryData, Inventory>))]
    public class Inventory : InheritableDictionary<string, InventoryData>
    {
        public Action OnInventoryChanged;
        private const int MaxCount = 99;
        /// <summary>
        /// File names of UI sounds; UseProps appends one of them to GameConfig.UISoundFolder.
        /// </summary>
        private const string useEquip = "UISE_Equip01.wav";
        private const string useMedicine = "UISE_Medicine01.wav";

        /// <summary>
        /// JsonIgnore and IgnoreMember keep this lookup out of JSON and MessagePack output.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public IDataProvider Data => Game.Data;

        public Inventory() : base()
        {
        }

        public override InventoryData this[string key]
        {
            // Returns null for an id with no entry, so callers can test the result instead of
            // calling ContainsKey first.
            get
            {
                if (!ContainsKey(key))
                    return null;

                return dictionary[key];
            }

            set => base[key] = value;
        }

        public void Add(string id, int count = 1, bool newItem = true)
        {
            lock (this)
            {
                // An existing stack keeps its IsNew flag and is capped at 99999 (99990 plus 20
                // gives 99999). A new id goes through the dictionary's two-argument Add with a
                // fresh InventoryData.
                if (ContainsKey(id))
                {
                    this[id].Count += count;
                    if (this[id].Count >= 99999)
                        this[id].Count = 99999;
                }
                else
                    Add(id, new InventoryData(count, newItem));

                OnInventoryChanged?.Invoke();
            }
        }

        public void Assign(string id, int count = 1)
        {
            lock (this)
            {
                // Sets the count outright rather than adding to it, with the same 99999 cap; a
                // missing id is created with IsNew true.
                if (ContainsKey(id))
                {
                    this[id].Count = count;
                    if (this[id].Count >= 99999)
                        this[id].Count = 99999;
                }
                else
                    Add(id, new InventoryData(count, true));

                OnInventoryChanged?.Invoke();
            }
        }

        public void Remove(string id, int count = 1)
        {
            lock (this)
            {
                // Once the count reaches zero or below, the entry is dropped; for example, 3 minus
                // 5 gives -2 and the id disappears. The change event is raised even when the id
                // was not held.
                if (ContainsKey(id))
                {
                    this[id].Count -= count;
                    if (this[id].Count <= 0)
                    {
                        base.Remove(id);
                    }
                }
                OnInventoryChanged?.Invoke();
            }
        }

        public void RemoveAll(string id)
        {
            // Drops the whole entry, whatever its count.
            base.Remove(id);
        }

        public int PropsCount(string id)
        {
            // Returns 0 for an id with no entry.
            if (ContainsKey(id))
                return this[id].Count;

            return 0;
        }

        /// <summary>
        /// Runs every PropsEffect of the item on the user and skips an item with no effect list;
        /// the three helpers below do the same for a WuxiaUnit and for detaching.
        /// </summary>
        private void AttachPropsEffect(Props props, CharacterInfoData user)
        {
            if (props.PropsEffect == null)
                return;

            for (int i = 0; i < props.PropsEffect.Count; i++)
            {
                PropsEffect propsEffect = props.PropsEffect[i];
                propsEffect.AttachPropsEffect(user);
            }
        }

        private void AttachPropsEffect(Props props, WuxiaUnit user)
        {
            if (props.PropsEffect == null)
                return;

            for (int i = 0; i < props.PropsEffect.Count; i++)
            {
                PropsEffect propsEffect = props.PropsEffect[i];
                propsEffect.AttachPropsEffect(user);
            }
        }

        private void DetachPropsEffect(Props props, CharacterInfoData user)
        {
            if (props.PropsEffect == null)
                return;

            for (int i = 0; i < props.PropsEffect.Count; i++)
            {
                PropsEffect propsEffect = props.PropsEffect[i];
                propsEffect.DetachPropsEffect(user);
            }
        }

        private void DetachPropsEffect(Props props, WuxiaUnit user)
        {
            if (props.PropsEffect == null)
                return;

            for (int i = 0; i < props.PropsEffect.Count; i++)
            {
                PropsEffect propsEffect = props.PropsEffect[i];
                propsEffect.DetachPropsEffect(user);
            }
        }

        public void UseProps(string id, WuxiaUnit user)
        {
            Props props = GetProps(id);

            if (props == null)
                return;

            // Only the weapon, armor and accessory categories touch an equip slot; any other
            // category goes straight to attaching effects and spending one item.
            switch (props.PropsCategory)
            {
                //武器
                case PropsCategory.Fist:
                case PropsCategory.Leg:
                case PropsCategory.Sword:
                case PropsCategory.Blade:
                case PropsCategory.Long:
                case PropsCategory.Short:
                case PropsCategory.Throwing:
                case PropsCategory.DualWielding:
                case PropsCategory.Special:
                    // The old weapon's effects are detached before the slot is overwritten. The
                    // slot write raises Equip's ValueChanged with the old id, then the new one.
                    // The old weapon then goes back into the stack with IsNew false.
                    Props pOldWeapon = user.info.Equip.GetEquip(EquipType.Weapon);
                    if (pOldWeapon != null)
                    {
                        DetachPropsEffect(pOldWeapon, user);
                    }
                    user.info.Equip[EquipType.Weapon] = props.Id;
                    if (pOldWeapon != null)
                        Add(pOldWeapon.Id, 1, false);
                    // Receives both the new weapon and the previous one; pOldWeapon is null when
                    // the slot was empty.
                    user.ResetWeaponBuffer(props, pOldWeapon);
                    break;
                //衣服
                case PropsCategory.Armor:
                    Props pOldArmor = user.info.Equip.GetEquip(EquipType.Cloth);
                    if (pOldArmor != null)
                    {
                        DetachPropsEffect(pOldArmor, user);
                    }
                    user.info.Equip[EquipType.Cloth] = props.Id;
                    if (pOldArmor != null)
                        Add(pOldArmor.Id, 1, false);
                    break;

                //飾品
                case PropsCategory.Accessories:
                    Props pOldJewelry = user.info.Equip.GetEquip(EquipType.Jewelry);
                    if (pOldJewelry != null)
                    {
                        DetachPropsEffect(pOldJewelry, user);
                    }
                    user.info.Equip[EquipType.Jewelry] = props.Id;
                    if (pOldJewelry != null)
                        Add(pOldJewelry.Id, 1, false);
                    break;
            }

            // Runs for every category, so a consumable attaches its effects here too. Remove then
            // takes one from the stack and raises OnInventoryChanged even if the id was not held.
            AttachPropsEffect(props, user);
            Remove(props.Id);
        }

        public void UseProps(string id, CharacterInfoData user)
        {
            Props props = GetProps(id);

            if (props == null)
                return;

            // se stays empty for categories other than equipment, Elixir and Herb.
            string se = string.Empty;
            switch (props.PropsCategory)
            {
                //武器
                case PropsCategory.Fist:
                case PropsCategory.Leg:
                case PropsCategory.Sword:
                case PropsCategory.Blade:
                case PropsCategory.Long:
                case PropsCategory.Short:
                case PropsCategory.Throwing:
                case PropsCategory.DualWielding:
                case PropsCategory.Special:
                    // Same swap as the WuxiaUnit overload, but on CharacterInfoData.Equip directly
                    // and with no weapon buffer reset.
                    Props pOldWeapon = user.Equip.GetEquip(EquipType.Weapon);
                    if (pOldWeapon != null)
                    {
                        DetachPropsEffect(pOldWeapon, user);
                    }
                    user.Equip[EquipType.Weapon] = props.Id;
                    if (pOldWeapon != null)
                        Add(pOldWeapon.Id, 1, false);
                    se = useEquip;
                    break;
                //衣服
                case PropsCategory.Armor:
                    Props pOldArmor = user.Equip.GetEquip(EquipType.Cloth);
                    if (pOldArmor != null)
                    {
                        DetachPropsEffect(pOldArmor, user);
                    }
                    user.Equip[EquipType.Cloth] = props.Id;
                    if (pOldArmor != null)
                        Add(pOldArmor.Id, 1, false);
                    se = useEquip;
                    break;
                //飾品
                case PropsCategory.Accessories:
                    Props pOldJewelry = user.Equip.GetEquip(EquipType.Jewelry);
                    if (pOldJewelry != null)
                    {
                        DetachPropsEffect(pOldJewelry, user);
                    }
                    user.Equip[EquipType.Jewelry] = props.Id;
                    if (pOldJewelry != null)
                        Add(pOldJewelry.Id, 1, false);
                    se = useEquip;
                    break;

                case PropsCategory.Elixir:
                case PropsCategory.Herb:
                    se = useMedicine;
                    break;
            }

            AttachPropsEffect(props, user);
            Remove(props.Id);
            // Sent after effects are attached and the item spent, as a 2D sound parented to the UI
            // canvas, at full volume and with no delay.
            SoundEventArgs soundEventArgs = new SoundEventArgs
            {
                Parent = Game.UI.Canvas.gameObject,
                SoundPath = GameConfig.UISoundFolder + se,
                Delay = 0,
                Is3D = false,
                SoundVolume = 1,
            };
            Game.Event.Send(soundEventArgs);
        }

        public Props GetProps(string id)
        {
            return Data.Get<Props>(id);
        }

        /// <summary>
        /// Returns false for an unknown id and true when the item has no Condition. Otherwise the
        /// character id is written into the condition's CharacterId variable before its value is
        /// read as a bool.
        /// </summary>
        public bool CheckCanUse(string id, string CharacterId)
        {
            Props prop = this.GetProps(id);

            if (prop == null)
                return false;

            if (prop.Condition == null)
                return true;

            prop.Condition.SetVariable("CharacterId", CharacterId);
            return (bool)prop.Condition.GetValue();
        }
    }

    /// <summary>
    /// Stack entry for one id; IsNew is false for items put back by unequipping.
    /// </summary>
    public class InventoryData
    {
        public int Count;
        public bool IsNew;

        public InventoryData()
        {
            Count = 0;
            IsNew = true;
        }

        public InventoryData(int count, bool newItem = true)
        {
            Count = count;
            IsNew = newItem;
        }
    }
}
