namespace Fenratro.Data
{
    /// <summary>
    /// The player's relation with one character: whether it is open in the community, and the
    /// favour toward it.
    /// </summary>
    public class CommunityData
    {
        public CommunityData()
        {
        }

        public CommunityData(bool isOpen)
        {
            IsOpen = isOpen;
        }

        public bool IsOpen { get; set; }

        public FavorabilityData Favorability { get; set; } = new FavorabilityData();
    }
}
