using System;
using System.Collections.Generic;

namespace Fenratro.Data
{
    public class CharacterInfoData
    {
        public CharacterInfoData()
        {
        }
        public CharacterInfoData(CharacterInfo item)
        {
        }
        public CharacterInfoData(CharacterInfo item, string id)
        {
        }
        public string Id { get; set; }
        public int HP { get; set; }
        public int MP { get; set; }
        public CharacterEquipData Equip { get; set; }
        public CharacterPropertyData Property { get; set; }
        public Dictionary<string, SkillData> Skill { get; set; }
        public Dictionary<string, TableData<Mantra>> Mantra { get; set; }
        public void OnRoundChange(int round, bool isInitialize)
        { throw new NotImplementedException(); }
        public void AttachEquipEffect()
        { throw new NotImplementedException(); }
        public void AttachTraitEffect()
        { throw new NotImplementedException(); }
        public void AddUpgradeablePropertyExp(CharacterUpgradableProperty property, int exp)
        { throw new NotImplementedException(); }
        public void UpgradeProperty(bool isRankUp)
        { throw new NotImplementedException(); }
        public void LearnSkill(string skillId, bool arg1, bool arg2)
        { throw new NotImplementedException(); }
        public void LearnMantra(string mantraId)
        { throw new NotImplementedException(); }
    }
}
