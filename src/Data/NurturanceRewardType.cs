/*
 * Nurturance reward kinds, numbered zero to two: UpgradableProperty, CharacterProperty and Money.
 */
namespace Fenratro.Data
{
    public enum NurturanceRewardType
    {
        UpgradableProperty,
        CharacterProperty,
        Money,
    }
}
