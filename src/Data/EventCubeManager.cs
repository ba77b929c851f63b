using Fenratro.Data.Converter;
using Fenratro.Utility;
using MessagePack;

namespace Fenratro.Data
{
    /// <summary>
    /// Event cube state by id, made from the EventCube table on first read (null for an id the
    /// table lacks).
    /// </summary>
    [MessagePackFormatter(typeof(InheritableDictionaryFormatter<string, EventCubeData, EventCubeManager>))]
    public class EventCubeManager : InheritableDictionary<string, EventCubeData>
    {
        public override EventCubeData this[string id]
        {
            get
            {
                if (!ContainsKey(id))
                {
                    EventCube item = Game.Data.Get<EventCube>(id);
                    if (item == null)
                    {
                        Logger.LogError($"請檢查{nameof(EventCube)}.txt 是否有該ID : {id}");
                        return null;
                    }
                    Add(id, new EventCubeData(item));
                }
                return base[id];
            }
            set => base[id] = value;
        }
    }
}
