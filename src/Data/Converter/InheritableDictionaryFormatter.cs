/*
 * Serializes InheritableDictionary types for MessagePack as a map, with nil for null. Serialize
 * writes a Count header, then each key and value through the resolver's formatters. Deserialize
 * reads the header, builds a new TDictionary and adds each pair with Add, reporting the bytes
 * consumed in readSize.
 */
using MessagePack;
using MessagePack.Formatters;
using Fenratro.Utility;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Writes the stored entries as a map; reading adds them to a new dictionary without going
    /// through its (possibly overridden) indexer.
    /// </summary>
    public class InheritableDictionaryFormatter<TKey, TValue, TDictionary> : IMessagePackFormatter<TDictionary>
        where TDictionary : InheritableDictionary<TKey, TValue>, new()
    {
        public int Serialize(ref byte[] bytes, int offset, TDictionary value, IFormatterResolver formatterResolver)
        {
            if (value == null)
                return MessagePackBinary.WriteNil(ref bytes, offset);
            var keys = formatterResolver.GetFormatterWithVerify<TKey>();
            var values = formatterResolver.GetFormatterWithVerify<TValue>();
            int start = offset;
            offset += MessagePackBinary.WriteMapHeader(ref bytes, offset, value.Count);
            foreach (var pair in value)
            {
                offset += keys.Serialize(ref bytes, offset, pair.Key, formatterResolver);
                offset += values.Serialize(ref bytes, offset, pair.Value, formatterResolver);
            }
            // Returns only the bytes this call wrote: offset minus start.
            return offset - start;
        }

        public TDictionary Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                // A MessagePack nil takes one byte.
                readSize = 1;
                return null;
            }
            var keys = formatterResolver.GetFormatterWithVerify<TKey>();
            var values = formatterResolver.GetFormatterWithVerify<TValue>();
            int start = offset;
            int count = MessagePackBinary.ReadMapHeader(bytes, offset, out int size);
            offset += size;
            var result = new TDictionary();
            for (int i = 0; i < count; i++)
            {
                // Keys and values alternate in the map, so each read must advance offset by its
                // size before the next read starts.
                TKey key = keys.Deserialize(bytes, offset, formatterResolver, out size);
                offset += size;
                // The value is read after the key and passed straight to Add, so no override of
                // the indexer runs while loading.
                result.Add(key, values.Deserialize(bytes, offset, formatterResolver, out size));
                offset += size;
            }
            // readSize lets the caller step past the whole map.
            readSize = offset - start;
            return result;
        }
    }
}
