namespace Fenratro.Data
{
    public class Favorability : Item
    {
        public string Description { get; set; }
    }
}
