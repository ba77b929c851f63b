using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;

namespace Fenratro.Data
{
    /// <summary>
    /// The player's relations by character id.
    /// </summary>
    [MessagePackFormatter(typeof(GenericDictionaryFormatter<string, CommunityData, Community>))]
    public class Community : Dictionary<string, CommunityData>
    {
    }
}
