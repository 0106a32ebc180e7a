using System;
using System.Collections.Generic;

/// <summary>
/// 活动数据类
/// </summary>
public class Activity
{
    private Dictionary<string, string> dict;
    /// <summary>
    /// Wraps one table row; each getter reads its key on demand, so a missing key throws only when
    /// that getter is called.
    /// </summary>
    public Activity(Dictionary<string, string> dict)
    {
        this.dict = dict;
    }

    /// <summary>
    /// 活动编号
    /// </summary>
    /// <returns></returns>
    public int getID()
    {
        return int.Parse(this.dict["ID"]);
    }

    /// <summary>
    /// 描述
    /// </summary>
    /// <returns></returns>
    public String getDec()
    {
        return this.dict["dec"];
    }

    /// <summary>
    /// 活动名称
    /// </summary>
    /// <returns></returns>
    public String getName()
    {
        return this.dict["name"];
    }

    /// <summary>
    /// 图片
    /// </summary>
    /// <returns></returns>
    public String getIcon()
    {
        return this.dict["icon"];
    }
}
