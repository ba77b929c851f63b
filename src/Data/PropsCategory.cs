/*
 * Props categories in declared order, from Fist as zero through Herb as twelve.
 */
namespace Fenratro.Data
{
    public enum PropsCategory
    {
        Fist,
        Leg,
        Sword,
        Blade,
        Long,
        Short,
        Throwing,
        DualWielding,
        Special,
        Armor,
        Accessories,
        Elixir,
        Herb,
    }
}
