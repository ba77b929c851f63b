/*
 * Supplies MessagePack formatters for Vector2 and Vector3, each written as an array of its float
 * parts. GetFormatter reads a per-type static cache, which calls Create once on first use. Other
 * types get a null formatter, which a composite resolver treats as unhandled.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using UnityEngine;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// MessagePack formatters for the engine's vectors that saves hold (what the engine's own
    /// MessagePack build adds to the standard resolvers): each is written as an array of its float
    /// parts.
    /// </summary>
    public class UnityResolver : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new UnityResolver();

        public IMessagePackFormatter<T> GetFormatter<T>() => Cache<T>.Formatter;

        private static class Cache<T>
        {
            /// <summary>
            /// A generic static class gets its own field for each T, so Create runs at most once
            /// per type.
            /// </summary>
            public static readonly IMessagePackFormatter<T> Formatter = (IMessagePackFormatter<T>)Create(typeof(T));
        }

        private static object Create(Type type)
        {
            if (type == typeof(Vector2))
                return new FloatsFormatter<Vector2>(v => new[] { v.x, v.y }, p => new Vector2(p[0], p[1]));
            if (type == typeof(Vector3))
                return new FloatsFormatter<Vector3>(v => new[] { v.x, v.y, v.z }, p => new Vector3(p[0], p[1], p[2]));
            return null;
        }

        private class FloatsFormatter<T> : IMessagePackFormatter<T>
        {
            private readonly Func<T, float[]> toFloats;
            private readonly Func<float[], T> fromFloats;

            public FloatsFormatter(Func<T, float[]> toFloats, Func<float[], T> fromFloats)
            {
                this.toFloats = toFloats;
                this.fromFloats = fromFloats;
            }

            public int Serialize(ref byte[] bytes, int offset, T value, IFormatterResolver formatterResolver)
            {
                float[] parts = toFloats(value);
                int start = offset;
                // The header carries the part count and is followed by each float; offset advances
                // by the byte count each write returns.
                offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, parts.Length);
                foreach (float part in parts)
                    offset += MessagePackBinary.WriteSingle(ref bytes, offset, part);
                // Returns the bytes written: a Vector2 takes a one-byte header and two 5-byte
                // floats, so 11.
                return offset - start;
            }

            public T Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
            {
                int start = offset;
                // The array is sized from the stored header, and size then holds each read's byte
                // length.
                float[] parts = new float[MessagePackBinary.ReadArrayHeader(bytes, offset, out int size)];
                offset += size;
                for (int i = 0; i < parts.Length; i++)
                {
                    parts[i] = MessagePackBinary.ReadSingle(bytes, offset, out size);
                    offset += size;
                }
                // readSize reports the header plus the floats, so the caller can step past this
                // value.
                readSize = offset - start;
                return fromFloats(parts);
            }
        }
    }
}
