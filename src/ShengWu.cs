/*
 * Holds one leveled object built from a config row: its own EffectProperty, a per-level increment,
 * and growth parameters for a level-based amount. Setting Level adds the increment to mPro, then
 * fires LevelEvent and calls BaseProperty.changeGlobalfPro, so listeners and global totals follow
 * each change. The description getters fill a config format string with a property value divided
 * by ten.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShengWu
{
    public EffectProperty mPro;//自己属性
    public EffectProperty mLevelUpPro;//自己升级属性
    Dictionary<string, string> mDict;
    public delegate void LevelEventHandler();
    public LevelEventHandler LevelEvent;//升级回掉
    int mLevel = 1;
    float shengwu;
    float shengwuscale;
    float shengwuadd;
    int currentShengwu;
    public ShengWu(Dictionary<string, string> dict)
    {
        mDict = dict;
        mPro = new EffectProperty();
        mPro.Parse(dict["pro"]);//生物自带的属性
        mLevelUpPro = new EffectProperty();
        mLevelUpPro.Parse(dict["levelPro"]);//升级增加的属性
        shengwu = float.Parse(dict["shengwu"]);
        // Only shengwuscale uses the invariant culture, so its decimal point reads the same on
        // every locale; the other two use the current culture.
        shengwuscale = float.Parse(dict["shengwuscale"], System.Globalization.CultureInfo.InvariantCulture);
        shengwuadd = float.Parse(dict["shengwuadd"]);
        currentShengwu = 1;
    }
    protected void changeLevel()
    {
        if (LevelEvent != null)
        {
            LevelEvent();
        }
        BaseProperty.changeGlobalfPro();
    }
    public int Level//升级
    {
        get { return mLevel; }
        set
        {
            if (mLevel != value)
            {
                // From level 1 the increment is added once per level gained, so 1 to 5 adds four
                // increments; from any other level a change adds exactly one, whatever its size.
                if (mLevel == 1)
                {
                    mPro += mLevelUpPro * (value - 1);
                }
                else
                {
                    mPro += mLevelUpPro;
                }
                mLevel = value;
                changeLevel();
            }
        }
    }

    public bool IsLevelMax()
    {
        // A "maxLevel" of "0" means no cap, so the check always answers false.
        if (mDict["maxLevel"] == "0")
        {
            return false;
        }
        return Level >= int.Parse(mDict["maxLevel"]);
    }
    public int getmaxLevel()
    {
        return int.Parse(mDict["maxLevel"]);
    }
    public string getName()
    {
        return mDict["name"];
    }
    public int ID
    {
        get { return int.Parse(mDict["ID"]); }
    }
    public int CurrentShengwu
    {
        set { currentShengwu = value; }
        get { return currentShengwu; }
    }
    public int getShengWu()
    {
        float shengwuz = shengwu;
        // Each level above 1 applies ceil(x * shengwuscale) + shengwuadd; with 10, 1.5 and 2 at
        // level 3 this gives 17, then 26 + 2 = 28.
        for (int i = 1; i < Level; ++i)
        {
            shengwuz = Mathf.CeilToInt(shengwuz * shengwuscale) + shengwuadd;
        }
        return Mathf.CeilToInt(shengwuz);
    }
    public string getDec()
    {
        return mDict["dec"];
    }
    public string getProDec1()
    {
        // The config value is "format=propertyIndex"; a stored 25 is shown as 2.5 in the format's
        // {0}.
        string[] s = mDict["prodec1"].Split('=');

        return string.Format(s[0], mPro.getProFromID(int.Parse(s[1])) * 1f / 10f);
    }
    public string getProDec2()
    {
        string[] s = mDict["prodec2"].Split('=');

        return string.Format(s[0], mPro.getProFromID(int.Parse(s[1])) * 1f / 10f);
    }
    public string getNextProDec1()
    {
        string[] s = mDict["prodec1"].Split('=');

        return string.Format(s[0], mLevelUpPro.getProFromID(int.Parse(s[1])) * 1f / 10f);
    }
    public string getNextProDec2()
    {
        string[] s = mDict["prodec2"].Split('=');

        return string.Format(s[0], mLevelUpPro.getProFromID(int.Parse(s[1])) * 1f / 10f);
    }
    public string getIcon()
    {
        return mDict["icon"];
    }
}
