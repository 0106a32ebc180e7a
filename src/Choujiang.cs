/*
 * Wraps one lottery row and parses its get field once, in the constructor, into a property ID and
 * a value. The other getters read fields of the row directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class Choujiang
{

    private Dictionary<string, string> mdic;
    private int proNum;
    private int proId;

    public Choujiang(Dictionary<string, string> mdic)
    {
        this.mdic = mdic;
        // The get field is "ID-value", so "3-50" gives proId 3 and proNum 50. A missing '-' or
        // non-numeric part throws during construction.
        string[] parts = mdic["get"].Split(new char[] { '-' });//pro1-获得属性数值（ID-数值）
        this.proNum = int.Parse(parts[1]);
        this.proId = int.Parse(parts[0]);
    }

    public int getproNum()
    {
        return this.proNum;
    }

    public int getproId()
    {
        return this.proId;
    }

    public string getPro()
    {
        return this.mdic["pro"];
    }
    /// <summary>
    /// 获取ID
    /// </summary>
    /// <returns></returns>
    public int getID()
    {
        return int.Parse(this.mdic["ID"]);
    }

    /// <summary>
    /// icon资源名称
    /// </summary>
    /// <returns></returns>
    public string getIcon()
    {
        return this.mdic["icon"];
    }

    public int getNum()
    {
        return int.Parse(this.mdic["num"]);
    }

}
