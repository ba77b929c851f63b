using System.Collections.Generic;
using System.Linq;
using Fenratro.Components;
using Fenratro.Data;
using Fenratro.Flow;

namespace Fenratro.UI
{
    /// <summary>
    /// The nurturance screen of the player's room: the commands that may show, in order, and the
    /// one chosen, whose rewards AddNurturanceReward grants.
    /// </summary>
    public class UINurturance : UIWindow
    {
        public List<Nurturance> Orders { get; } = new List<Nurturance>();
        public Nurturance Selected { get; private set; }

        /// <summary>
        /// True rebuilds the list from the table; false keeps the order and only drops commands
        /// whose show condition no longer holds.
        /// </summary>
        public void ResetNurturanceOrder(bool rebuild)
        {
            if (rebuild)
            {
                Orders.Clear();
                Orders.AddRange(Game.Data.Get<Nurturance>().Values.OrderBy(x => x.Id));
            }
            Orders.RemoveAll(x => x.ShowCondition != null && !x.ShowCondition.GetValue<bool>());
        }

        public void ResetCameraMode()
        {
            if (Game.MainCamera != null)
                Game.MainCamera.Mode = GameCamera.CameraMode.LimitFollow;
        }

        public void TransitionIn()
        {
            Show();
            Log($"UINurturance shows the commands: {string.Join(", ", Orders.Select(x => x.Id + " " + x.Name))}");
        }

        /// <summary>
        /// A click on a command: an open one is kept and run (NURTURANCE); a closed one shows its
        /// tip.
        /// </summary>
        public void Choose(string nurturanceId)
        {
            var nurturance = Orders.Find(x => x.Id == nurturanceId);
            if (nurturance.OpenCondition != null && !nurturance.OpenCondition.GetValue<bool>())
            {
                Log("UINurturance: " + nurturance.NotOpenTip);
                return;
            }
            Selected = nurturance;
            Game.FSM.SendEvent("NURTURANCE");
        }

        public void AddNurturanceReward()
        {
            if (Selected == null)
                return;

            foreach (var reward in Selected.Rewards)
                RewardAction.Give(reward);
            Selected = null;
        }
    }
}
