/*
 * Shows one entry of a points shop: the prop's icon from Resources/Shop, its count, name and
 * points price. Init stores the JifenProp and its base prop; OnStart then binds five widgets and
 * draws them.
 */
using UnityEngine;

public class JifenPropItem : UIBase {

	// Use this for initialization
	protected override void OnStart () {
        icon_texture=mBind.getUI<UITexture>(0);
        num_label=mBind.getUI<UILabel>(1);
        name_label=mBind.getUI<UILabel>(2);
        jifen_label=mBind.getUI<UILabel>(3);
        bg_sprite=mBind.getUI<UISprite>(4);
        RefreshData();
	}

    /// <summary>
    /// RefreshData reads prop, so this must run before OnStart.
    /// </summary>
    public void Init(JifenProp jifenprop)
    {
        this.jifenprop=jifenprop;
        prop=this.jifenprop.getBaseProp();
    }

    public override void RefreshData()
    {
        if(mBind)
        {
           icon_texture.mainTexture=Resources.Load("Shop/"+prop.getIcon())as Texture;
           num_label.text=jifenprop.getNum().ToString();
           name_label.text=prop.getName();
           jifen_label.text=jifenprop.getJifen().ToString();

        }
    }

    void OnBuy()
    {
        Debug.Log("使用积分购买道具");
    }

    JifenProp jifenprop;
    UITexture icon_texture;
    UILabel num_label;
    UILabel name_label;
    UILabel jifen_label;
    UISprite bg_sprite;
    BaseProp prop;
	
}
