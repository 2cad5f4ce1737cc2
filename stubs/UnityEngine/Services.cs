// Stand-in for the engine's ad service (not rebuilt: it only prints the placement that it would show)
// and a small working replacement for its networking layer's writer, reader and sync list.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            // Any placement id is ready once Initialize has run, unlike Unity Ads, which reports
            // readiness per placement.
            return initialized;
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("Ad shown: " + placementId);
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>
    /// Writes values as little-endian bytes; packed integers take seven bits a byte.
    /// </summary>
    public class NetworkWriter : BinaryWriter
    {
        public NetworkWriter() : base(new MemoryStream())
        {
        }

        public byte[] ToArray()
        {
            Flush();
            return ((MemoryStream)BaseStream).ToArray();
        }

        public void WritePackedUInt32(uint value)
        {
            // Seven-bit groups are written here; UNet packs this value in its own variable-length
            // scheme, so the bytes differ from its wire format.
            Write7BitEncodedInt((int)value);
        }

        public void Write(Vector3 value)
        {
            Write(value.x);
            Write(value.y);
            Write(value.z);
        }

        public void Write(Quaternion value)
        {
            Write(value.x);
            Write(value.y);
            Write(value.z);
            Write(value.w);
        }
    }

    public class NetworkReader : BinaryReader
    {
        public NetworkReader(byte[] buffer) : base(new MemoryStream(buffer))
        {
        }

        public uint ReadPackedUInt32()
        {
            return (uint)Read7BitEncodedInt();
        }

        public Vector3 ReadVector3()
        {
            return new Vector3(ReadSingle(), ReadSingle(), ReadSingle());
        }

        public Quaternion ReadQuaternion()
        {
            return new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
        }
    }

    public abstract class SyncListStruct<T> where T : struct
    {
        readonly List<T> items = new List<T>();

        public ushort Count => (ushort)items.Count;

        public void Clear()
        {
            items.Clear();
        }

        public void AddInternal(T item)
        {
            items.Add(item);
        }

        public T GetItem(int i)
        {
            return items[i];
        }

        public abstract void SerializeItem(NetworkWriter writer, T item);

        public abstract T DeserializeItem(NetworkReader reader);
    }
}
