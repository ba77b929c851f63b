using System;
using System.Collections.Generic;
using Fenratro.Data;

namespace Fenratro
{
    public class GamePlatform
    {
        public List<PathOfWuxiaSaveHeader> ListSaveHeaderFile(GameSaveType type)
        { throw new NotImplementedException(); }
    }
}
