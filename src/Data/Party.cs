using System.Collections.Generic;

namespace Fenratro.Data
{
    public class Party : List<string>
    {
    }
}
