using UnityEngine;

/// <summary>
/// Top-right stage panel: shows small-stage progress while looping, or the boss button once the
/// last small stage is reached or a boss challenge is running.
/// </summary>
public class TopRightContrl : UIBase
{
    private CheckpointProperty mGuanKa;

    protected override void OnStart()
    {
        Refresh();
        // Subscribed after the first Refresh, so mGuanKa must already be set through setCheckPoit
        // before Start runs.
        mGuanKa.SelfPropEvent += Refresh;
        mBind.getUI<UIButton>(1).GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(this, "OnTiaoZhan"));
    }


    public void setCheckPoit(CheckpointProperty pro)
    {
        mGuanKa = pro;
        // mBind is only assigned in UIBase.Start; calls made earlier keep the value and let
        // OnStart draw it.
        if (mBind)
        {
            Refresh();
        }
    }

    public void OnTiaoZhan()
    {
        Debug.Log("OnTiaoZhan");
        // In challenge mode the button retreats from a boss fight to the farming loop (at an ordinary
        // stage it leaves the state as it is); in the loop it shows the boss banner and goes back to
        // challenging the boss.
        if (mGuanKa.State == CheckpointProperty.TYPE.TYPE_CHONGGUAN)
        {
            if (mGuanKa.IsBoss())
            {
                mGuanKa.State = CheckpointProperty.TYPE.TYPE_XUNHUAN;
            }
        }
        else
        {
            ZhujiemianUI.Instance.SHowBossNameAnim();
            mGuanKa.State = CheckpointProperty.TYPE.TYPE_CHONGGUAN;
        }
    }


    void Refresh()
    {
        if (mGuanKa.State == CheckpointProperty.TYPE.TYPE_XUNHUAN)
        {
            // Example: with GuanKaScale 10, progress shows "3/10" until the current small stage
            // equals 10, then sprite 4 appears.
            if (mGuanKa.mCurSmallGuanKa == mGuanKa.GuanKaScale)
            {
                showBoss(4);
            }
            else
            {
                ShowGuanKa(mGuanKa.mCurSmallGuanKa, mGuanKa.GuanKaScale);
            }
        }
        else
        {
            showBoss(3);
        }
    }

    public void showBoss(int t)
    {
        if (mBind)
        {
            mBind.getUI<UISprite>(0).gameObject.SetActive(false);
            mBind.getUI<UIButton>(1).gameObject.SetActive(true);
            mBind.getUI<UISprite>(3).gameObject.SetActive(t == 3);
            mBind.getUI<UISprite>(4).gameObject.SetActive( t == 4);
            // The button's tween follows whichever of sprites 3 or 4 is visible, so t must be 3 or
            // 4.
            mBind.getUI<UIButton>(1).tweenTarget = mBind.getUI<UISprite>(t).gameObject;
        }
    }

    public void ShowGuanKa(int smallGuanKa, int guanKaScale)
    {
        if (mBind)
        {
            mBind.getUI<UISprite>(0).gameObject.SetActive(true);
            mBind.getUI<UIButton>(1).gameObject.SetActive(false);
            mBind.getUI<UILabel>(2).text = smallGuanKa.ToString() + "/" + guanKaScale.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
