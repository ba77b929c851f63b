/*
 * Stores per-id favorability state as a MessagePack-serialised dictionary. Reading a missing id
 * inserts a new default FavorabilityData, so lookups never throw for unknown ids.
 */
using System.Collections.Generic;
using Fenratro.Data.Converter;
using Fenratro.Utility;
using MessagePack;

namespace Fenratro.Data
{
    [MessagePackFormatter(typeof(InheritableDictionaryFormatter<string, FavorabilityData, FavorabilityManager>))]
    public class FavorabilityManager : InheritableDictionary<string, FavorabilityData>
    {
        [IgnoreMember]
        public IDataProvider Data => Game.Data;

        public override FavorabilityData this[string id]
        {
            get {
                // Reading has a side effect: any id that is merely looked up becomes a stored
                // entry and is serialised with the rest.
                if(!this.ContainsKey(id))
                {
                    Add(id, new FavorabilityData());
                }
                return base[id];
            }
            set {
                // The existing entry is dropped before Add so that replacing works. A null value
                // leaves the id removed.
                if (ContainsKey(id) && base[id] != null)
                {
                    this.Remove(id);
                }
                if(value != null) 
                {
                    this.Add(id, value);
                }
            }
        }
    }
}
