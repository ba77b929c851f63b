using System;

namespace Fenratro.Manager
{
    public class QuestManager
    {
        public string GetQuestName()
        { throw new NotImplementedException(); }
    }
}
