/*
 * Holds one hero skill from a config row: its EffectProperty, level, unlock level, icon and cost.
 * Each Level assignment fires LevelEvent, even when the value is unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillHero
{
    public EffectProperty mPro;
    Dictionary<string, string> mDict;
    public delegate void LevelEventHandler();
    public LevelEventHandler LevelEvent;
    /// <summary>
    /// Starts at 0, so IsActive is false until Level is set above 0.
    /// </summary>
    int mLevel = 0;
    public SkillHero(Dictionary<string, string> dict)
    {
        mDict = dict;
        mPro = new EffectProperty();
        mPro.Parse(dict["pro"]);
    }
    protected void changeLevel()
    {
        if (LevelEvent != null)
        {
            LevelEvent();
        }
    }
    public int Level
    {
        get { return mLevel; }
        set
        {
            mLevel = value;            
            changeLevel();
        }
    }
    public int getNeedLevel()
    {
        return int.Parse(mDict["needlevel"]);
    }
    public string getName()
    {
        return mDict["name"];
    }
    public BigNumber getMoney()
    {
        // The discount is in thousandths: a NextLevelHeroPrice of 200 multiplies "needmoney" by
        // 0.8, and 1000 makes the cost 0.
        return new BigNumber( mDict["needmoney"]) * (1f-Role.Instance.getAllEffectProperty().mPro[(int)EffectDataType.NextLevelHeroPrice]/1000f);
    }
    public string getDec()
    {
        return mDict["dec"];
    }
    public int ID
    {
        get { return int.Parse(mDict["ID"]); }
    }
    public bool IsActive()
    {
        return Level>0;
    }
    public int getIcon()
    {
        return int.Parse(mDict["icon"]);
    }
    public int getStart()
    {
        return int.Parse(mDict["hasStart"]);
    }
}
