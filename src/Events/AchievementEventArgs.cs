/*
 * Carries one achievement change: which id, the amount, and whether the amount is added,
 * subtracted, set or cleared.
 */
namespace Fenratro.Events
{
    public class AchievementEventArgs : System.EventArgs
    {
        public enum Method
        {
            Add, Sub, Set, Clear
        }

        public string  AchievementId { get; set; }
        public int Value { get; set; }
        public Method OperationMethod { get; set; }
    }
}
