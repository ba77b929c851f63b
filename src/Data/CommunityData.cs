namespace Fenratro.Data
{
    public class CommunityData
    {
        public CommunityData(bool flag)
        {
        }
    }
}
