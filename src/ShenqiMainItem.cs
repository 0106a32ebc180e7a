/*
 * Manages the artifact list panel. At start it builds one ShenqiItem row per artifact the role
 * owns, each cloned from the template bound at object index 0. Its button buys the next artifact
 * by sending message 8007 with the current money and the price from getNextShengWuMoney(). The
 * reply is an artifact ID; a nonzero ID moves the matching entry from mRemaindShengWu into
 * mShengWu and adds a row for it. A 5-second timeout entry refuses repeat clicks until a reply
 * arrives, and disconnects the network if none does.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ShenqiMainItem : UIBase
{

    static private ShenqiMainItem instance;

    static public ShenqiMainItem Instance
    {
        get { return instance; }
    }

    private GameObject shenqiobj;

    private UIGrid shenqi_grid;

    private UILabel lable_shuoming;

    private UILabel lable_nextMonery;

    private GameTimerData timerData;

    GameTimer mTimer = new GameTimer();

    private bool isBuyBack = true;

    public void Init()
    {

    }

    //点击购买下一个神器
    void OnClick()
    {
        // Refuses the purchase locally when the money is below the next price, before anything is
        // sent.
        Debug.Log("点击购买下一个神器");
        if (Role.Instance.ShengWuMoney < Role.Instance.getNextShengWuMoney())
        {
            Debug.Log("圣物不够");
            return;
        }

        if (timerData == null)
        {

            ArrayList msg = new ArrayList();
            msg.Add(Role.Instance.ShengWuMoney);
            msg.Add(Role.Instance.getNextShengWuMoney());
           
            GNetWork.Instance.sendMsg(8007, msg, new CallBack0_Arg2<object, int>(OnBuyBack));
            // While timerData is set, further clicks only log. If this entry fires before a reply,
            // the network is disconnected.
            timerData = mTimer.register(5, new CallBack0(OnBuyTimeOut));

        }
        else
        {
            Debug.Log("不能再购买，数据还没返回");

        }
    }
    private void OnBuyTimeOut()
    {
        GNetWork.Instance.DisConnect();

        timerData = null;

        isBuyBack = true;
    }
    private void OnBuyBack(object msg, int backID)
    {
        isBuyBack = true;
        if (timerData != null)
        {
            timerData.setEnable(false);
            timerData = null;
        }
        // Zero marks a failed purchase; any other value is the ID of the bought artifact.
        int id = Convert.ToInt32(msg);
        if (id == 0)
        {
            Debug.Log("购买出错");
            return;
        }
        else
        {
            Role.Instance.ShengWuMoney -= Role.Instance.getNextShengWuMoney();

            GameObject shenqiUI = Instantiate(shenqiobj) as GameObject;

            shenqiUI.SetActive(true);

            shenqiUI.transform.parent = shenqi_grid.transform;

            ShenqiItem shenqi = shenqiUI.AddComponent<ShenqiItem>();

            // The entry is removed from mRemaindShengWu inside the foreach, and break follows at
            // once, so the enumerator is never advanced after the change.
            foreach (Dictionary<string, string> d in Role.Instance.mRemaindShengWu)
            {
                if (int.Parse(d["ID"]) == id)
                {

                    ShengWu shengwu = new ShengWu(d);
                    // The new artifact's CurrentShengwu starts at the price it was bought for.
                    shengwu.CurrentShengwu = Role.Instance.getNextShengWuMoney();
                    
                    Role.Instance.mShengWu.Add(shengwu);
                    ///从圣物池子删除这个
                    Role.Instance.mRemaindShengWu.Remove(d);
                    shenqi.init(shengwu);
                    break;
                }
            }

            AchievementData1.Instance.ShenqiCount += new BigNumber(1);

            shenqi_grid.Reposition();

            RefreshData();

            BaseProperty.changeGlobalfPro();
        }
    }

    /// <summary>
    /// Adds a row for an artifact obtained elsewhere; unlike CreateShengwu, it also counts the
    /// artifact toward the achievement and refreshes the price labels.
    /// </summary>
    public void AddShengwuobj(ShengWu shengwu)
    {
        GameObject shenqiUI = Instantiate(shenqiobj) as GameObject;

        shenqiUI.SetActive(true);

        shenqiUI.transform.parent = shenqi_grid.transform;

        ShenqiItem shenqi = shenqiUI.AddComponent<ShenqiItem>();
        AchievementData1.Instance.ShenqiCount += new BigNumber(1);
        shenqi.init(shengwu);
        shenqi_grid.Reposition();

        RefreshData();
        BaseProperty.changeGlobalfPro();
    }

    //创建对象设置文本
    public void CreateShengwu(ShengWu shengwu)

    {

        GameObject shenqiUI = Instantiate(shenqiobj) as GameObject;

        shenqiUI.SetActive(true);

        shenqiUI.transform.parent = shenqi_grid.transform;

        ShenqiItem shenqi = shenqiUI.AddComponent<ShenqiItem>();


        // A null argument charges the next price and takes an artifact from getOneShengWu(); a
        // non-null one is shown as is, with no charge.
        if (shengwu == null)
        {
            Role.Instance.ShengWuMoney -= Role.Instance.getNextShengWuMoney();
            shenqi.init(Role.Instance.getOneShengWu());
        }
        else
        {
            shenqi.init(shengwu);
        }
        shenqi_grid.Reposition();
    }



    protected override void OnStart()
    {
        // Set here, so Instance stays null until a panel has started. The template object is bound
        // before the loop below clones rows from it.
        instance = this;
        lable_shuoming = mBind.getUI<UILabel>(1);

        lable_nextMonery = mBind.getUI<UILabel>(2);

        shenqi_grid = mBind.getUI<UIGrid>(3);

        shenqiobj = mBind.getObject<GameObject>(0);

        for (int i = 0; i < Role.Instance.mShengWu.Count; i++)
        {
            CreateShengwu(Role.Instance.mShengWu[i]);
        }

        RefreshData();
    }

    // Update is called once per frame
    void Update()
    {
        mTimer.update(Time.deltaTime);
        //更具金币多少改变按钮显示
        if (Role.Instance.ShengWuMoney < Role.Instance.getNextShengWuMoney())
        {
            // Greys the buy button whenever the money is below the next price, re-checked every
            // frame.
            mBind.getUI<UISprite>(4).color = new Color(0.3f, 0.3f, 0.3f);
        }
        else
        {
            mBind.getUI<UISprite>(4).color = new Color(1f, 1f, 1f);

        }
    }

    public override void RefreshData()
    {
        lable_nextMonery.text = Role.Instance.getNextShengWuMoney().ToString();

        // A next price of 0 is treated as the pool being empty.
        if (Role.Instance.getNextShengWuMoney()==0)
        {
            lable_shuoming.text="神器已购买完毕";
			lable_nextMonery.text="0";
            Debug.Log("没有神器了");
		}else{

			lable_shuoming.text="购买下一件神器";
            lable_nextMonery.text = Role.Instance.getNextShengWuMoney().ToString();
	
		}
    }
}
