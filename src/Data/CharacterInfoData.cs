using System.Collections.Generic;
using System.Linq;
using MessagePack;
using UnityEngine;

namespace Fenratro.Data
{
    /// <summary>
    /// One character's state, made from its CharacterInfo row. Battle properties are Base (from the
    /// row and permanent gains) plus the equipment bonus (AttachEquipEffect) plus the bonus of the
    /// upgradable properties (UpgradeProperty, through the GameFormula rows "Property_&lt;name&gt;"
    /// whose variables are the upgradable property names). Traits raise upgradable properties by a
    /// percent of their level and quicken experience.
    /// </summary>
    public class CharacterInfoData
    {
        private CharacterTraitData trait;

        /// <summary>
        /// An empty character; a loaded one gets its members from the save.
        /// </summary>
        public CharacterInfoData()
        {
            Trait = new CharacterTraitData();
        }

        public CharacterInfoData(CharacterInfo item) : this(item, item.Id)
        {
        }

        public CharacterInfoData(CharacterInfo item, string id)
        {
            Id = id;
            Element = item.Element;
            GrowthFactor = item.GrowthFactor;
            Equip = new CharacterEquipData(item.Equip);
            Property = new CharacterPropertyData(item.Property);
            UpgradeableProperty = new CharacterUpgradeablePropertyData(item.UpgradeableProperty);
            GrowProperty = new CharacterGrowPropertyData(item.GrowProperty);
            foreach (CharacterSkill skill in item.Skills ?? new List<CharacterSkill>())
                Skill[skill.Id] = new SkillData { Id = skill.Id, Level = skill.Level, Column = skill.Column };
            foreach (CharacterMantra mantra in item.Mantras ?? new List<CharacterMantra>())
                Mantra[mantra.Id] = new MantraData { Id = mantra.Id, Level = mantra.Level };
            Trait = new CharacterTraitData(item.Talents);
            AttachEquipEffect();
            AttachTraitEffect();
        }

        public string Id { get; set; }
        public Element Element { get; set; }

        /// <summary>
        /// The last round whose growth this character has had.
        /// </summary>
        public int Round { get; set; } = 1;

        public float GrowthFactor { get; set; } = 1;

        /// <summary>
        /// Current HP, kept in Property's HP slot and held between 0 and Max_HP.
        /// </summary>
        [IgnoreMember]
        public int HP
        {
            get => Property[CharacterProperty.HP].Base;
            set => Property[CharacterProperty.HP].Base = Mathf.Clamp(value, 0, Property[CharacterProperty.Max_HP].Value);
        }

        [IgnoreMember]
        public int MP
        {
            get => Property[CharacterProperty.MP].Base;
            set => Property[CharacterProperty.MP].Base = Mathf.Clamp(value, 0, Property[CharacterProperty.Max_MP].Value);
        }

        public CharacterEquipData Equip { get; set; } = new CharacterEquipData();
        public CharacterPropertyData Property { get; set; } = new CharacterPropertyData();
        public CharacterUpgradeablePropertyData UpgradeableProperty { get; set; } = new CharacterUpgradeablePropertyData();
        public CharacterGrowPropertyData GrowProperty { get; set; } = new CharacterGrowPropertyData();

        /// <summary>
        /// A trait that comes or goes reapplies the trait effects.
        /// </summary>
        public CharacterTraitData Trait
        {
            get => trait;
            set
            {
                trait = value;
                if (trait == null)
                    return;
                trait.Added += (id, data) => AttachTraitEffect();
                trait.Removed += (id, data) => AttachTraitEffect();
            }
        }

        public Dictionary<string, SkillData> Skill { get; set; } = new Dictionary<string, SkillData>();
        public Dictionary<string, MantraData> Mantra { get; set; } = new Dictionary<string, MantraData>();

        /// <summary>
        /// A character made from its table at a later round first grows once for each round it
        /// missed; a loaded one (isInitialize) already has its growth.
        /// </summary>
        public void OnRoundChange(int round, bool isInitialize)
        {
            if (!isInitialize)
            {
                for (; Round < round; Round++)
                    Grow();
            }
            Round = round;
        }

        /// <summary>
        /// Each upgradable property gains a random experience within its GrowProperty range, times
        /// GrowthFactor.
        /// </summary>
        private void Grow()
        {
            for (int i = 0; i < GrowProperty.Count; i++)
            {
                int exp = (int)(UnityEngine.Random.Range(GrowProperty[i].Min, GrowProperty[i].Max + 1) * GrowthFactor);
                if (exp != 0)
                    AddUpgradeablePropertyExp(CharacterGrowPropertyData.Keys[i], exp);
            }
        }

        /// <summary>
        /// Restores the bonus of the equipped props' battle property effects (not saved); permanent
        /// effects are already in Base.
        /// </summary>
        public void AttachEquipEffect()
        {
            for (int i = 0; i < Property.Count; i++)
                Property[i].Equip_Attach = 0;
            for (int i = 0; i < Equip.Count; i++)
            {
                Props props = Equip.GetEquip(CharacterEquipData.Keys[i]);
                foreach (PropsBattleProperty effect in props?.PropsEffect?.OfType<PropsBattleProperty>() ?? Enumerable.Empty<PropsBattleProperty>())
                {
                    if (!effect.isForever)
                        Property[effect.Property].Equip_Attach += effect.Value;
                }
            }
        }

        /// <summary>
        /// Sets each upgradable property's Extra to its traits' percent of its level, then updates
        /// the battle properties.
        /// </summary>
        public void AttachTraitEffect()
        {
            for (int i = 0; i < UpgradeableProperty.Count; i++)
            {
                float rate = Trait.GetTraitEffect(TraitEffectType.UpgradableProperty, CharacterUpgradeablePropertyData.Keys[i]);
                UpgradeableProperty[i].Extra = (int)(UpgradeableProperty[i].Level * (rate - 1));
            }
            UpgradeProperty(false);
        }

        public void AddUpgradeablePropertyExp(CharacterUpgradableProperty property, int exp)
        {
            UpgradeableProperty[property].AddExp(exp);
            AttachTraitEffect();
        }

        /// <summary>
        /// Recomputes each battle property's bonus from the upgradable properties. Current HP and
        /// MP move with their maximum; a favour rank-up (isRankUp) fills them.
        /// </summary>
        public void UpgradeProperty(bool isRankUp)
        {
            var values = new Dictionary<string, int>();
            for (int i = 0; i < UpgradeableProperty.Count; i++)
                values[CharacterUpgradeablePropertyData.Keys[i].ToString()] = UpgradeableProperty[i].Value;
            int maxHP = Property[CharacterProperty.Max_HP].Value;
            int maxMP = Property[CharacterProperty.Max_MP].Value;
            for (int i = 0; i < Property.Count; i++)
            {
                GameFormula formula = Game.Data.Get<GameFormula>("Property_" + CharacterPropertyData.Keys[i]);
                Property[i].Four_Attribute_Attach = formula == null ? 0 : formula.EvaluateToInt(values);
            }
            HP = isRankUp ? int.MaxValue : HP + Property[CharacterProperty.Max_HP].Value - maxHP;
            MP = isRankUp ? int.MaxValue : MP + Property[CharacterProperty.Max_MP].Value - maxMP;
        }

        /// <summary>
        /// Learns a skill from the Skill table once. checkRequirement asks for the skill's required
        /// upgradable property value; equip puts it in the first free column.
        /// </summary>
        public void LearnSkill(string skillId, bool checkRequirement, bool equip)
        {
            Skill skill = skillId == null ? null : Game.Data.Get<Skill>(skillId);
            if (skill == null)
            {
                Logger.LogError($"請檢查{nameof(Data.Skill)}.txt 是否有該ID : {skillId}");
                return;
            }
            if (Skill.ContainsKey(skillId))
                return;
            if (checkRequirement && UpgradeableProperty[(CharacterUpgradableProperty)(int)skill.RequireAttribute].Value < skill.RequireValue)
                return;
            var data = new SkillData { Id = skillId, Item = skill };
            if (equip)
                data.Column = FreeSkillColumn();
            Skill.Add(skillId, data);
        }

        private SkillColumn FreeSkillColumn()
        {
            return System.Enum.GetValues<SkillColumn>()
                .FirstOrDefault(column => column != SkillColumn.None && Skill.Values.All(s => s.Column != column));
        }

        public void LearnMantra(string mantraId)
        {
            Mantra mantra = mantraId == null ? null : Game.Data.Get<Mantra>(mantraId);
            if (mantra == null)
            {
                Logger.LogError($"請檢查{nameof(Data.Mantra)}.txt 是否有該ID : {mantraId}");
                return;
            }
            if (!Mantra.ContainsKey(mantraId))
                Mantra.Add(mantraId, new MantraData { Id = mantraId, Item = mantra });
        }

        /// <summary>
        /// Gains are raised by the traits that quicken skills of this skill's weapon type.
        /// </summary>
        public void AddSkillExp(string skillId, int exp)
        {
            SkillData skill = Skill[skillId];
            skill.AddExp((int)(exp * Trait.GetTraitEffect(TraitEffectType.SkillQuicken, (int)skill.Item.Type)));
        }

        public void AddMantraExp(string mantraId, int exp)
        {
            Mantra[mantraId].AddExp((int)(exp * Trait.GetTraitEffect(TraitEffectType.MantraQuicken)));
        }
    }
}
