/*
 * Runs a seven-day consecutive sign-in. Items are built from Role.mQiandaoList, and two server
 * variables hold the next day to claim and the local-midnight time of the last claim.
 * UpdateqiandaoTime compares the current time with that midnight to reset a broken streak and to
 * mark which item can be claimed. getQiandao advances the day, wrapping 7 back to 1, and stores
 * the new midnight.
 */
using UnityEngine;
using System.Collections.Generic;

public class lianxudenglujiemianUI : UIBase
{
    public static readonly string uiname = "lianxudenglujiemian";

    GameObject qiandaoobj;
    UIGrid grid;
    List<QiandaoItem> qiandaoItemlist = new List<QiandaoItem>();

    protected override void OnStart()
    {
        qiandaoobj = mBind.getObject<GameObject>(0);
        grid = mBind.getUI<UIGrid>(0);

        foreach (Qiandao qiandao in Role.Instance.mQiandaoList)
        {
            GameObject go = Common.CreateObjByUItem<QiandaoItem, Qiandao>(grid.transform, qiandaoobj, qiandao);
            qiandaoItemlist.Add(go.GetComponent<QiandaoItem>());
        }
        grid.Reposition();

        int id = Role.Instance.getServerVarInt(Common.qiandaoState);
        // -1 marks an unset variable here, so a new player starts at day 1.
        if (id == -1)
        {
            Role.Instance.setServerVarInt(Common.qiandaoState, 1);
        }
        UpdateqiandaoTime();
    }

    public void UpdateqiandaoTime()
    {
        if (mBind)
        {
            int qiandaotime = Role.Instance.getServerVarInt(Common.qiandaoTime);
            int time = GameTime.Instance.GetTime();
            if (qiandaotime == -1)
            {

            }
            else
            {
                // A claim on Monday stores Monday 00:00, so the streak breaks from Wednesday
                // 00:00, 172800 seconds later.
                if ((time - qiandaotime) >= 2 * 24 * 60 * 60)
                {
                    Role.Instance.setServerVarInt(Common.qiandaoState, 1);
                    Role.Instance.UpdateServerVar(new CallBack0_Arg1<bool>(Common.Back));
                    Debug.Log("连续签到中断");
                }
                else
                {
                    Debug.Log("连续签到状态中");
                }
            }

            Debug.Log("领取id" + Role.Instance.getServerVarInt(Common.qiandaoState) + "时间" + (time - qiandaotime));
            int differencetime = time - qiandaotime;
            int qiandaoid = Role.Instance.getServerVarInt(Common.qiandaoState);
            // From one second past the next midnight, or when there is no claim yet, the current
            // day's item gets the claim callback.
            if (differencetime > (24 * 60 * 60) || qiandaotime == -1)
            {
                foreach (QiandaoItem qiandaoitem in qiandaoItemlist)
                {
                    if (qiandaoitem.qiandao.getId() == qiandaoid )
                    {
                        qiandaoitem.Set(true, true);
                        qiandaoitem.Init_CallBack(new CallBack0_Arg1<Qiandao>(getQiandao));
                    }
                    else if (qiandaoitem.qiandao.getId() >qiandaoid )
                    {
                        qiandaoitem.Set(false, true);
                    }
                    else
                    {
                        qiandaoitem.Set(false, false);
                    }
                }
            }
            else
            {
                // Already claimed today: the last claimed day is the one before qiandaoid, and day
                // 1 wraps back to 7.
                int shangyici = qiandaoid - 1;
                if (shangyici == 0)
                {
                    shangyici = 7;
                }
                foreach (QiandaoItem qiandaoitem in qiandaoItemlist)
                {
                    if (qiandaoitem.qiandao.getId() == shangyici)
                    {
                        qiandaoitem.Set(true, false);
                    }
                    else if (qiandaoitem.qiandao.getId() < shangyici)
                    {
                        qiandaoitem.Set(false, false);
                    }
                    else
                    {
                        qiandaoitem.Set(false, true);
                    }
                }
            }
        }
    }

    void OnFanbei()
    {
        Debug.Log("翻倍");
    }

    public override void RefreshData()
    {
    
    }

    void getQiandao(Qiandao qiandao)
    {
        // Claiming day 7 restarts the cycle at day 1; any other day sets the next day.
        if (qiandao.getId() == 7)
        {
            Role.Instance.setServerVarInt(Common.qiandaoState, 1);
        }
        else
        {
            Role.Instance.setServerVarInt(Common.qiandaoState, qiandao.getId() + 1);
        }
        Role.Instance.UpdateServerVar(new CallBack0_Arg1<bool>(Common.Back));
        int time = GameTime.Instance.GetTime();
        System.DateTime nowtime = Common.ToLocalTime(System.Convert.ToInt64(time));
        // Subtracts the time of day, so a claim at 15:30:20 stores the time minus 55820, the start
        // of that local day; UpdateqiandaoTime then counts days from midnight.
        int lingqutime = time - nowtime.Hour * 3600 - nowtime.Minute * 60 - nowtime.Second;
        Role.Instance.setServerVarInt(Common.qiandaoTime, lingqutime);
        Role.Instance.UpdateServerVar(new CallBack0_Arg1<bool>(Common.Back));
    }
}
