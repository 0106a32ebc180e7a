/*
 * Shop row for a gift pack. It redraws whenever Role raises VipMoneryEvent. Buying sets a server
 * variable keyed by the prop id and pushes the server variables. On success it opens FuliUI for
 * the matching pack type and removes the row.
 */
using UnityEngine;

public class LibaoItem : UIBase {


	UITexture daojutexture;
	UILabel daoju_name;
	UILabel daoju_shuoming;
	UILabel daoju_monery;
	UISprite zhuanshi_sprite;
	UILabel label;
	Prop prop;
	FuliyulanUI ui;
	protected override void OnStart()
	{
		daojutexture = mBind.getUI<UITexture>(0);
		daoju_name = mBind.getUI<UILabel>(1);
		daoju_shuoming = mBind.getUI<UILabel>(2);
		daoju_monery = mBind.getUI<UILabel>(3);
		zhuanshi_sprite = mBind.getUI<UISprite>(4);
		// OnDestroy removes this handler so Role stops calling a destroyed row.
		Role.Instance.VipMoneryEvent += RefreshData;
		label = mBind.getUI<UILabel>(5);
		RefreshData();
	}

	void OnDestroy()
	{
		Role.Instance.VipMoneryEvent -= RefreshData;
	}


	void OnBuy()
	{
		// The server variable key is the prop id as a string, set to 0.
		Role.Instance.setServerVarInt(prop.getId().ToString(),0);
		Role.Instance.UpdateServerVar(new CallBack0_Arg1<bool>(Send));
	}


	void Send(bool istrue)
	{
		if(istrue)
		{
			// Prop types other than these two open no FuliUI, but the row is still removed.
			switch(prop.proptype)
			{
			case Prop.PropType.YiyuanLibao:
				MainUIGameObjectManage.Instance.ShowUI<FuliUI>(FuliUI.uiname).GetComponent<FuliUI>().Init(fuliType.onyuan,prop);
				break;
			case Prop.PropType.ShouChongLibao:
				MainUIGameObjectManage.Instance.ShowUI<FuliUI>(FuliUI.uiname).GetComponent<FuliUI>().Init(fuliType.shouchong,prop);
				break;
			}

			Destroy(this.gameObject);
			ZhujiemianUI.Instance.mGrid_shangdian.enabled = true;
		}
	}

	public void Init(Prop prop)
	{
		this.prop = prop;

	}

    public override void RefreshData()
    {
		if(mBind)
		{
			zhuanshi_sprite.enabled = false;
			daoju_monery.enabled = false;

				daojutexture.mainTexture =Resources.Load("Shop/"+ prop.getIcon()) as Texture;
				daoju_name.text = prop.getName();
			mBind.getUI<UILabel>(5).text= "领取";
			if(prop.getId() == 2)
			{
                // The description of prop id 2 is a format string filled with Role.Chongzhi.
                daoju_shuoming.text = string.Format(prop.getDec(), Role.Instance.Chongzhi);
			}
			else
			{
				daoju_shuoming.text = prop.getDec();
			}


			// The button sprite only reflects whether Role.Chongzhi reaches prop.getNeed(); OnBuy
			// does not check it.
			if(Role.Instance.Chongzhi >= prop.getNeed())
			{
				mBind.getUI<UISprite>(6).spriteName = "shangdiananniu";
			}
			else
			{
				mBind.getUI<UISprite>(6).spriteName = "shengjianniu1";
			}

		}
    }

	void OnClick()
	{
		// The preview window is opened once and reused; later clicks re-init it with this prop.
		if(ui == null)
		{
			ui = MainUIGameObjectManage.Instance.ShowUI<FuliyulanUI>(FuliyulanUI.uiname);
		}
		ui.Init(this.prop);
	}
}
