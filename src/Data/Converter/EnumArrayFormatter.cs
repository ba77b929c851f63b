/*
 * Serializes EnumArray types for MessagePack as a plain array, with nil for null. Serialize writes
 * a Count header, then each slot through the resolver's TValue formatter. Deserialize builds a new
 * TArray, fills slots up to its Count and steps over the rest, so data written with fewer slots
 * leaves the later slots as new TArray made them.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Fenratro.Utility;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Writes the slots as an array in enum order; reading fills a new array slot by slot, and
    /// skips values beyond its slots.
    /// </summary>
    public class EnumArrayFormatter<TEnum, TValue, TArray> : IMessagePackFormatter<TArray>
        where TEnum : struct, Enum
        where TArray : EnumArray<TEnum, TValue>, new()
    {
        public int Serialize(ref byte[] bytes, int offset, TArray value, IFormatterResolver formatterResolver)
        {
            if (value == null)
                return MessagePackBinary.WriteNil(ref bytes, offset);
            var formatter = formatterResolver.GetFormatterWithVerify<TValue>();
            int start = offset;
            offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, value.Count);
            for (int i = 0; i < value.Count; i++)
                offset += formatter.Serialize(ref bytes, offset, value[i], formatterResolver);
            // Returns only the bytes this call wrote, measured from start.
            return offset - start;
        }

        public TArray Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                // A MessagePack nil takes one byte.
                readSize = 1;
                return null;
            }
            var formatter = formatterResolver.GetFormatterWithVerify<TValue>();
            int start = offset;
            int count = MessagePackBinary.ReadArrayHeader(bytes, offset, out int size);
            offset += size;
            var result = new TArray();
            for (int i = 0; i < count; i++)
            {
                // Example: 5 saved values read into a 4-slot array fill slots 0 to 3, and
                // ReadNextBlock steps over the fifth so offset still ends past the array.
                if (i < result.Count)
                {
                    result[i] = formatter.Deserialize(bytes, offset, formatterResolver, out size);
                    offset += size;
                }
                else
                    offset += MessagePackBinary.ReadNextBlock(bytes, offset);
            }
            // readSize tells the caller how far to advance past this array.
            readSize = offset - start;
            return result;
        }
    }
}
