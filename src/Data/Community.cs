using System.Collections.Generic;

namespace Fenratro.Data
{
    public class Community : Dictionary<string, CommunityData>
    {
    }
}
