/*
 * What a target may be: a friendly unit, a hostile unit, any unit, or a tile.
 */
namespace Fenratro.Data
{
    public enum TargetType
    {
        Friendly,
        Hostile,
        AllUnits,
        Tile,
    }
}
