// Stands in for the game's server: the wire codec, the client's frames and tagged values
// (as GNetWork.PackOne writes and GMsgBase.getOne reads them).
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// Frame: u16 LE total length (counting itself), int32 LE type, callback id value, body value.
    /// Values: 0x00-0x3F the byte itself, B byte, H int16, I int32, K int64, S int16 length + UTF-8,
    /// Z true, J false, N null, L int16 count + values, D int16 pair count + key, value... All LE.
    /// </summary>
    public static class Codec
    {
        public static byte[] Frame(int type, int callbackId, object body)
        {
            MemoryStream s = new MemoryStream();
            s.Write(BitConverter.GetBytes(type), 0, 4);
            Write(s, callbackId);
            Write(s, body);
            byte[] payload = s.ToArray();
            byte[] frame = new byte[payload.Length + 2];
            // The length is read as unsigned by the client, so a server frame may reach 65535.
            ushort len = checked((ushort)frame.Length);
            frame[0] = (byte)len;
            frame[1] = (byte)(len >> 8);
            Array.Copy(payload, 0, frame, 2, payload.Length);
            return frame;
        }

        public static void Write(MemoryStream s, object v)
        {
            if (v == null)
            {
                // The client packs null as nothing and reads N as null; neither may reach a record,
                // so a null (only from an N the client never writes) goes out as 0.
                s.WriteByte(0);
            }
            else if (v is string)
            {
                byte[] b = Encoding.UTF8.GetBytes((string)v);
                s.WriteByte((byte)'S');
                WriteShort(s, checked((short)b.Length));
                s.Write(b, 0, b.Length);
            }
            else if (v is bool)
            {
                s.WriteByte((byte)((bool)v ? 'Z' : 'J'));
            }
            else if (v is int || v is long || v is short || v is byte || v is ushort || v is uint)
            {
                long i = Convert.ToInt64(v);
                if (i >= 0 && i < 64)
                {
                    s.WriteByte((byte)i);
                }
                else if (i >= 64 && i < 128)
                {
                    s.WriteByte((byte)'B');
                    s.WriteByte((byte)i);
                }
                else if (i >= short.MinValue && i <= short.MaxValue)
                {
                    // Negatives never go as B: the client reads B unsigned.
                    s.WriteByte((byte)'H');
                    WriteShort(s, (short)i);
                }
                else if (i >= int.MinValue && i <= int.MaxValue)
                {
                    s.WriteByte((byte)'I');
                    s.Write(BitConverter.GetBytes((int)i), 0, 4);
                }
                else
                {
                    s.WriteByte((byte)'K');
                    s.Write(BitConverter.GetBytes(i), 0, 8);
                }
            }
            else if (v is IList)
            {
                IList list = (IList)v;
                s.WriteByte((byte)'L');
                WriteShort(s, checked((short)list.Count));
                foreach (object o in list)
                {
                    Write(s, o);
                }
            }
            else if (v is IDictionary)
            {
                IDictionary map = (IDictionary)v;
                s.WriteByte((byte)'D');
                WriteShort(s, checked((short)map.Count));
                foreach (DictionaryEntry e in map)
                {
                    Write(s, e.Key);
                    Write(s, e.Value);
                }
            }
            else
            {
                throw new ArgumentException("cannot pack " + v.GetType());
            }
        }

        /// <summary>
        /// Reads one value at pos. Integers come back as int (long for K), lists as ArrayList, maps as
        /// Hashtable (null keys dropped, first value wins, as the client does). Malformed data throws.
        /// </summary>
        public static object Read(byte[] b, ref int pos)
        {
            byte t = b[pos++];
            if (t < 64)
            {
                return (int)t;
            }
            switch ((char)t)
            {
                case 'B':
                    return (int)b[pos++];
                case 'H':
                    return (int)ReadShort(b, ref pos);
                case 'I':
                    pos += 4;
                    return BitConverter.ToInt32(b, pos - 4);
                case 'K':
                    pos += 8;
                    return BitConverter.ToInt64(b, pos - 8);
                case 'S':
                    {
                        int len = ReadShort(b, ref pos);
                        string str = Encoding.UTF8.GetString(b, pos, len);
                        pos += len;
                        return str;
                    }
                case 'Z':
                    return true;
                case 'J':
                    return false;
                case 'N':
                    return null;
                case 'L':
                    {
                        int count = ReadShort(b, ref pos);
                        ArrayList list = new ArrayList();
                        for (int i = 0; i < count; i++)
                        {
                            list.Add(Read(b, ref pos));
                        }
                        return list;
                    }
                case 'D':
                    {
                        int count = ReadShort(b, ref pos);
                        Hashtable map = new Hashtable();
                        for (int i = 0; i < count; i++)
                        {
                            object key = Read(b, ref pos);
                            object value = Read(b, ref pos);
                            if (key != null && !map.ContainsKey(key))
                            {
                                map.Add(key, value);
                            }
                        }
                        return map;
                    }
            }
            throw new FormatException("unknown tag " + t);
        }

        static void WriteShort(MemoryStream s, short v)
        {
            s.WriteByte((byte)v);
            s.WriteByte((byte)(v >> 8));
        }

        static short ReadShort(byte[] b, ref int pos)
        {
            if (pos + 2 > b.Length)
            {
                throw new FormatException("short value past the end");
            }
            pos += 2;
            return (short)(b[pos - 2] | (b[pos - 1] << 8));
        }
    }
}
