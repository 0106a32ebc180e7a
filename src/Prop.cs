/*
 * Prop wraps one config row with a cost and a reward, each parsed into a ShopProperty, and
 * classifies the row by ID into a PropType. Timed effects are driven from outside in two steps:
 * OnsetEffect marks the prop in use, records the start in whole seconds and applies an effect
 * chosen by the reward value, and Update later compares elapsed seconds with resurgencetime and
 * undoes that effect. Effects act on shared singletons such as Role.Instance and
 * ZhujiemianUI.Instance. ShopProperty is a seven-slot integer table where Parse fills one slot
 * from an "index:value" string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Prop : BaseProp 
{
    public ShopItem shopItem;
    public enum PropType{
        MeiriFuli,
        Zhouka,
        YiyuanLibao,
        ShouChongLibao,
        PutongProp
    };

    /// <summary>
    /// Built from the "need" and "get" fields; each holds one index:value pair, so "4:1004" puts
    /// 1004 in slot 4.
    /// </summary>
    ShopProperty needshoppro;
    ShopProperty getshoppro;
    public Prop.PropType proptype;

    bool isUse;
    float resurgencetime;
    /// <summary>
    /// Start of the running effect in whole seconds of GameTime's clock; Update sets it to 0 for
    /// some effects.
    /// </summary>
    long runRetime;
    int number = 0;

    public Prop(Dictionary<string, string> dict)
    {
        needshoppro = new ShopProperty();
        getshoppro = new ShopProperty();
        dic = dict;
        needshoppro.Parse(dic["need"]);
        getshoppro.Parse(dic["get"]);
        // The configured duration in seconds, which Update uses as the length of the effect
        // window.
        resurgencetime = float.Parse(getDuration());

        // IDs 0 to 3 map to the four pack kinds by fixed number; every other ID is an ordinary
        // prop.
        switch(getId())
        {
            case 0:
                proptype = PropType.MeiriFuli;
                break;
            case 1:
                proptype = PropType.YiyuanLibao;
                break;
            case 2:
                proptype = PropType.ShouChongLibao;
                break;
            case 3:
                proptype = PropType.Zhouka;
                break;
            default:
                proptype = PropType.PutongProp;
                break;
        }
    }
    public void setShopItem(ShopItem shopItem)
    {
        this.shopItem = shopItem;
    }
    #region property
    public bool IsUse
    {
        set { isUse = value; }
        get { return isUse; }
    }
    public long RunRetime
    {
        set { runRetime = value; }
        get { return runRetime; }
    }
    public float Resurgencetime
    {
        set { resurgencetime = value; }
        get { return resurgencetime; }
    }
    public int Number
    {
        set { number = value; }
        get { return number; }
    }
    #endregion
    public float Runtimediff()
    {
        // Integer division drops sub-second ticks, so the result is whole seconds since runRetime;
        // while runRetime is 0 it equals the full clock value in seconds.
        return (float)(GameTime.Instance.Now.Ticks / TimeSpan.TicksPerSecond - runRetime);
    }

    public string getDuration() { return dic["durationtime"]; }
    public string getDec() { return dic["dec"]; }
    /// <summary>
    /// The slot index comes from getNeedID, the first nonzero slot, so this returns that slot's
    /// value, or 0 when every slot is empty.
    /// </summary>
    public int getNeed() { return needshoppro.getProFromID(getNeedID()); }
    public int getNeedID() { return needshoppro.getProId(); }
    public int getGetID() { return getshoppro.getProId(); }
    public int getGet() { return getshoppro.getProFromID(getGetID()); }

    public void Excute(ShopItem item, Prop.PropType type)
    {
        LibaoProp libao = new LibaoProp(item,type);
    }
    /// <summary>
    /// Passing false keeps the stored runRetime, so the elapsed time keeps counting from the
    /// earlier start instead of restarting.
    /// </summary>
    public void OnsetEffect(bool isrettime)
    {
        if (isrettime)
        {
            runRetime = GameTime.Instance.Now.Ticks / TimeSpan.TicksPerSecond;
        }
            // isUse is set before the ID check, so a prop whose reward slot is not 4 is still
            // marked in use but gets no effect.
            isUse = true;
            if (getGetID() != 4)
            {
                Debug.Log("只有id为4才有特殊效果");
                return;
            }
            // The value stored in slot 4 selects the effect; Update has a matching case for each
            // value to end timed effects when the window closes.
            switch (getGet())
            {
                case 999:
                    Role.Instance.Money += ZhujiemianUI.Instance.mGuanKaPro.getLevelby20Monery();
                    break;
                case 1000:
                    ZhujiemianUI.Instance.MonsterHurt50();
                    break;
                case 1001:
                    Role.Instance.autoOnClick = true;
                    break;
                case 1002:
                    foreach (SkillRole skill in Role.Instance.mSkill)
                    {
                        skill.ReSetRunCd();
                    }
                    break;
                case 1003:
                    Role.Instance.BaoxiangguaiNum = 50;
                    break;
                case 1004:
                    Role.Instance.doubleCoin = 2;
                    break;
                case 1005:
                    Debug.Log(getDec());
                    break;
                case 1006:
                    Debug.Log(getDec());
                    break;
                case 1007:
                    // 1007 and 1008 turn on hero protection and start the timer on another prop in
                    // the role's list (ID 11 for 1007, ID 10 for 1008), copying this duration so
                    // that prop's Update turns the protection off.
                    Role.Instance.ProteceHero = true;
                    resurgencetime = float.Parse(getDuration());
                    Prop prop = Role.Instance.mProplist.Find(delegate(Prop p) { return p.getId() == 11; });
                    prop.Resurgencetime = resurgencetime;
                    prop.IsUse = true;
                    prop.RunRetime = GameTime.Instance.Now.Ticks / TimeSpan.TicksPerSecond;
                    // A ShopItem exists only after setShopItem was called; OnTimer is called only
                    // then.
                    if (prop.shopItem != null)
                    {                        
                        prop.shopItem.OnTimer();
                    }
                        break;
                case 1008:
                    Role.Instance.ProteceHero = true;
                    resurgencetime = float.Parse(getDuration());
                    Prop prop1 = Role.Instance.mProplist.Find(delegate(Prop p) { return p.getId() == 10; });
                    prop1.Resurgencetime = resurgencetime;
                    prop1.IsUse = true;
                    prop1.RunRetime = GameTime.Instance.Now.Ticks / TimeSpan.TicksPerSecond;
                    if (prop1.shopItem != null)
                    {
                        prop1.shopItem.OnTimer();
                    }
                    break;
                case 1009:
                    Debug.Log(getDec());
                    break;
                default:
                    break;
            }
    }
    public void Update(float delaytime)
    {

        // When elapsed seconds exceed resurgencetime, the matching case reverses the onset effect
        // and isUse is cleared; for example, 1004 set doubleCoin to 2 and here sets it back to 1.
        if (Runtimediff() > resurgencetime)
        {
            switch (getGet())
            {
                case 999:
                    // Setting runRetime to 0 makes Runtimediff equal the whole clock in seconds,
                    // so later calls take this branch again.
                    runRetime = 0;
                    break;
                case 1000:
                    runRetime = 0;
                    break;
                case 1001:
                    Role.Instance.autoOnClick = false;
                    runRetime = 0;
                    break;
                case 1002:
                    // 1002 resets skill cooldowns both at onset and at expiry.
                    foreach (SkillRole skill in Role.Instance.mSkill)
                    {
                        skill.ReSetRunCd();
                    }
                    break;
                case 1003:
                    Debug.Log(getDec());
                    break;
                case 1004:
                    Role.Instance.doubleCoin = 1;
                    break;
                case 1005:
                    Debug.Log(getDec());
                    break;
                case 1006:
                    Debug.Log(getDec());
                    break;
                case 1007:
                    Role.Instance.ProteceHero = false;
                    break;
                case 1008:
                    Role.Instance.ProteceHero = false;
                    break;
                case 1009:
                    Debug.Log(getDec());
                    break;
                default:
                    break;
            }
            isUse = false;
        }
    }

    public string getbillingId()
    {
        return dic["billingId"] ;
    }
    public string getlibaostr()
    {
        return dic["libao"];
    }
}
/// <summary>
/// Fixed table of max (7) integer slots indexed by property ID, where 0 marks an empty slot.
/// </summary>
public class ShopProperty
{
    public List<int> mPro = new List<int>();
    private static int max = 7;
    public ShopProperty()
    {
        for (int i = 0; i < max; ++i)
        {
            mPro.Add(0);
        }
    }
    public void Parse(string str)
    {
        char[] split = new char[1];
        split[0] = ':';
        string[] tmp = str.Split(split);
        // Only the first pair is read: "3:50" sets mPro[3] to 50 and leaves other slots unchanged;
        // an index of 7 or more, or text without ':', throws.
        mPro[int.Parse(tmp[0])] = int.Parse(tmp[1]);
    }
    /// <summary>
    /// Returns the nonzero values in slot order without their indices.
    /// </summary>
    public List<int> getPro()
    {
        List<int> out1 = new List<int>();
        for (int i = 0; i < max; ++i)
        {
            if (mPro[i] != 0)
            {
                out1.Add(mPro[i]);
            }
        }
       return out1;
    }
    /// <summary>
    /// Returns the index of the first nonzero slot, so an empty table and a value in slot 0 both
    /// give 0.
    /// </summary>
    public int getProId()
    {
        for (int i = 0; i < max; ++i)
        {
            if (mPro[i] != 0)
            {//如果找到了匹配项，随便取一个ID，然后结束for循环，返回ID
                return i;
            }
        }
        return 0;
    }
    public int getProFromID(int id)
    {
        // The List indexer throws ArgumentOutOfRangeException for an id outside 0 to 6.
        return mPro[id];
    }
}
