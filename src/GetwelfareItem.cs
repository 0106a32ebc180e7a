/*
 * Daily VIP reward entry. At VIP level 0 it opens ChengweiVipUI; otherwise it sends message 8006
 * with the player's Zhuanshi and 0, and Send handles the reply.
 */
using UnityEngine;
using System;
using System.Collections;



public class GetwelfareItem : UIBase
{

    private GameTimer timer;

    protected override void OnStart()
    {
        timer = new GameTimer();
    }

    void Update()
    {
        // Advances the timer each frame by the frame's elapsed time.
        this.timer.update(Time.deltaTime);
    }

    private void OnGet()
    {
        Debug.Log("领取福利");
        if(Role.Instance.VipLevel == 0)
        {
            MainUIGameObjectManage.Instance.ShowUI<ChengweiVipUI>(ChengweiVipUI.uiname);
        }
        else
        {
            ArrayList arr = new ArrayList();
            arr.Add(Role.Instance.Zhuanshi);//玩家钻石
            arr.Add(0);//购买礼包类型
            
            GNetWork.Instance.sendMsg(8006, arr, new CallBack0_Arg2<object, int>(Send));

        }
    }

    void Send(object obj, int id)
    {
        // A reply that converts to true opens the FuliUI popup in Vip mode; either way, the label
        // and button switch to the claimed look.
        if (Convert.ToBoolean(obj))
        {
            MainUIGameObjectManage.Instance.ShowUI<FuliUI>(FuliUI.uiname).GetComponent<FuliUI>().Init(fuliType.Vip);
            Debug.Log("可以领取当天vip福利");
            mBind.getUI<UILabel>(5).text = "已领取";
            mBind.getUI<UISprite>(6).spriteName = "shengjianniu1";
        }
        else
        {
            Debug.Log("当天已经领取");
            mBind.getUI<UILabel>(5).text = "已领取";
            mBind.getUI<UISprite>(6).spriteName = "shengjianniu1";
        }
    }

    public override void RefreshData()
    {
        mBind.getUI<UILabel>(2).text = "这是vip说明";
    }
    

}
