/*
 * Drives one shop row for a weekly card that has seven days of claims. It binds its widgets in
 * OnStart and redraws whenever Role raises ZhoukaEvent. OnBuy sends the player to the recharge
 * screen when no days are left. Otherwise it sends one claim request, provided today's claim is
 * still open and no request is pending. The request sends message 8006 and starts a 20-second
 * timeout, and whichever of the reply or the timeout comes first clears the pending flag.
 */
using UnityEngine;
using System.Collections;
using System;

public class ZhouKaItem : UIBase
{
    UITexture daojutexture;

    UILabel daoju_name;

    UILabel daoju_shuoming;

    UILabel daoju_monery;

    UISprite zhuanshi_sprite;

    UILabel label;

    Prop prop;

    GameTimerData timerData;

    GameTimer mTimer = new GameTimer();

    //是否可以进行购买，因为网络延迟的因素，防止两次购买
    bool isBuyBack=true;
    protected override void OnStart()
    {
        // The handler is removed in OnDestroy, so a destroyed row is not redrawn.
        Role.Instance.ZhoukaEvent += this.RefreshData;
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
        Role.Instance.ZhoukaEvent -= this.RefreshData;
    }

    public void Init(Prop prop)
    {
        this.prop = prop;
    }

    //发送购买
    void SendMsg()
    {
        isBuyBack = false;
        ArrayList mList = new ArrayList();
        mList.Add(Role.Instance.Zhuanshi);
        mList.Add(prop.getId());
        // The payload is the player's current Zhuanshi followed by the prop id.
        GNetWork.Instance.sendMsg(8006, mList, new CallBack0_Arg2<object,int>(OnBuyBack));
        timerData = mTimer.register(20f, new CallBack0(OnBuyTimeOut));
    }
    //超时
    void OnBuyTimeOut()
    {
        // With no reply after 20 seconds the connection is dropped and buying is allowed again.
        GNetWork.Instance.DisConnect();
        timerData = null;
        isBuyBack = true;
    }

    //购买返回
    void OnBuyBack(object msg,int backID)
    {
        // The pending timeout is disabled first, so it cannot also fire after the reply.
        if (timerData != null)
        {
            timerData.setEnable(false);
            timerData = null;
        }
        isBuyBack = true;
        if (Convert.ToBoolean(msg))
        {
            // On success today is marked as claimed, one day is used up and 20 is added to
            // Zhuanshi.
            Role.Instance.VipGifState = 1;
            Role.Instance.VipGifDays--;
            Role.Instance.Zhuanshi += 20;
        }
        else
        {
            Debug.Log("购买失败");
        }
        RefreshData();
    }

    void OnBuy()
    {
        Debug.Log("周卡使用逻辑");
        if (Role.Instance.VipGifDays == 0)
        {
            MainUIGameObjectManage.Instance.ShowUI<VipChongzhiUI>(VipChongzhiUI.uiname);
        }
        else if (Role.Instance.VipGifState == 0&&isBuyBack)
        {
            SendMsg();
        }
        else
        {
            Debug.Log("已领取");
        }
    }

    public override void RefreshData()
    {
        if (mBind)
        {
            zhuanshi_sprite.enabled = false;
            daoju_monery.enabled = false;
            //检查还能不能领取
            daojutexture.mainTexture = Resources.Load("Shop/" + prop.getIcon()) as Texture;
            daoju_name.text = prop.getName();
            daoju_shuoming.text = prop.getDec();
            // Widget 5 is the button label and widget 6 is its sprite; both are fetched by index
            // on each redraw.
            if (Role.Instance.VipGifDays == 0)
            {
                daoju_shuoming.text = prop.getDec() + "（未购买）";
                mBind.getUI<UILabel>(5).text = "购买";
                mBind.getUI<UISprite>(6).spriteName = "shangdiananniu";
            }
            else
            {
                // The count shows days used: with 5 days left it shows "(2/7)".
                daoju_shuoming.text = prop.getDec() + string.Format("({0}/7)", 7 - Role.Instance.VipGifDays);
                if (Role.Instance.VipGifState == 0)
                {
                    mBind.getUI<UILabel>(5).text = "领取";
                    mBind.getUI<UISprite>(6).spriteName = "shangdiananniu";
                }
                else
                {
                    mBind.getUI<UILabel>(5).text = "已领取";
                    mBind.getUI<UISprite>(6).spriteName = "shengjianniu1";
                }
            }
        }
    }
}
