/*
 * Shows the estimated rewards of a competition transformation. On confirm, it sends message 8011
 * with the current big stage, guarded by a five-second timeout that disconnects the network if no
 * reply arrives. A reply stores the new "bisai" list, calls ZhujiemianUI.TuiBian and closes the
 * window.
 */
using UnityEngine;
using System.Collections;

public class BiSaiTuiBianUI : UIBase 
{
    public static readonly string uiname = "bisaituibianTIPS";

    protected override void OnStart()
    {
        base.OnStart();
        mBind.getUI<UILabel>(0).text = "主角";
        mBind.getUI<UILabel>(1).text = "LV:[3fd5fb]" + Role.Instance.Level + "[-]";
        mBind.getUI<UILabel>(2).text = string.Empty;
        int herolv = 0;
        foreach (Hero hero in Role.Instance.mHeroList)
        {
            herolv += hero.Level;
        }

        EffectProperty ep = Role.Instance.getAllEffectProperty();
        // Total hero level 500 with a power bonus of 200 gives floor(1.5 × 1.2) = 1.
        int jinbi = Mathf.FloorToInt((1f + herolv / 1000f) * (1f + ep.mPro[(int)EffectPropertyType.MaxHP_Pro_AddPower] / 1000f));
        
        int shenqi = 0;
        if (ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa > 75)
        {
            // Every full 15 stages past 75 adds one step. Stage 106 gives n = 2 and a triangular
            // base of 3 before the power bonus.
            int n = (ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa - 75) / 15;
            shenqi = Mathf.FloorToInt((1 + n) * n / 2 * (1f + ep.mPro[(int)EffectPropertyType.MaxHP_Pro_AddPower] / 1000f));
        }



        mBind.getUI<UILabel>(3).text = shenqi.ToString();
        mBind.getUI<UILabel>(4).text = (shenqi + jinbi).ToString();

        mBind.getUI<UILabel>(5).text = jinbi.ToString();
        // Label 6 shows double the combined total.
        mBind.getUI<UILabel>(6).text = (shenqi + jinbi + (shenqi + jinbi)).ToString();
    }

    public void OnOK()
    {
        // While a timer is pending, further sends are blocked until the reply or the timeout
        // clears it.
        if (timerData == null)
        {
            GNetWork.Instance.sendMsg(8011,ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa, new CallBack0_Arg2<object, int>(TuiBianBack));
            timerData = mTimer.register(5, new CallBack0(OnTuiBianTimeOut));
        }
    }

    void OnTuiBianTimeOut()
    { 
		GNetWork.Instance.DisConnect();
        timerData = null;
    }

    /// <summary>
    /// mTimer advances only here, by Time.deltaTime, so the timeout counts seconds only while this
    /// component updates.
    /// </summary>
    void Update()
    {
        mTimer.update(Time.deltaTime);
    }

    void TuiBianBack(object msg,int backID)
    {
        if (timerData != null)
        {
            timerData.setEnable(false);
            timerData = null;
        }
        ArrayList arr = msg as ArrayList;
        if (arr != null)
        {
            ZhujiemianUI.Instance.mData["bisai"] = arr;
            ZhujiemianUI.Instance.TuiBian();
            OnClose();
        }
    }

    public void OnNo()
    {
        
        OnClose();
    }

    GameTimerData timerData;
    GameTimer mTimer = new GameTimer();
}
