using Fenratro.Data;

namespace Fenratro.Flow
{
    /// <summary>
    /// Changes npcId's favour experience by method and value, then ranks up while it reaches the
    /// next rank.
    /// </summary>
    public class SetFavorabilityEXP : FlowAction
    {
        public string npcId;
        public int value;
        public Method method;

        public override Status GetValue()
        {
            Community community = Game.GameData.Community;
            if (!community.TryGetValue(npcId, out CommunityData data))
                community.Add(npcId, data = new CommunityData(false));
            FavorabilityData favorability = data.Favorability;
            favorability.Exp = Apply(method, favorability.Exp, value);
            while (favorability.Level < favorability.MaxLevel && favorability.RankUp(npcId))
            {
            }
            return Status.Success;
        }
    }
}
