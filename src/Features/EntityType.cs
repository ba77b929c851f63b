/*
 * Types recorded in EntityManager's table; the player has none.
 */
namespace Fenratro.Features
{
    public enum EntityType
    {
        NPC,
        EVENTCUBE,
    }
}
