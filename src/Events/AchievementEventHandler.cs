/*
 * Registers an achievement listener with the given router through the base constructor and also
 * with Game.Event. The finalizer removes it from Game.Event.
 */
using UnityEngine;
using Fenratro.Utility;

namespace Fenratro.Events
{
    public class AchievementEventHandler : GlobalEventHandler<AchievementEventArgs>
    {
        public AchievementEventHandler(EventRouter router) : base(router)
        {
            Game.Event.AddListener(this);
        }

        ~AchievementEventHandler()
        {
            Game.Event.RemoveListener(this);
        }

        public void OnEvent(AchievementEventArgs e)
        {
        }
    }
}
