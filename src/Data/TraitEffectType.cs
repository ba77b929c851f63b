/*
 * Trait effect kinds, numbered from Simple as zero through SelfBuffer as seven.
 */
namespace Fenratro.Data
{
    public enum TraitEffectType
    {
        Simple,
        UpgradableProperty,
        PropertyMaxLevel,
        SkillQuicken,
        MantraQuicken,
        WorkMoney,
        StoreDiscount,
        SelfBuffer,
    }
}
