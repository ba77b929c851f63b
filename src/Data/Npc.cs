/*
 * An NPC table row holding a character info id and a list of behaviour ids. StringListConverter
 * parses that list and drops empty parts. The row also records whether the NPC is a trigger.
 */
using System.Collections.Generic;
using FileHelpers;
using Fenratro.Data.Converter;

namespace Fenratro.Data
{
    public class Npc : Item
    {
        [DisplayName("角色編號")]
        [FieldOrder(10)]
        public string CharacterInfoId { get; set; }

        [DisplayName("行為編號")]
        [FieldOrder(20)]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> BehaviourId { get; set; }

        [DisplayName("是否為觸發器")]
        [FieldOrder(30)]
        public bool IsTrigger { get; set; }
    }
}
