/*
 * Daily VIP welfare row. The button reads "充值" at VipLevel 0 and "领取福利" otherwise, and redraws on
 * VipMoneryEvent. OnBuy sends a non-VIP to ChengweiVipUI. Otherwise it sends message 8006 with the
 * current diamonds and 0. Send opens the VIP FuliUI on a true reply; on false it opens the
 * recharge window.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MeiriItem : UIBase {

	UITexture daojutexture;
	UILabel daoju_name;
	UILabel daoju_shuoming;
	UILabel daoju_monery;
	UISprite zhuanshi_sprite;
	UILabel label;
	Prop prop;
	// Use this for initialization
	protected override void OnStart ()
	{
		// Subscribed in OnStart and removed in OnDestroy.
		Role.Instance.VipMoneryEvent += new BaseProperty.VipChongzhiEventHandler(RefreshData);
		daojutexture = mBind.getUI<UITexture>(0);
		daoju_name = mBind.getUI<UILabel>(1);
		daoju_shuoming = mBind.getUI<UILabel>(2);
		daoju_monery = mBind.getUI<UILabel>(3);
		zhuanshi_sprite = mBind.getUI<UISprite>(4);
		label = mBind.getUI<UILabel>(5);
		RefreshData();
	}

	void OnDestroy()
	{
		// A new delegate for the same target and method is equal to the subscribed one, so this
		// removal works.
		Role.Instance.VipMoneryEvent -= new BaseProperty.VipChongzhiEventHandler(RefreshData);
	}

	public void Init(Prop prop)
	{
		this.prop = prop;
	}
    void OnBuy()
    {
		Debug.Log("领取福利");
		if(Role.Instance.VipLevel ==0)
		{
			//请先充值成为VIP
			MainUIGameObjectManage.Instance.ShowUI<ChengweiVipUI>(ChengweiVipUI.uiname);
		}
		else
		{
			ArrayList List = new ArrayList();
			List.Add(Role.Instance.Zhuanshi);
			List.Add(0);
			GNetWork.Instance.sendMsg(8006,List,new CallBack0_Arg2<object,int>(Send));
		}
    }
	void Send(object obj,int id)
	{
		// The reply is read as a bool: true means today's welfare was granted and false means it
		// was already claimed.
		if(Convert.ToBoolean(obj))
		{
			MainUIGameObjectManage.Instance.ShowUI<FuliUI>(FuliUI.uiname).GetComponent<FuliUI>().Init(fuliType.Vip);
			Debug.Log("可以领取当天vip福利");
			mBind.getUI<UILabel>(5).text= "已领取";
			mBind.getUI<UISprite>(6).spriteName = "shengjianniu1";
		}
		else
		{
			Debug.Log("当天已经领取");
			mBind.getUI<UILabel>(5).text= "查看";
			mBind.getUI<UISprite>(6).spriteName = "shengjianniu1";
			MainUIGameObjectManage.Instance.ShowUI<VipChongzhiUI>(VipChongzhiUI.uiname);
		}
	}
    public override void RefreshData()
    {
		if(mBind)
		{
			zhuanshi_sprite.enabled = false;
			daoju_monery.enabled = false;
			daoju_shuoming.text = prop.getDec();
			daojutexture.mainTexture =Resources.Load("Shop/"+ prop.getIcon()) as Texture;
			daoju_name.text	= prop.getName();
			if(Role.Instance.VipLevel ==0)
			{
				mBind.getUI<UILabel>(5).text= "充值";


			}
			else
			{
				//查看福利
				mBind.getUI<UILabel>(5).text= "领取福利";

			}
		}
    }
}
