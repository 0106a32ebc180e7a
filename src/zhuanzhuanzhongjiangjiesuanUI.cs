/*
 * Result popup for a slot draw, showing the prize icon and "X" with its count. Init stores the
 * Choujiang and redraws it; RefreshData draws only once mBind is set.
 */
using UnityEngine;

public class zhuanzhuanzhongjiangjiesuanUI : UIBase {

    public static readonly string uiname = "zhuanzhuanzhongjiangjiesuan";

    UISprite sprite;

    UILabel label;

    Choujiang choujiang;
    protected override void OnStart()
    {
        sprite = mBind.getUI<UISprite>(0);
        label = mBind.getUI<UILabel>(1);
        RefreshData();
    }

    public void Init(Choujiang choujiang)
    {
        this.choujiang = choujiang;
        RefreshData();
    }

    public override void RefreshData()
    {
        if (mBind)
        {
            sprite.spriteName = choujiang.getIcon();
            // The count comes from getproNum rather than getNum, which the reel code uses to count
            // matching reels.
            label.text = "X" + choujiang.getproNum().ToString();
        }
    }
}
