/*
 * Faction values Player, Enemy and Teamofplayer, numbered zero to two.
 */
namespace Fenratro.Data
{
    public enum Faction
    {
        Player,
        Enemy,
        Teamofplayer,
    }
}
