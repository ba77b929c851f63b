/*
 * Tracks favorability with one character as a rank from 1 to 7, fed by experience. AddExp only
 * accumulates. RankUp spends MaxExp for one rank, and OnRankUp then grants the reward whose id is
 * built from the character id and the rank, and refreshes that character's upgraded properties.
 * GetFavorabilityByRank reads a rank's description from the data provider.
 */
using Fenratro.Data;
using Fenratro.Flow;
using Fenratro.Utility;
using MessagePack;
using Newtonsoft.Json;

namespace Fenratro.Data
{
    public class FavorabilityData : Upgradeable
    {
        [JsonIgnore]
        [IgnoreMember]
        public IDataProvider Data
        {
            get
            {
	            return Game.Data;
            }
        }

        /// <summary>
        /// Filled with four characters of the character id starting at index 2, plus a rank or
        /// "sp": id "in0102" at rank 3 gives "rankprz0102_3". Ids shorter than six characters make
        /// Substring throw.
        /// </summary>
        private const string rank_id = "rankprz{0}_{1}";

        public bool IsLover = false;

        public FavorabilityData()
        {
            this.MaxLevel = 7;
            this.Level = 1;
            this.Exp = 0;
        }

        /// <summary>
        /// Experience required at each rank; level 0, level 7 and anything higher return 0.
        /// </summary>
        public override int GetMaxExpByLevel(int level)
        {
            switch (level)
            {
                case 0:
                    return 0;
                case 1:
                    return 15;
                case 2:
                    return 20;
                case 3:
                    return 30;
                case 4:
                    return 35;
                case 5:
                    return 40;
                case 6:
                    return 50;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Only adds; reaching the threshold does not change the rank until RankUp is called.
        /// </summary>
        public override void AddExp(int count)
        {
            Exp += count;
        }

        public bool CanRankUp()
        {
            return this.Exp >= this.MaxExp;
        }

        /// <summary>
        /// Advances at most one rank per call and keeps the leftover experience: with MaxExp 15,
        /// Exp 20 becomes Exp 5 at the next level.
        /// </summary>
        public bool RankUp(string _id)
        {
            if (this.Exp >= this.MaxExp) {
                if (this.Exp >= this.MaxExp) {
                    this.Exp -= this.MaxExp;
                    this.Level++;

                    OnRankUp(_level, _id);

                    return true;
                } 

                return false;
            }

            return false;
        }

        public void OnRankUp(int _level, string _id)
        {
            string id_number = _id.Substring(2, 4);
            string reward_id = string.Format(rank_id, id_number, _level.ToString());

            RewardAction action = new RewardAction()
            {
	            Rewardid = reward_id
            };
            action.GetValue();

            Game.GameData.Character[_id].UpgradeProperty(true);//更新rank升等的相x属性
        }

        public string GetFavorabilityByRank(string _id, int _rank)
        {
            string id_str = "";
            string id_number = _id.Substring(2, 4);
            // A lover at rank 7 uses the "sp" suffix instead of the rank number.
            if (IsLover && _rank == 7)
            {
                id_str = string.Format(rank_id, id_number, "sp");
            }
            else
            {
                id_str = string.Format(rank_id, id_number, _rank.ToString());
            }

            if(id_str.IsNullOrEmpty())
                return "";

            // A missing entry yields an empty string rather than null.
            Favorability item = this.Data.Get<Favorability>(id_str);

            if (item == null)
                return "";

            return item.Description;
        }
    }
}
