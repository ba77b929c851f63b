using System;
using MessagePack;
using MessagePack.Formatters;

namespace Fenratro.Data.Converter
{
    public class InheritableDictionaryFormatter<TKey, TValue, TDictionary> : IMessagePackFormatter<TDictionary>
    {
        public int Serialize(ref byte[] bytes, int offset, TDictionary value, IFormatterResolver formatterResolver)
        { throw new NotImplementedException(); }
        public TDictionary Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        { throw new NotImplementedException(); }
    }
}
