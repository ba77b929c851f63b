using System;
using MessagePack;
using MessagePack.Formatters;

namespace Fenratro.Data.Converter
{
    public class EnumArrayFormatter<TEnum, TValue, TArray> : IMessagePackFormatter<TArray>
    {
        public int Serialize(ref byte[] bytes, int offset, TArray value, IFormatterResolver formatterResolver)
        { throw new NotImplementedException(); }
        public TArray Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        { throw new NotImplementedException(); }
    }
}
