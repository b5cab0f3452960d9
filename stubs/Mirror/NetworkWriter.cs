// Stand-in for Mirror's NetworkWriter and NetworkReader: real bytes, little-endian. Strings are a
// ushort (UTF-8 byte count + 1, 0 for null) then the bytes; arrays an int count (-1 for null) then
// the elements. Every other type's writer and reader are found in Codecs.
using System;
using System.Collections;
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
            // Mirror's writer throws on a string past its length limit, but here the ushort cast
            // wraps any string over 65534 UTF-8 bytes with no check.
            writer.Write((ushort)(bytes.Length + 1));
            writer.Write(bytes);
        }

        public void WriteArray<T>(T[] array) => Codecs.Write(this, typeof(T[]), array);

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
            // Past the end of the data, ReadBytes returns fewer bytes and gives a shortened
            // string, where Mirror's reader throws.
            return size == 0 ? null : Encoding.UTF8.GetString(reader.ReadBytes(size - 1));
        }

        public T[] ReadArray<T>() => (T[])Codecs.Read(this, typeof(T[]));

        internal Vector2 ReadVector2() => new Vector2(reader.ReadSingle(), reader.ReadSingle());
    }

    /// <summary>
    /// The writer and reader of each type, made once: the built-ins, the project's own extension
    /// methods, or, as Mirror's weaver generates them, an enum's underlying type, an array or List
    /// (count, -1 for null, then the elements), a NetworkIdentity's netId, and for any other type its
    /// public fields in order (a class after a bool that tells whether it is null).
    /// </summary>
    static class Codecs
    {
        static readonly Dictionary<Type, (Action<NetworkWriter, object> write, Func<NetworkReader, object> read)> known = new Dictionary<Type, (Action<NetworkWriter, object>, Func<NetworkReader, object>)>
        {
            [typeof(byte)] = ((w, v) => w.WriteByte((byte)v), r => r.ReadByte()),
            [typeof(bool)] = ((w, v) => w.WriteBool((bool)v), r => r.ReadBool()),
            [typeof(short)] = ((w, v) => w.WriteShort((short)v), r => r.ReadShort()),
            [typeof(int)] = ((w, v) => w.WriteInt((int)v), r => r.ReadInt()),
            [typeof(uint)] = ((w, v) => w.WriteInt((int)(uint)v), r => (uint)r.ReadInt()),
            [typeof(ulong)] = ((w, v) => w.WriteULong((ulong)v), r => r.ReadULong()),
            [typeof(string)] = ((w, v) => w.WriteString((string)v), r => r.ReadString()),
            [typeof(Vector2)] = ((w, v) => w.WriteVector2((Vector2)v), r => r.ReadVector2()),
            [typeof(NetworkIdentity)] = ((w, v) => w.WriteInt((int)(((NetworkIdentity)v)?.netId ?? 0)), r => NetworkServer.Spawned((uint)r.ReadInt())),
        };

        internal static void Write(NetworkWriter writer, Type type, object value) => Get(type).write(writer, value);

        internal static object Read(NetworkReader reader, Type type) => Get(type).read(reader);

        static (Action<NetworkWriter, object> write, Func<NetworkReader, object> read) Get(Type type)
        {
            if (!known.TryGetValue(type, out var codec))
            {
                known[type] = codec = Make(type);
            }
            return codec;
        }

        static (Action<NetworkWriter, object>, Func<NetworkReader, object>) Make(Type type)
        {
            MethodInfo write = Extension(type, true), read = Extension(type, false);
            if (write != null && read != null)
            {
                return ((w, v) => write.Invoke(null, new[] { w, v }), r => read.Invoke(null, new object[] { r }));
            }
            if (type.IsEnum)
            {
                Type underlying = Enum.GetUnderlyingType(type);
                return ((w, v) => Write(w, underlying, System.Convert.ChangeType(v, underlying)), r => Enum.ToObject(type, Read(r, underlying)));
            }
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                return ((w, v) =>
                {
                    IList list = (IList)v;
                    w.WriteInt(list?.Count ?? -1);
                    foreach (object item in list ?? new object[0])
                    {
                        Write(w, element, item);
                    }
                }, r =>
                {
                    int count = r.ReadInt();
                    if (count < 0)
                    {
                        return null;
                    }
                    IList list = type.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
                    for (int i = 0; i < count; i++)
                    {
                        object item = Read(r, element);
                        if (type.IsArray) list[i] = item; else list.Add(item);
                    }
                    return list;
                });
            }
            if (type.IsPrimitive || typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                throw new InvalidOperationException($"No writer for {type}.");
            }
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            return ((w, v) =>
            {
                if (!type.IsValueType)
                {
                    w.WriteBool(v != null);
                }
                foreach (FieldInfo f in v == null ? new FieldInfo[0] : fields)
                {
                    Write(w, f.FieldType, f.GetValue(v));
                }
            }, r =>
            {
                if (!type.IsValueType && !r.ReadBool())
                {
                    return null;
                }
                object v = Activator.CreateInstance(type);
                foreach (FieldInfo f in fields)
                {
                    f.SetValue(v, Read(r, f.FieldType));
                }
                return v;
            });
        }

        /// <summary>The project's `void WriteX(this NetworkWriter, T)` or `T ReadX(this NetworkReader)`, as Mirror's weaver registers them.</summary>
        static MethodInfo Extension(Type type, bool write)
        {
            Assembly stubs = typeof(NetworkWriter).Assembly;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == stubs.GetName().Name))
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsAbstract && t.IsSealed && t.IsDefined(typeof(ExtensionAttribute)))
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => write
                    ? m.ReturnType == typeof(void) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(NetworkWriter), type })
                    : m.ReturnType == type && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(NetworkReader) }));
        }
    }
}
