using System.Collections.Generic;
using FileHelpers;
using Fenratro.Data.Converter;

namespace Fenratro.Data
{
    /// <summary>
    /// One reward row, given to the player by RewardAction: one of each listed props, and money or
    /// property gains in the nurturance reward form "(type,property,value)".
    /// </summary>
    public class Reward : Item
    {
        [DisplayName("備註")]
        [FieldOrder(10)]
        public string Remark;

        [DisplayName("物品編號")]
        [FieldOrder(20)]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> Props = new List<string>();

        [DisplayName("獎勵")]
        [FieldOrder(30)]
        [FieldConverter(typeof(NurturanceRewardConverter))]
        public List<NurturanceReward> Rewards = new List<NurturanceReward>();
    }
}
