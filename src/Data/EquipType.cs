/*
 * The equipment kinds Weapon, Cloth and Jewelry, numbered zero to two.
 */
namespace Fenratro.Data
{
    public enum EquipType
    {
        Weapon,
        Cloth,
        Jewelry,
    }
}
