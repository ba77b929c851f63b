using System;
using System.ComponentModel;

namespace Fenratro.Utility
{
    /// <summary>
    /// Enum array that raises PropertyChanged with the slot's enum name when a slot is replaced.
    /// </summary>
    public class NotifyPropertyChangedEnumArray<TEnum, TValue> : EnumArray<TEnum, TValue>, INotifyPropertyChanged
        where TEnum : struct, Enum
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public override TValue this[int index]
        {
            get => base[index];
            set
            {
                base[index] = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Keys[index].ToString()));
            }
        }

        public override TValue this[TEnum key]
        {
            get => base[key];
            set => this[IndexOf(key)] = value;
        }
    }
}
