/*
 * Tests Serialize on its own scene. It saves a record, reads it back through the GetData callback
 * after two frames, then flips one byte of the saved file and checks that the next load yields a
 * rebuilt record.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class UnityTests
{
    [Fact]
    public void Serialize_SavesARecordAndLoadsItBackThroughItsCoroutine_AndRebuildsATamperedSave()
    {
        string dir = TestScene.Fresh();
        Serialize serialize = TestScene.Add<Serialize>("Serialize");
        // haveData already reports true in the empty folder, before any Save.
        Assert.True(serialize.haveData("data.data"));

        Hashtable record = new Hashtable { { "RoleName", "abc" }, { "Zhuanshi", 42 } };
        serialize.Save(record, "data.data");
        object loaded = null;
        serialize.GetData("data.data", new CallBack0_Arg1<object>(o => loaded = o));
        // Two frames let the load deliver its callback.
        TestScene.Frames(2);
        Assert.Equal("abc", Serialize.getStringFromHashtable((Hashtable)loaded, "RoleName"));
        Assert.Equal(42, Serialize.getIntFromHashtable((Hashtable)loaded, "Zhuanshi"));

        byte[] bytes = File.ReadAllBytes(Path.Combine(dir, "data.data"));
        // XOR with 0x55 changes the file's fourth byte.
        bytes[3] ^= 0x55;
        File.WriteAllBytes(Path.Combine(dir, "data.data"), bytes);
        serialize.GetData("data.data", new CallBack0_Arg1<object>(o => loaded = o));
        TestScene.Frames(2);
        // The altered file no longer yields 42; the rebuilt record gives 999999.
        Assert.Equal(999999, Serialize.getIntFromHashtable((Hashtable)loaded, "Zhuanshi"));
    }

}
