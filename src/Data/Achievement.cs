/*
 * Holds an achievement's name, description and maximum value as change-notifying properties on top
 * of Item. Each setter returns early when the new value equals the stored one, and otherwise
 * stores it and calls OnPropertyChanged with the property's name.
 */
using System;
using FileHelpers;

namespace Fenratro.Data
{
    public class Achievement : Item
    {
        private string name;
        [DisplayName("成就名稱")]
        [FieldOrder(10)]
        public string Name
        {
            get => name;
            set
            {
                // Ordinal comparison makes a change of letter case alone count as a change.
                // Assigning identical text, or null over null, returns early without a
                // notification.
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        
        
        private string desc;
        [FieldOrder(20)]
        [DisplayName("描述")]
        public string Desc
        {
            get => desc;
            set
            {
                if (string.Equals(desc, value, StringComparison.Ordinal)) return;
                desc = value;
                OnPropertyChanged(nameof(Desc));
            }
        }

        private int maxValue;
        [DisplayName("最大值")]
        [FieldOrder(30)]
        public int MaxValue
        {
            get => maxValue;
            set
            {
                if (maxValue == value) return;
                maxValue = value;
                OnPropertyChanged(nameof(MaxValue));
            }
        }
    }
}
