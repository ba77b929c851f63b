using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;

namespace Fenratro.Data
{
    /// <summary>
    /// The ids of the characters in the player's party.
    /// </summary>
    [MessagePackFormatter(typeof(GenericCollectionFormatter<string, Party>))]
    public class Party : List<string>
    {
    }
}
