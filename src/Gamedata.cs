/*
 * Holds a fixed 2048-byte record and reads and writes its fields at fixed byte offsets, with every
 * integer stored little-endian (low byte first). The front of the record has a fixed layout: the
 * name at bytes 4 to 35, then the level, stage values, three BigNumber amounts and the skill count
 * at 76. After that the layout varies: skill entries, then a hero count and hero entries, then a
 * ShengWu count and entries, each section's start computed from the counts before it. A count must
 * therefore be written before the entries that follow it, and changing a count shifts where every
 * later section is read.
 */
using System;
using System.Text;
using UnityEngine;

public class Gamedata {

    /// <summary>
    /// Any read or write reaching past index 2047 throws IndexOutOfRangeException.
    /// </summary>
    private Byte[] _buffer = new Byte[2048];



    /// <summary>
    /// A null buffer leaves all zeros, a shorter one leaves the tail zero, and one longer than 2048
    /// bytes makes Array.Copy throw.
    /// </summary>
    public Gamedata(Byte[] buffer) {
        if (buffer != null) {
            Array.Copy(buffer, 0, _buffer, 0, (buffer.Length));
        }
    }

    public Byte[] getByte() {
        // Returns the live array, so changes the caller makes show up in this record.
        return _buffer;
    }

    public void WriteShort(short s, int pos) {

        UInt16 v = (UInt16)s;
        _buffer[pos + 1] = (byte)((v >> 8) & 255);
        _buffer[pos] = (byte)(v & 255);
    }

    public void WriteInt(int s, int pos) {
        // Example: 258 is written as 02 01 00 00 from pos upward, and a negative value keeps its
        // two's-complement bits.
        UInt32 v = (UInt32)s;
        _buffer[pos + 3] = (byte)((v >> 24) & 255);
        _buffer[pos + 2] = (byte)((v >> 16) & 255);
        _buffer[pos + 1] = (byte)((v >> 8) & 255);
        _buffer[pos] = (byte)(v & 255);

    }

    public void WriteLong(long s, int pos) {
        UInt64 v = (UInt64)s;
        _buffer[pos + 7] = (byte)((v >> 56) & 255);
        _buffer[pos + 6] = (byte)((v >> 48) & 255);
        _buffer[pos + 5] = (byte)((v >> 40) & 255);
        _buffer[pos + 4] = (byte)((v >> 32) & 255);
        _buffer[pos + 3] = (byte)((v >> 24) & 255);
        _buffer[pos + 2] = (byte)((v >> 16) & 255);
        _buffer[pos + 1] = (byte)((v >> 8) & 255);
        _buffer[pos] = (byte)(v & 255);
    }

    /// <summary>
    /// Zeroes the len-byte field first, so a shorter name leaves no tail of the old one, and cuts a
    /// longer name at the last whole character that fits, so it never runs into the next field.
    /// </summary>
    public void WriteString(String s, int pos, int len) {
        byte[] b = UTF8Encoding.UTF8.GetBytes(s);
        // n starts at the smaller of the byte count and len; a byte of the form 10xxxxxx continues
        // a multi-byte character, so n steps back until it lands on a character start. For "é" (C3
        // A9) with len 1, n goes from 1 to 0.
        int n = Math.Min(b.Length, len);
        while (n < b.Length && (b[n] & 0xC0) == 0x80) n--;
        Array.Clear(_buffer, pos, len);
        Array.Copy(b, 0, _buffer, pos, n);
    }


    /// <summary>
    /// Reads the first two bytes of the given array rather than the record, as an unsigned value.
    /// </summary>
    public UInt16 GetShort(byte[] buf) {
        int i0 = buf[1];
        int i1 = buf[0];
        return (UInt16)(((i0 & 0xFF) << 8) + (i1 & 0xFF));
    }

    public Int16 GetShort(int curPos) {
        int i0 = _buffer[curPos + 1];
        int i1 = _buffer[curPos];
        curPos += 2;
        return (Int16)(((i0 & 0xFF) << 8) + (i1 & 0xFF));
    }

    public Int32 GetInt(int curPos) {
        byte i0 = _buffer[curPos + 3];
        byte i1 = _buffer[curPos + 2];
        byte i2 = _buffer[curPos + 1];
        byte i3 = _buffer[curPos];
        curPos += 4;
        // When the top byte is 0x80 or more, shifting it to bit 24 gives a negative int, so the
        // sum is the signed value WriteInt stored.
        return ((i0 & 0xFF) << 24) + ((i1 & 0xFF) << 16) + ((i2 & 0xFF) << 8) + ((i3 & 0xFF));
    }

    public Int64 GetLong(int curPos) {
        byte i0 = _buffer[curPos + 7];
        byte i1 = _buffer[curPos + 6];
        byte i2 = _buffer[curPos + 5];
        byte i3 = _buffer[curPos + 4];
        byte i4 = _buffer[curPos + 3];
        byte i5 = _buffer[curPos + 2];
        byte i6 = _buffer[curPos + 1];
        byte i7 = _buffer[curPos];
        // Each byte is widened to Int64 before shifting, because an int shift count of 32 or more
        // would wrap.
        return ((Int64)i0 << 56) + ((Int64)(i1 & 0xFF) << 48) + ((Int64)(i2 & 0xFF) << 40) + ((Int64)(i3 & 0xFF) << 32) + ((Int64)(i4 & 0xFF) << 24)
                + ((Int64)(i5 & 0xFF) << 16) + ((Int64)(i6 & 0xFF) << 8) + ((Int64)(i7 & 0xFF));
    }

    public String GetString(int len, int curPos) {
        byte[] buffer = new byte[len];
        Array.Copy(_buffer, curPos, buffer, 0, len);
        // Decodes all len bytes, so the zero padding left by WriteString comes back as trailing
        // '\0' characters.
        return UTF8Encoding.UTF8.GetString(buffer);
    }







    //角色名称
    public String RoleName {
        get {
            return GetString(32, 4);
        }
        set {
            WriteString(value, 4, 32);
        }
    }

    //角色级别
    public int RoleLevel {
        get {
            return GetInt(36);
        }
        set {
            WriteInt(value, 36);
        }
    }


    //大关卡
    public int BigGuanKa {
        get {
            return GetInt(40);
        }
        set {
            WriteInt(value, 40);
        }
    }

    //小关卡
    public int SmallGuanKa {
        get {
            return GetInt(44);
        }
        set {
            WriteInt(value, 44);
        }
    }

    //关卡进度
    public int GuanKaState {
        get {
            return GetInt(48);
        }
        set {
            WriteInt(value, 48);
        }
    }

    //金币
    public BigNumber Money {
        get {
            int head = GetInt(52);
            int zero = GetInt(56);
            // Heads are stored as hundredths: 2.5 is written as 250 and read back as 2.5, while
            // FloorToInt drops any digits past the second decimal.
            return new BigNumber(head * 1f / 100, zero);
        }
        set {
            WriteInt(Mathf.FloorToInt((value.mHeadNumber * 100)), 52);
            WriteInt(value.mZeroNumber, 56);
        }
    }

    //圣物金币
    public BigNumber ShengWuMoney {
        get {
            int head = GetInt(60);
            int zero = GetInt(64);
            return new BigNumber(head * 1f / 100, zero);
        }
        set {
            WriteInt(Mathf.FloorToInt((value.mHeadNumber * 100)), 60);
            WriteInt(value.mZeroNumber, 64);
        }
    }

    //转生石
    public BigNumber ZhuanShiMoney {
        get {
            int head = GetInt(68);
            int zero = GetInt(72);
            return new BigNumber(head * 1f / 100, zero);
        }
        set {
            WriteInt(Mathf.FloorToInt((value.mHeadNumber * 100)), 68);
            WriteInt(value.mZeroNumber, 72);
        }
    }


    //角色技能个数
    public int SkillLen {
        get {
            return GetInt(76);
        }
        set {
            WriteInt(value, 76);
        }
    }

    //角色技能
    public RoleSkillData getRoleSkill(int index) {
        RoleSkillData result = new RoleSkillData();
        // Skill entries are 8 bytes each from offset 80, ID first and then Level.
        result.ID = GetInt(80 + index * 8);
        result.Level = GetInt(84 + index * 8);
        return result;
    }

    //角色技能
    public void setRoleSkill(RoleSkillData data, int index) {
        WriteInt(data.ID, 80 + index * 8);
        WriteInt(data.Level, 84 + index * 8);
    }

    //英雄基础位置
    private int HeroIndex {
        // Starts right after the skill entries: with SkillLen 2 this is 96, and hero 0 then sits
        // at 100 (level), 104 (skillIndex) and 108 (id).
        get { return 80 + SkillLen * 8; }
    }

    //英雄个数
    public int HeroLen {
        get {
            return GetInt(HeroIndex);
        }
        set {
            WriteInt(value, HeroIndex);
        }
    }

    //得到英雄部分参数
    public HeroData getHero(int index) {
        HeroData data = new HeroData();
        data.level = GetInt(4 + HeroIndex + index * 12);
        data.skillIndex = GetInt(8 + HeroIndex + index * 12);
        data.id = GetInt(12 + HeroIndex + index * 12);
        return data;
    }

    //得到英雄部分参数
    public void setHero(HeroData data, int index) {
        WriteInt(data.level, 4 + HeroIndex + index * 12);
        WriteInt(data.skillIndex, 8 + HeroIndex + index * 12);
        WriteInt(data.id, 12 + HeroIndex + index * 12);
    }


    //圣物
    private int ShengWuIndex {
        // Skips the skills, the 4-byte hero count and HeroLen 12-byte heroes: SkillLen 2 and
        // HeroLen 3 give 80 + 16 + 4 + 36 = 136, so ShengWu 0 has its ID at 140 and its Level at
        // 144.
        get { return 80 + SkillLen * 8 + 4 + HeroLen * 12; }
    }

    //圣物个数
    public int ShengWuLen {
        get {
            return GetInt(ShengWuIndex);
        }
        set {
            WriteInt(value, ShengWuIndex);
        }
    }

    //得到圣物参数
    public ShengWuData getShengWu(int index) {
        ShengWuData data = new ShengWuData();
        data.ID = GetInt(4 + ShengWuIndex + index * 8);
        data.Level = GetInt(8 + ShengWuIndex + index * 8);
        return data;
    }

    //得到圣物参数
    public void setShengWu(ShengWuData data, int index) {
        WriteInt(data.ID, 4 + ShengWuIndex + index * 8);
        WriteInt(data.Level, 8 + ShengWuIndex + index * 8);
    }
}
