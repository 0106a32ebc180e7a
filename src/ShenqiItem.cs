/*
 * Shows one artifact row with its name, two effect texts, level and next upgrade cost. It upgrades
 * the artifact by sending message 8008 with the current money, artifact ID and cost. A 20-second
 * GameTimer entry guards the request: while the entry exists, further clicks are refused; a reply
 * cancels it; and if it fires first, the network is disconnected. A successful reply deducts the
 * cost locally, raises the level and plays an effect. The row also redraws whenever the artifact's
 * LevelEvent is raised.
 */
using UnityEngine;
using System;
using System.Collections;

public class ShenqiItem : UIBase
{

    private ShengWu shengwu;

    private UILabel shengwu_name;

    private UILabel shengwuxiaoguo1;

    private UILabel shengwuxiaoguo2;

    private UITexture shengwu_touxiang;

    private UILabel shengwu_level;

    private UILabel shengwu_nextmonery;

    private UISprite bg1;

    private UILabel shuoming;

    private GameTimerData timerData;

    GameTimer mTimer = new GameTimer();

    /// <summary>
    /// Must run before OnStart, which subscribes to this artifact and reads from it.
    /// </summary>
    public void init(ShengWu shengwu)
    {
        this.shengwu = shengwu;

    }

    // Use this for initialization
    protected override void OnStart()
    {

        shengwu_touxiang = mBind.getUI<UITexture>(0);
        shengwu_name = mBind.getUI<UILabel>(1);
        shengwuxiaoguo1 = mBind.getUI<UILabel>(2);
        shengwuxiaoguo2 = mBind.getUI<UILabel>(3);
        shengwu_level = mBind.getUI<UILabel>(4);
        shengwu_nextmonery = mBind.getUI<UILabel>(5);
        bg1 = mBind.getUI<UISprite>(6);
        shuoming = mBind.getUI<UILabel>(7);

        shengwu.LevelEvent += RefreshData;

        Debug.Log(shengwu.getIcon());

        shengwu_touxiang.mainTexture = Resources.Load("Artifact/" + shengwu.getIcon()) as Texture;

        RefreshData();

        base.OnStart();
    }

    void Update()
    {
        // Ticks this row's own timer so the request timeout can fire.
        mTimer.update(Time.deltaTime);
        BgUpdate();
    }


    private void BgUpdate()
    {
        //如果或者给予升级的条件不够了也会提示按钮
        if (shengwu == null || Role.Instance.ShengWuMoney < shengwu.getShengWu() || shengwu.IsLevelMax())
        {
            bg1.enabled = true;
        }
        else
        {
            bg1.enabled = false;
        }
    }

    void OnClick1()
    {
        //普通升级
        if (shengwu.IsLevelMax())
        {
            return;
        }

        if (Role.Instance.ShengWuMoney < shengwu.getShengWu())
        {
            return;
        }

        // timerData doubles as the in-flight flag: it is set when the request goes out and cleared
        // on a reply or a timeout.
        if (timerData == null)
        {
            ArrayList msg = new ArrayList();
            msg.Add(Role.Instance.ShengWuMoney);
            msg.Add(shengwu.ID);//圣物ID
            msg.Add(shengwu.getShengWu());
            GNetWork.Instance.sendMsg(8008, msg, new CallBack0_Arg2<object, int>(OnBuyBack));
            timerData = mTimer.register(20, new CallBack0(OnBuyTimeOut));
        }
        else
        {
            Debug.Log("不能再购买，数据还没返回");
        }
    }


    private void OnBuyTimeOut()
    {
        GNetWork.Instance.DisConnect();
        // Clearing the field allows a new upgrade click; the fired entry has already returned
        // true, so GameTimer removes it.
        timerData = null;
    }
    private void OnBuyBack(object msg, int backID)
    {
        if (Convert.ToBoolean(msg))
        {//表示升级成功
            // setEnable(false) stops the pending timeout from firing, and GameTimer drops the
            // entry on its next update.
            if (timerData != null)
            {
                timerData.setEnable(false);
                timerData = null;
            }

            // getShengWu() is read before Level++, so money and CurrentShengwu change by the cost
            // of the level being bought.
            Role.Instance.ShengWuMoney -= shengwu.getShengWu();

            shengwu.CurrentShengwu += shengwu.getShengWu();

         

            shengwu.Level++;

            Common.CreateUIEffect(Common.SkillEffect, "UI_shenji_texiao", shengwu_touxiang.transform);

            if (shengwu.IsLevelMax())
            {
                shuoming.text = "达到上限等级";
                shengwu_nextmonery.text = "0";
            }
        }
        else
        {//升级失败
            if (timerData != null)
            {
                timerData.setEnable(false);
                timerData = null;
            }
            Debug.Log("升级失败");
        }
    }
    void OnClick()
    {
        ShenqiTipsUI ui = MainUIGameObjectManage.Instance.ShowUI<ShenqiTipsUI>(ShenqiTipsUI.uiname);
      

        // Passes this row's GameObject so the tips window can refer back to the row.
        ui.GetComponent<ShenqiTipsUI>().Init(shengwu, base.gameObject);//注意this 自己

    }


    public override void RefreshData()
    {
        if (mBind)
        {
            shengwu_name.text = shengwu.getName();
            shengwuxiaoguo1.text = shengwu.getProDec1();
            shengwuxiaoguo2.text = shengwu.getProDec2();
            shengwu_level.text = "LV:[3fd5fb]" + shengwu.Level + "[-]";
			shengwu_nextmonery.text = new BigNumber(shengwu.getShengWu()).ToString();
            ZhujiemianUI.Instance.SetUIScrollView();

            if (shengwu.IsLevelMax())
            {
                shuoming.text = "达到上限等级";
                shengwu_nextmonery.text = "0";
            }
        }
    }
}
