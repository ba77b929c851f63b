using Fenratro.Data;

namespace Fenratro.Manager
{
    public class QuestManager
    {
        /// <summary>
        /// The quest the player follows; none when empty.
        /// </summary>
        public string CurrentQuestId { get; set; }

        /// <summary>
        /// The followed quest's name, or empty.
        /// </summary>
        public string GetQuestName()
        {
            return (CurrentQuestId == null ? null : Game.Data.Get<Quest>(CurrentQuestId))?.Name ?? string.Empty;
        }
    }
}
