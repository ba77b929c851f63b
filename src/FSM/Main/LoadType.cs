/*
 * Load kinds carried in LoadingEventArgs; InNurturance passes UnChange with the current map id.
 */
namespace Fenratro.FSM.Main
{
    public enum LoadType
    {
        Default,
        Custom,
        UnChange,
    }
}
