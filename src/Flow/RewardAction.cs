using Fenratro.Data;

namespace Fenratro.Flow
{
    /// <summary>
    /// Gives the player the Reward row Rewardid: its props, money and properties.
    /// </summary>
    public class RewardAction : FlowAction
    {
        public string Rewardid;

        public override Status GetValue()
        {
            Reward reward = Game.Data.Get<Reward>(Rewardid);
            if (reward == null)
            {
                Logger.LogError($"請檢查{nameof(Reward)}.txt 是否有該ID : {Rewardid}");
                return Status.Error;
            }
            foreach (string propsId in reward.Props)
                Game.GameData.Inventory.Add(propsId);
            foreach (NurturanceReward nurturanceReward in reward.Rewards)
                Give(nurturanceReward);
            return Status.Success;
        }

        /// <summary>
        /// Gives the player one reward: money, experience of an upgradable property, or a
        /// character property.
        /// </summary>
        public static void Give(NurturanceReward reward)
        {
            GameData data = Game.GameData;
            switch (reward)
            {
                case NurturanceRewardMoney money:
                    data.Money += money.Value;
                    break;
                case NurturanceRewardUpgradableProperty property:
                    data.Character[GameConfig.Player].AddUpgradeablePropertyExp(property.Prop, property.Value);
                    break;
                case NurturanceRewardCharacterProperty property:
                    data.Character[GameConfig.Player].Property[property.Prop].Base += property.Value;
                    break;
            }
        }
    }
}
