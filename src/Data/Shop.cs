/*
 * Defines item effects that change a unit's status effects, hit points or internal energy, plus a
 * shop listing that sells an item within round ranges and under a flow graph condition. Each
 * effect sets its PropsEffectType in both constructors; the string constructors parse text
 * arguments and throw on unparsable input. Attach applies the effect either to a character record
 * or a battle unit, Detach is a no-op returning true, and ToText prints the type with the effect's
 * settings in parentheses.
 */
using FileHelpers;
using Fenratro.Data.Converter;
using Fenratro.Flow;
using UnityEngine;

namespace Fenratro.Data
{
    public class PropsClearBuffer : PropsEffect
    {
        [DisplayName("狀態類型")]
        public BufferOriented Oriented;

        [DisplayName("數量")]
        public int Count;

        public PropsClearBuffer()
        {
            this.Type = PropsEffectType.BattleClearBuffer;
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws on an unknown name; int.Parse uses the current
        /// culture.
        /// </summary>
        public PropsClearBuffer(string oriented, string count)
        {
            this.Type = PropsEffectType.BattleClearBuffer;
            Oriented = (BufferOriented)System.Enum.Parse(typeof(BufferOriented), oriented);
            Count = int.Parse(count);
        }

        /// <summary>
        /// Hands both the orientation and the count to the unit, which decides which statuses go;
        /// the result is always true.
        /// </summary>
        public override bool AttachPropsEffect(Battle.WuxiaUnit user)
        {
            user.RandomRemoveBuffer(this.Oriented, this.Count);
            return true;
        }

        public override bool DetachPropsEffect(Battle.WuxiaUnit user)
        {
            return true;
        }

        public override string ToText()
        {
            return string.Format("({0}, {1}, {2})", Type.ToString(), Oriented, Count);
        }
    }

    [Description("狀態增減")]
    public class PropsBuffer : PropsEffect
    {
        [DisplayName("狀態編號")]
        public string BufferId;

        [DisplayName("1.增加 2.減少")]
        public int Method;

        public PropsBuffer()
        {
            this.Type = PropsEffectType.BattleBuffer;
        }

        public PropsBuffer(string bufferid, string method)
        {
            this.Type = PropsEffectType.BattleBuffer;
            this.BufferId = bufferid;
            Method = int.Parse(method);
        }

        public override bool AttachPropsEffect(Battle.WuxiaUnit user)
        {
            // Method 1 adds the status and 2 removes it; any other value does nothing yet still
            // reports success.
            switch (this.Method)
            {
                case 1:
                    user.AddBuffer(this.BufferId, false);
                    break;

                case 2:
                    user.RemoveBuffer(this.BufferId);
                    break;
            }
            return true;
        }

        public override bool DetachPropsEffect(Battle.WuxiaUnit user)
        {
            return true;
        }

        public override string ToText()
        {
            return string.Format("({0}, {1}, {2})", Type.ToString(), BufferId, Method);
        }
    }

    [Description("回復氣血")]
    public class PropsHp : PropsEffect
    {
        [DisplayName("增加數值")]
        public float Value = 0;

        [DisplayName("作用方式")]
        public Method Method = Method.Add;

        [DisplayName("是否最大值")]
        public bool IsMax = false;

        public PropsHp()
        {
            this.Type = PropsEffectType.Hp;
        }

        public PropsHp(string value, string method, string ismax)
        {
            this.Type = PropsEffectType.Hp;
            // InvariantCulture makes "1.5" parse the same on every system locale; Enum.Parse and
            // bool.Parse throw on text they do not recognise.
            Value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            Method = (Method)System.Enum.Parse(typeof(Method), method);
            IsMax = bool.Parse(ismax);
        }

        /// <summary>
        /// Returns a change to add, not a new value: Add and Assign give +Value, Sub gives -Value,
        /// Clear gives 0, and Multiply gives Value percent of _base, e.g. _base 500 and Value 20
        /// give 100. Only Multiply reads _base, and the default case returns _current, which every
        /// caller here passes as 0.
        /// </summary>
        private float Execute(float _base, float _current)
        {
            switch (Method)
            {
                case Method.Assign:
                    return Value;

                case Method.Add:
                    return Value;

                case Method.Sub:
                    return -Value;

                case Method.Clear:
                    return 0f;

                case Method.Multiply:
                    return _base * (Value / 100f);

                default:
                    return _current;
            }
        }

        public override bool AttachPropsEffect(CharacterInfoData user)
        {
            int add = 0;
            // IsMax picks maximum HP instead of current HP as the base, so it changes the result
            // only for Multiply. The cast truncates toward zero, e.g. 10 percent of 333 gives 33.
            if (IsMax)
            {
                add = (int)Execute(user.Property[CharacterProperty.Max_HP].Value, 0);
            }
            else
            {
                add = (int)Execute(user.HP, 0);
            }

            user.HP += add;

            return true;
        }

        public override bool AttachPropsEffect(Battle.WuxiaUnit user)
        {
            int add = 0;
            if (IsMax)
            {
                add = (int)Execute(user.GetBaseProperty(Battle.BattleProperty.Max_HP), 0);
            }
            else
            {
                add = (int)Execute(user.HP, 0);
            }

            // A positive amount is shown as recovery; zero or a negative amount goes through
            // Damage with the damage message type.
            var msg = add > 0 ? Battle.MessageType.Recovery : Battle.MessageType.Damage;
            user.Damage(add, msg);
            return true;
        }

        public override string ToText()
        {
            return string.Format("({0}, {1}, {2}, {3})", Type.ToString(), Value, Method, IsMax);
        }
    }

    [Description("回復內力")]
    public class PropsMp : PropsEffect
    {
        [DisplayName("增加數值")]
        public float Value = 0;

        [DisplayName("作用方式")]
        public Method Method = Method.Add;

        [DisplayName("是否最大值")]
        public bool IsMax = false;

        public PropsMp()
        {
            this.Type = PropsEffectType.Mp;
        }

        public PropsMp(string value, string method, string ismax)
        {
            this.Type = PropsEffectType.Mp;
            Value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            Method = (Method)System.Enum.Parse(typeof(Method), method);
            IsMax = bool.Parse(ismax);
        }

        private float Execute(float _base, float _current)
        {
            switch (Method)
            {
                case Method.Assign:
                    return Value;

                case Method.Add:
                    return Value;

                case Method.Sub:
                    return -Value;

                case Method.Clear:
                    return 0f;

                case Method.Multiply:
                    return _base * (Value / 100f);

                default:
                    return _current;
            }
        }

        /// <summary>
        /// Mirrors PropsHp on MP, using Max_MP as the base when IsMax is set.
        /// </summary>
        public override bool AttachPropsEffect(CharacterInfoData user)
        {
            int add = 0;
            if (IsMax)
            {
                add = (int)Execute(user.Property[CharacterProperty.Max_MP].Value, 0);
            }
            else
            {
                add = (int)Execute(user.MP, 0);
            }

            user.MP += add;
            return true;
        }

        public override bool AttachPropsEffect(Battle.WuxiaUnit user)
        {
            int add = 0;
            if (IsMax)
            {
                add = (int)Execute(user.GetBaseProperty(Battle.BattleProperty.Max_MP), 0);
            }
            else
            {
                add = (int)Execute(user.MP, 0);
            }

            // Unlike PropsHp in battle, the delta is added directly to MP with no message.
            user.MP += add;
            return true;
        }

        public override string ToText()
        {
            return string.Format("({0}, {1}, {2}, {3})", Type.ToString(), Value, Method, IsMax);
        }
    }

    public class ShopPeriod
    {
        [DisplayName("開放回合")]
        public int OpenRound;

        [DisplayName("關閉回合")]
        public int CloseRound;

        /// <summary>
        /// The range is half-open: with OpenRound 3 and CloseRound 6, rounds 3, 4 and 5 pass and 6
        /// does not; a CloseRound not above OpenRound never passes.
        /// </summary>
        public bool CheckInPeriod(int round)
        {
            if (round >= OpenRound && round < CloseRound)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// FieldOrder puts Remark (10) first, then PropsId, ShopPeriods and Condition, regardless of
    /// declaration order. PropsId and ShopPeriods are plain fields and raise no change event when
    /// set.
    /// </summary>
    public class Shop : Item
    {
        [DisplayName("物品編號")]
        [FieldOrder(20)]
        public string PropsId;

        /// <summary>
        /// Parsed from one column into a list of periods by ShopPeriodListConverter.
        /// </summary>
        [DisplayName("商店週期")]
        [FieldOrder(30)]
        [FieldConverter(typeof(ShopPeriodListConverter))]
        public System.Collections.Generic.List<ShopPeriod> ShopPeriods;

        [DisplayName("備註")]
        [FieldOrder(10)]
        public string Remark
        {
            get { return _Remark; }
            set
            {
                if (string.Equals(_Remark, value))
                    return;
                _Remark = value;
                OnPropertyChanged("Remark");
            }
        }

        [DisplayName("販售條件")]
        [FieldOrder(40)]
        [FieldConverter(typeof(BaseFlowGraphConverter))]
        public BaseFlowGraph Condition
        {
            get { return _Condition; }
            set
            {
                // Reference comparison: editing the existing graph raises no event, only assigning
                // another object does.
                if (_Condition == value)
                    return;
                _Condition = value;
                OnPropertyChanged("Condition");
            }
        }

        /// <summary>
        /// Remark starts empty and Condition null for a fresh listing.
        /// </summary>
        private string _Remark = string.Empty;
        private BaseFlowGraph _Condition;
    }
}
