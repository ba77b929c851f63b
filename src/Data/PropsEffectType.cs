/*
 * Props effect kinds, numbered from UpgradableProperty as zero through BattleClearBuffer as seven.
 */
namespace Fenratro.Data
{
    public enum PropsEffectType
    {
        UpgradableProperty,
        BattleProperty,
        Favorable,
        Talent,
        BattleBuffer,
        Hp,
        Mp,
        BattleClearBuffer,
    }
}
