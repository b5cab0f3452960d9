// Stand-in for Mirror's NetworkWriter and NetworkReader: real bytes, little-endian. Strings are a
// ushort (UTF-8 byte count + 1, 0 for null) then the bytes; arrays an int count (-1 for null) then
// the elements. An element type's writer and reader are the built-ins (primitives, Vector2) or the
// project's extension methods `void WriteX(this NetworkWriter, T)` / `T ReadX(this NetworkReader)`,
// found by reflection as Mirror's weaver would register them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

namespace Mirror
{
    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter writer;

        public NetworkWriter() => writer = new BinaryWriter(stream);

        public byte[] ToArray() => stream.ToArray();

        public void WriteByte(byte value) => writer.Write(value);
        public void WriteBool(bool value) => writer.Write((byte)(value ? 1 : 0));
        public void WriteShort(short value) => writer.Write(value);
        public void WriteInt(int value) => writer.Write(value);
        public void WriteULong(ulong value) => writer.Write(value);

        public void WriteString(string value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            writer.Write((ushort)(bytes.Length + 1));
            writer.Write(bytes);
        }

        public void WriteArray<T>(T[] array)
        {
            WriteInt(array?.Length ?? -1);
            for (int i = 0; i < (array?.Length ?? 0); i++)
            {
                Codec<T>.Write(this, array[i]);
            }
        }

        internal void WriteVector2(Vector2 value)
        {
            writer.Write(value.x);
            writer.Write(value.y);
        }
    }

    public class NetworkReader
    {
        readonly BinaryReader reader;

        public NetworkReader(byte[] bytes) => reader = new BinaryReader(new MemoryStream(bytes));

        public byte ReadByte() => reader.ReadByte();
        public bool ReadBool() => reader.ReadByte() != 0;
        public short ReadShort() => reader.ReadInt16();
        public int ReadInt() => reader.ReadInt32();
        public ulong ReadULong() => reader.ReadUInt64();

        public string ReadString()
        {
            ushort size = reader.ReadUInt16();
            return size == 0 ? null : Encoding.UTF8.GetString(reader.ReadBytes(size - 1));
        }

        public T[] ReadArray<T>()
        {
            int length = ReadInt();
            if (length < 0)
            {
                return null;
            }
            T[] array = new T[length];
            for (int i = 0; i < length; i++)
            {
                array[i] = Codec<T>.Read(this);
            }
            return array;
        }

        internal Vector2 ReadVector2() => new Vector2(reader.ReadSingle(), reader.ReadSingle());
    }

    /// <summary>The writer and reader of one type, looked up once.</summary>
    static class Codec<T>
    {
        internal static readonly Action<NetworkWriter, T> Write = (Action<NetworkWriter, T>)Codecs.Find(typeof(T), true);
        internal static readonly Func<NetworkReader, T> Read = (Func<NetworkReader, T>)Codecs.Find(typeof(T), false);
    }

    static class Codecs
    {
        static readonly Dictionary<Type, (Delegate write, Delegate read)> builtIn = new Dictionary<Type, (Delegate, Delegate)>
        {
            [typeof(byte)] = ((Action<NetworkWriter, byte>)((w, v) => w.WriteByte(v)), (Func<NetworkReader, byte>)(r => r.ReadByte())),
            [typeof(bool)] = ((Action<NetworkWriter, bool>)((w, v) => w.WriteBool(v)), (Func<NetworkReader, bool>)(r => r.ReadBool())),
            [typeof(short)] = ((Action<NetworkWriter, short>)((w, v) => w.WriteShort(v)), (Func<NetworkReader, short>)(r => r.ReadShort())),
            [typeof(int)] = ((Action<NetworkWriter, int>)((w, v) => w.WriteInt(v)), (Func<NetworkReader, int>)(r => r.ReadInt())),
            [typeof(ulong)] = ((Action<NetworkWriter, ulong>)((w, v) => w.WriteULong(v)), (Func<NetworkReader, ulong>)(r => r.ReadULong())),
            [typeof(string)] = ((Action<NetworkWriter, string>)((w, v) => w.WriteString(v)), (Func<NetworkReader, string>)(r => r.ReadString())),
            [typeof(Vector2)] = ((Action<NetworkWriter, Vector2>)((w, v) => w.WriteVector2(v)), (Func<NetworkReader, Vector2>)(r => r.ReadVector2())),
        };

        internal static Delegate Find(Type type, bool write)
        {
            if (builtIn.TryGetValue(type, out var pair))
            {
                return write ? pair.write : pair.read;
            }
            Assembly stubs = typeof(NetworkWriter).Assembly;
            MethodInfo method = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == stubs || a.GetReferencedAssemblies().Any(n => n.Name == stubs.GetName().Name))
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsAbstract && t.IsSealed && t.IsDefined(typeof(ExtensionAttribute)))
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => write
                    ? m.ReturnType == typeof(void) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(NetworkWriter), type })
                    : m.ReturnType == type && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(NetworkReader) }));
            if (method == null)
            {
                throw new InvalidOperationException($"No {(write ? "writer" : "reader")} for {type}.");
            }
            return method.CreateDelegate(write ? typeof(Action<,>).MakeGenericType(typeof(NetworkWriter), type) : typeof(Func<,>).MakeGenericType(typeof(NetworkReader), type));
        }
    }
}
