using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class UnityTests
{
    [Fact]
    public void PoolManger_ClonesAViewFromResources_RemapsItsReferences_AndReusesItByName()
    {
        TestScene.Fresh();
        TestScene.Add<poolManger>("pool");
        TestScene.Frames(1);

        GameObject box = (GameObject)poolManger.instance.Get("MessageBox", "UIPrefabs/");
        UIBind bind = box.GetComponent<UIBind>();
        Assert.Equal("MessageBox(Clone)", box.name);
        Assert.Same(box.transform, bind.mList[0].transform.parent);
        Assert.Same(box.transform, bind.mEventTarget[1].transform.parent);
        Assert.NotSame(Resources.Load("UIPrefabs/MessageBox"), box);

        poolManger.instance.Reture(box);
        Assert.False(box.activeSelf);
        Assert.Same(box, poolManger.instance.Get("MessageBox", "UIPrefabs/"));
        Assert.NotSame(box, poolManger.instance.Get("MessageBox", "UIPrefabs/"));
    }

    [Fact]
    public void Serialize_SavesARecordAndLoadsItBackThroughItsCoroutine_AndRebuildsATamperedSave()
    {
        string dir = TestScene.Fresh();
        Serialize serialize = TestScene.Add<Serialize>("Serialize");
        Assert.True(serialize.haveData("data.data"));

        Hashtable record = new Hashtable { { "RoleName", "abc" }, { "Zhuanshi", 42 } };
        serialize.Save(record, "data.data");
        object loaded = null;
        serialize.GetData("data.data", new CallBack0_Arg1<object>(o => loaded = o));
        TestScene.Frames(2);
        Assert.Equal("abc", Serialize.getStringFromHashtable((Hashtable)loaded, "RoleName"));
        Assert.Equal(42, Serialize.getIntFromHashtable((Hashtable)loaded, "Zhuanshi"));

        byte[] bytes = File.ReadAllBytes(Path.Combine(dir, "data.data"));
        bytes[3] ^= 0x55;
        File.WriteAllBytes(Path.Combine(dir, "data.data"), bytes);
        serialize.GetData("data.data", new CallBack0_Arg1<object>(o => loaded = o));
        TestScene.Frames(2);
        Assert.Equal(999999, Serialize.getIntFromHashtable((Hashtable)loaded, "Zhuanshi"));
    }

    [Fact]
    public void Common_KeepsSaveTimeAndTimeDifferenceInPlayerPrefs()
    {
        TestScene.Fresh();
        GameTime.Instance.SetTime(1700000000);
        Common.SetSavaeTime();
        Assert.Equal(GameTime.Instance.Now.Ticks / 10000000, Common.GetSaveTime());

        Common.SetdiffTime(false, 30);
        Common.SetdiffTime(false, 15);
        Assert.Equal(45, Common.GetdiffTime());
        Common.SetdiffTime(true, 99);
        Assert.Equal(0, Common.GetdiffTime());
    }
}
