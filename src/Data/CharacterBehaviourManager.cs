/*
 * Keeps per-character behaviour state keyed by id. Each entry is built on demand from the
 * CharacterBehaviour definition fetched through Game.Data, and the dictionary is serialised with
 * MessagePack via InheritableDictionaryFormatter. Reading an id creates its entry the first time,
 * and writing replaces or removes it. Initialize resets every stored entry against its current
 * definition.
 */
using System;
using Fenratro.Data.Converter;
using Fenratro.Utility;
using MessagePack;

namespace Fenratro.Data
{
    [MessagePackFormatter(typeof(InheritableDictionaryFormatter<string, CharacterBehaviourData, CharacterBehaviourManager>))]
    public class CharacterBehaviourManager : InheritableDictionary<string, CharacterBehaviourData>
    {

        /// <summary>
        /// IgnoreMember keeps this accessor out of MessagePack output, and it reads Game.Data on
        /// every access.
        /// </summary>
        [IgnoreMember]
        public IDataProvider Data => Game.Data;

        public override CharacterBehaviourData this[string id]
        {
            get {
                // The first read of an id looks up its definition and stores a new
                // CharacterBehaviourData, so later reads return that same instance.
                if(!this.ContainsKey(id))
                {
                    var behaviour = Data.Get<CharacterBehaviour>(id);
                    if(behaviour == null) {
                        // When no definition exists for the id, the message asks to check
                        // CharacterBehaviour.txt for that id.
                        throw new Exception(string.Format("請檢查{0}.txt 是否有該ID : {1}", "CharacterBehaviour", id));
                    }
                    try
                    {
                        Add(id, new CharacterBehaviourData(behaviour));
                    } catch(Exception e) {
                        // Any failure while building or adding the data is rethrown with the id
                        // and the inner exception text attached.
                        throw new Exception(string.Format("找不到或讀取錯誤，{0} ID = {1} , 其他資訊: {2}", "CharacterBehaviour", id, e));
                    }
                    
                }
                return base[id];
            }
            set {
                // The old entry is removed before Add so that replacing a value works. Assigning
                // null only removes the entry.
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

        public void Initialize()
        {
            foreach(var data in this)
            {
                var behaviour = Data.Get<CharacterBehaviour>(data.Key);
                // Entries whose definition no longer exists are skipped and keep their current
                // state.
                if(behaviour == null) { continue; }
                data.Value.Revert(behaviour);
            }
        }
    }
}
