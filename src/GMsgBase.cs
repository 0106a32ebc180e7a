/*
 * Parses a byte buffer of tagged values with a cursor that every read shares. With a head, the
 * constructor reads a 4-byte little-endian Type, then one tagged value as CallbckID. Callers then
 * pull values in order with getOne. getOne reads a tag byte that either holds a small number
 * itself or selects a byte, short, int, long, UTF-8 string, bool, null, list or map, and it
 * recurses for list and map items. Reads are bounded by _bufferLen; short data usually gives null
 * rather than an exception.
 */
using UnityEngine;
using System.Collections;
using System;

public class GMsgBase
{
    public int Type;
    public int CallbckID;

    private int _bufferLen;
    private byte[] _buffer;
    private int curPos;

    public GMsgBase(byte[] b, int len, bool haveHead = true)
    {
        // The array is kept by reference, not copied, and reads stop at the smaller of len and its
        // length.
        _bufferLen = Math.Min(len, b.Length);
        _buffer = b;
        curPos = 0;

        if (haveHead)
        {
            if (canReadSize() >= 4)
            {
                // With fewer than 4 bytes, Type stays 0.
                Type = GetInt();
            }
            else
            {
                Debug.Log("buffer size is error");
            }
            // A null result converts to 0 here.
            CallbckID = Convert.ToInt32(getOne());
        }      
    }

    public object getOne()
    {
        // At the end of the buffer the cursor still advances, and a boxed int 0 is returned, not
        // null.
        if (curPos +1 > _bufferLen)
        {
            curPos++;
            Debug.Log("buffer size is error");
            return 0;
        }

        byte t = _buffer[curPos];
        curPos++;
        // Tags below 64 are the value itself, returned as a byte; for example, byte 5 yields 5.
        if (t < 64)
        {
            return t; 
        }
        else if (t == 66)
        {
            if (canReadSize() >= 1)
            {
                byte b = _buffer[curPos];
                curPos += 1;
                return b; 
            }
            // When the payload is too short, the tag byte has been consumed but the cursor goes no
            // further.
            return null;
        }
        else if (t == 72)
        {
            if (canReadSize() >= 2)
            {
                short s = GetShort();
                return s; 
            }
            return null;
        }
        else if (t == 73)
        {
            if (canReadSize() >= 4)
            {
                int i = GetInt();
                return i; 
            }
            return null;
        }
        else if (t == 75)
        {
            if (canReadSize() >= 8)
            {
                long l = GetLong();
                return l; 
            }
            return null;
        }
        else if (t == 83)
        {
            int strLen;
            if (canReadSize() >= 2)
            {
                strLen = GetShort();
            }
            else
            {
                return null;
            }
            // The length is a signed 16-bit count of bytes; negative or overlong lengths return
            // null.
            if (strLen >= 0 && canReadSize() >= strLen)
            {
                string s = GetString(strLen);
                return s; 
            }
            return null;
        }
        else if (t == 90)
        {
            return true; 
        }
        else if (t == 74)
        {
            return false; 
        }
        else if (t == 78)
        {
            return null; 
        }
        else if (t == 76)
        {
            ArrayList list = new ArrayList();
            if (canReadSize() < 2)
            {
                return null;
            }
            int len = GetShort();
            // Each element needs at least one byte, so a count above the remaining bytes is
            // rejected before looping.
            if (len < 0 || len > canReadSize())
            {
                Debug.Log("buffer size is error");
                return null;
            }
            for (int i = 0; i < len; i++)
            {
                object d = getOne();
                list.Add(d);
            }
            return list;
        }
        else if (t == 68)
        {
            Hashtable table = new Hashtable();
            if (canReadSize() < 2)
            {
                return null;
            }
            int len = GetShort();
            // Each entry needs at least two bytes, one for the key and one for the value, so the
            // count is capped at half the remaining bytes.
            if (len < 0 || len > canReadSize() / 2)
            {
                Debug.Log("buffer size is error");
                return null;
            }
            for (int i = 0; i < len; i++)
            {
                object key = getOne();
                object value = getOne();
                Debug.Log("key:"+key);
                Debug.Log("value:"+value);
                // Null keys are dropped. For a repeated key the first value is kept and later ones
                // are discarded, though both are still read from the buffer.
                if (key == null)
                {
                    Debug.Log("key null");
                }
                else if (!table.ContainsKey(key))
                {
                    table.Add(key, value);
                }
                else
                {
                    Debug.Log("key double"+key);
                }
            }
            return table;
        }
        return null;
    }

    private int canReadSize()
    {
        return _bufferLen - curPos;
    }

    public short GetShort()
    {
        int b2 = _buffer[curPos + 1];
        int b1 = _buffer[curPos];

        curPos += 2;
        // Little-endian; for example, bytes 0x34, 0x12 give 0x1234 = 4660. The cast to short makes
        // values from 0x8000 up negative.
        return (short)(((b2 & 0xff) << 8) + (b1 & 0xff));
    }

    public int GetInt()
    {
        byte b4 = _buffer[curPos + 3];
        byte b3 = _buffer[curPos + 2];
        byte b2 = _buffer[curPos + 1];
        byte b1 = _buffer[curPos];
        curPos += 4;
        // The top byte shifts into the sign bit, so a fourth byte of 0x80 or more gives a negative
        // int.
        return ((b4 & 0xff) << 24) + ((b3 & 0xff) << 16) + ((b2 & 0xff) << 8) + (b1 & 0xff);
    }

    public long GetLong()
    {
        byte b8 = _buffer[curPos + 7];
        byte b7 = _buffer[curPos + 6];
        byte b6 = _buffer[curPos + 5];
        byte b5 = _buffer[curPos + 4];
        byte b4 = _buffer[curPos + 3];
        byte b3 = _buffer[curPos + 2];
        byte b2 = _buffer[curPos + 1];
        byte b1 = _buffer[curPos];
        curPos += 8;

        long re = (((long)b8) << 56)
            | ((b7 & 0xffL) << 48)
            | ((b6 & 0xffL) << 40)
            | ((b5 & 0xffL) << 32)
            | ((b4 & 0xffL) << 24)
            | ((b3 & 0xffL) << 16)
            | ((b2 & 0xffL) << 8)
            | (b1 & 0xffL);
        return re;
    }

    public string GetString(int len)
    {
        byte[] bs = new byte[len];
        Array.Copy(_buffer, curPos, bs, 0, len);
        // len counts bytes, not characters, because the payload is decoded as UTF-8.
        string str = System.Text.Encoding.UTF8.GetString(bs);

        curPos += len;
        return str;
    }
}
