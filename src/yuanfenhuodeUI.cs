/*
 * Popup that shows the yuanhun a reroll just raised: its portrait, name, level and attack bonus.
 * Init may come before or after OnStart, because RefreshData draws only once mBind is set.
 */
using UnityEngine;

public class yuanfenhuodeUI : UIBase {

    public static string uiname = "yuanfenhuodeUI";

    UITexture texture;

    UILabel yuanhunname_label;

    UILabel yuanhunnum_label;

    UILabel yuanhunxiaoguo_label;

    Yuanhun yuanhun;

    protected override void OnStart()
    {
        texture = mBind.getUI<UITexture>(0);
        yuanhunname_label = mBind.getUI<UILabel>(1);
        yuanhunnum_label = mBind.getUI<UILabel>(2);
        yuanhunxiaoguo_label = mBind.getUI<UILabel>(3);
        RefreshData();
    }

    public void Init(Yuanhun yuanhun)
    {
        this.yuanhun = yuanhun;
        RefreshData();
    }


    public override void RefreshData()
    {
        if (mBind)
        {
            texture.mainTexture = Resources.Load("HeroHead/" + yuanhun.getIcon()) as Texture;
            yuanhunname_label.text = yuanhun.getName();
            yuanhunnum_label.text = string.Format("元魂等级：{0}", yuanhun.Yuanhun_num);
            // The bonus is effect 1 times 0.1 times the level. With effect 50 and level 3 this
            // shows 15.
            yuanhunxiaoguo_label.text = string.Format("提高自身攻击力{0}%", (yuanhun.pro.getProFromID(1) * 0.1f) * yuanhun.Yuanhun_num);
        }
    }
}
