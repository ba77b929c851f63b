using System.Collections.Generic;

namespace Fenratro.Data
{
    public class Npc : Item
    {
        public List<string> BehaviourId { get; set; }
        public string CharacterInfoId { get; set; }
        public bool IsTrigger { get; set; }
    }
}
