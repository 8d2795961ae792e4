// Part of the plain stand-in for the Unity engine (which can't be had here): the wire format of the
// legacy networking's traffic (Network.cs). A message is a list of typed values, its kind first,
// sent as its length in bytes followed by the values, each a type tag and the value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Packs a message's values into bytes and reads them back. Pack writes a four-byte length
    /// placeholder, the count of values, and each value as a one-byte tag followed by its data,
    /// then overwrites the placeholder with the size of what follows it. Unpack reads every
    /// complete message off the front of the received buffer, leaves any incomplete tail in place
    /// for the next call, and removes only the bytes it consumed.
    /// </summary>
    internal static class NetworkWire
    {
        private enum Tag : byte
        {
            Int,
            Float,
            String,
            Bool,
            Vector3,
            Quaternion,
            Player,
            ViewId,
            Double,
            Bytes
        }

        /// <summary>The message as it goes on the wire: its length, the number of values, the values.</summary>
        public static byte[] Pack(object[] values)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream, Encoding.UTF8);
            writer.Write(0);
            writer.Write(values.Length);
            foreach (var value in values)
            {
                Write(writer, value);
            }
            writer.Flush();
            var bytes = stream.ToArray();
            BitConverter.GetBytes(bytes.Length - 4).CopyTo(bytes, 0);
            return bytes;
        }

        /// <summary>Takes the whole messages off the front of what was received; a part stays for later.</summary>
        public static List<object[]> Unpack(List<byte> received)
        {
            var messages = new List<object[]>();
            int start = 0;
            while (received.Count - start >= 4)
            {
                int length = BitConverter.ToInt32(new[] {received[start], received[start + 1], received[start + 2], received[start + 3]}, 0);
                if (received.Count - start - 4 < length)
                {
                    break;
                }
                var reader = new BinaryReader(new MemoryStream(received.GetRange(start + 4, length).ToArray()), Encoding.UTF8);
                var values = new object[reader.ReadInt32()];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = Read(reader);
                }
                messages.Add(values);
                start += 4 + length;
            }
            received.RemoveRange(0, start);
            return messages;
        }

        private static void Write(BinaryWriter writer, object value)
        {
            if (value is int)
            {
                writer.Write((byte) Tag.Int);
                writer.Write((int) value);
            }
            else if (value is float)
            {
                writer.Write((byte) Tag.Float);
                writer.Write((float) value);
            }
            else if (value is string)
            {
                writer.Write((byte) Tag.String);
                writer.Write((string) value);
            }
            else if (value is bool)
            {
                writer.Write((byte) Tag.Bool);
                writer.Write((bool) value);
            }
            else if (value is Vector3)
            {
                var v = (Vector3) value;
                writer.Write((byte) Tag.Vector3);
                writer.Write(v.x);
                writer.Write(v.y);
                writer.Write(v.z);
            }
            else if (value is Quaternion)
            {
                var q = (Quaternion) value;
                writer.Write((byte) Tag.Quaternion);
                writer.Write(q.x);
                writer.Write(q.y);
                writer.Write(q.z);
                writer.Write(q.w);
            }
            else if (value is NetworkPlayer)
            {
                var player = (NetworkPlayer) value;
                writer.Write((byte) Tag.Player);
                writer.Write(player.index);
                writer.Write(player.portNumber);
            }
            else if (value is NetworkViewID)
            {
                var id = (NetworkViewID) value;
                writer.Write((byte) Tag.ViewId);
                writer.Write(id.owner);
                writer.Write(id.id);
            }
            else if (value is double)
            {
                writer.Write((byte) Tag.Double);
                writer.Write((double) value);
            }
            else if (value is byte[])
            {
                writer.Write((byte) Tag.Bytes);
                writer.Write(((byte[]) value).Length);
                writer.Write((byte[]) value);
            }
            else
            {
                throw new ArgumentException("A value of type " + (value == null ? "null" : value.GetType().Name) + " can't be sent over the network.");
            }
        }

        private static object Read(BinaryReader reader)
        {
            switch ((Tag) reader.ReadByte())
            {
                case Tag.Int:
                    return reader.ReadInt32();
                case Tag.Float:
                    return reader.ReadSingle();
                case Tag.String:
                    return reader.ReadString();
                case Tag.Bool:
                    return reader.ReadBoolean();
                case Tag.Vector3:
                    return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                case Tag.Quaternion:
                    return new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                case Tag.Player:
                    return new NetworkPlayer(reader.ReadInt32(), reader.ReadInt32());
                case Tag.ViewId:
                    return new NetworkViewID(reader.ReadInt32(), reader.ReadInt32());
                case Tag.Double:
                    return reader.ReadDouble();
                default:
                    return reader.ReadBytes(reader.ReadInt32());
            }
        }
    }
}
