/*
 * Shows one prop from an 'id:num' string. Init parses the id and count, and RefreshData looks up
 * the prop's config by id to fill the icon, name, count and description.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FuliyulanItem : UIBase {

    private UITexture texture;
    private UILabel num_label;
    private UILabel propname_label;
    private UILabel prop_dec_label;
    

    /// <summary>
    /// 道具的Id
    /// </summary>
    private int propId;
    /// <summary>
    /// 道具的数量
    /// </summary>
    private int propNum;

    protected override void OnStart()
    {
        texture = mBind.getUI<UITexture>(0);
        num_label = mBind.getUI<UILabel>(1);
        propname_label = mBind.getUI<UILabel>(2);
        prop_dec_label = mBind.getUI<UILabel>(3);
        RefreshData();
    }

    public void Init(string str)
    {
        // Only the first two ':' fields are read; fewer than two fields, or non-numeric text,
        // throws.
        string[] propStr = str.Split(':');
        propId = Convert.ToInt32(propStr[0]);
        propNum = Convert.ToInt32(propStr[1]);
        
    }

    public override void RefreshData()
    {
        if(mBind)
        {
            // The config dictionary must contain the keys icon, name and dec; the icon loads from
            // Resources under Shop/.
            Dictionary<string, string> prop = GameConfig.Instance.getProp(this.propId);
            texture.mainTexture = Resources.Load("Shop/"+prop["icon"]) as Texture;
            propname_label.text = prop["name"];
            num_label.text = propNum.ToString();
            prop_dec_label.text = prop["dec"];
        }
    }
}
