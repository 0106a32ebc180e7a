/*
 * Entry screen for a competition: it lists the 11 reward tiers from the competition config and
 * counts down, once per second, to 23:59:59 of the current GameTime day. OnJoin opens the
 * transformation confirm window and closes this one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CanJiaBiSaiUI : UIBase
{
    public static readonly string uiname = "canjiabisaibisaijiemian";
    protected override void OnStart()
    {
        base.OnStart();
        List < Dictionary<string, string>> data = GameConfig.Instance.getBiSaiData();
        for (int counts = 0; counts < 11; counts++)
        {
            UILabel label = mBind.getUI<UILabel>(counts);
            label.transform.GetChild(0).GetComponent<UILabel>().text = "0" ;
            label.transform.GetChild(1).GetComponent<UILabel>().text = getJianLi(data[counts]["get"]).ToString();
        }
        OnTimer();
    }

    void OnTimer()
    {
        System.DateTime time = GameTime.Instance.Now;
        System.DateTime timeEnd = new System.DateTime(time.Year, time.Month, time.Day, 23, 59, 59);
        // At 22:00:00 this is 7199 seconds, shown as 01:59:59.
        int leftSeconds = System.Convert.ToInt32((timeEnd.Ticks - time.Ticks) / System.TimeSpan.TicksPerSecond);
        mBind.getUI<UILabel>(11).text = string.Format("{0:D2}:{1:D2}:{2:D2}",leftSeconds/3600,leftSeconds%3600/60,leftSeconds%60);
        // Each tick registers the next one, so the countdown stops at zero; the timers run only
        // through Update.
        if (leftSeconds > 0)
        {
            mTimer.register(1, new CallBack0(OnTimer));
        }
        else
        {
        
        }
    }

    /// <summary>
    /// Reads the integer after the first colon of a "get" value.
    /// </summary>
    int getJianLi(string str)
    {
        string[] sh = str.Split(':');
        return int.Parse(sh[1]);
    }

    public void OnJoin()
    {
        MainUIGameObjectManage.Instance.ShowUI<BiSaiTuiBianUI>(BiSaiTuiBianUI.uiname);
        OnClose();
    }

    void Update() 
    {
        mTimer.update(Time.deltaTime);
    }
    GameTimer mTimer = new GameTimer();
}
