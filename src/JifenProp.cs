/*
 * Wraps one config row held as a string dictionary, parsing the ID, count and "monery" value on
 * each call and building the granted item from the "get" field.
 */
using UnityEngine;
using System.Collections.Generic;

public class JifenProp
{
    Dictionary<string, string> dic;
    public JifenProp(Dictionary<string, string> dic)
    {
        this.dic = dic;
    }
    public int getId() { return int.Parse(dic["ID"]); }
    public BaseProp getBaseProp()
    {
        // "get" holds "kind=itemId": for "2=15", kind 2 loads row 15 through GameConfig.getProp
        // and wraps it in a Prop, kind 1 uses the special-prop table, and any other kind returns
        // null.
        string get = dic["get"];
        string[] parts = get.Split('=');
        // Split never returns null, so a "get" without '=' fails at parts[1] instead of returning
        // here.
        if(parts == null)
            return null;
        int kind = int.Parse(parts[0]);
        int itemId = int.Parse(parts[1]);

        BaseProp itemProp = null;
        switch(kind)
        {
            case 1:
                Dictionary<string, string> dic0 = GameConfig.Instance.getSpecialPropById(itemId);
                itemProp = new SpecialProp(dic0);
                break;
            case 2:
                Dictionary<string, string> dic1 = GameConfig.Instance.getProp(itemId);
                itemProp = new Prop(dic1);
                break;
        }

        return itemProp;
    }
    public int getNum()
    {
        return int.Parse(dic["num"]);
    }
    public int getJifen()
    {
        return int.Parse(dic["monery"]);
    }
}
