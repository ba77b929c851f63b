/*
 * Tags a unit's HP change: Recovery for heals, Damage for hits.
 */
namespace Fenratro.Battle
{
    public enum MessageType
    {
        Recovery,
        Damage,
    }
}
