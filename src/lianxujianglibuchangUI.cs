/*
 * Shows one Qiandao reward as its icon plus "X" and its count. Init may run before or after
 * OnStart. RefreshData draws only once mBind is set, so the call that comes second fills the
 * widgets.
 */
using UnityEngine;

public class lianxujianglibuchangUI : UIBase
{
    public static readonly string uiname = "lianxujianglibuchang";

    Qiandao qiandao;

    protected override void OnStart()
    {
        RefreshData();
    }

    public void Init(Qiandao qiandao)
    {
        this.qiandao = qiandao;
        RefreshData();
    }

    public override void RefreshData()
    {
        if (mBind)
        {
            mBind.getUI<UISprite>(0).spriteName = qiandao.getIcon();
            mBind.getUI<UILabel>(1).text = "X" + qiandao.getNum().ToString();
        }
    }

}
