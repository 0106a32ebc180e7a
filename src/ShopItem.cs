/*
 * Shows one shop prop with its icon, name, description, price or owned count, and a button whose
 * sprite tracks whether it can act. A click uses an owned copy when the count is neither -1 nor 0.
 * Otherwise it buys the prop with diamonds through message 8006, guarded by a 20-second timeout,
 * or, with too few diamonds, through SDK payment, which adds one copy on success. A prop in effect
 * shows a countdown that OnTimer redraws once a second by re-registering itself on the row's
 * GameTimer. Prop 8 instead shows a remaining count driven by BaoxiangEvent, and returns to the
 * normal button when that count reaches 0.
 */
using UnityEngine;
using System.Collections;
using System;
public class ShopItem : UIBase
{
    /// <summary>
    /// Grap selects the grey sprite and Green the active one; ChangeButton chooses between them.
    /// </summary>
    private enum ButtonState
    {
        Grap,
        Green
    }
    private ButtonState state;

    private UITexture daojutexture;

    private UILabel daoju_name;

    private UILabel daoju_shuoming;

    private UILabel daoju_monery;

    private UISprite zhuanshi_sprite;

    private UILabel label;

    private Prop prop;

    private int needzhuanshil;

    private BigNumber getMoneryOrSHengwu;

    private GameTimerData timerData;

    GameTimer mTimer = new GameTimer();

    private bool isBuyBack = true;

    /// <summary>
    /// Caches the diamond cost and wraps the reward in a BigNumber; must run before OnStart.
    /// </summary>
    public void Init(Prop prop)
    {
        this.prop = prop;
        needzhuanshil = this.prop.getNeed();

        getMoneryOrSHengwu = new BigNumber(this.prop.getGet());       

    }
    protected override void OnStart()
    {
        // Any change to props or diamonds re-evaluates the button.
        Role.Instance.PropDicEvent += ChangeButton;
        Role.Instance.ZuanshiEvent += ChangeButton;

        // Prop 4's description embeds a money value from the level progress, so it is reformatted
        // whenever that value changes.
        if (prop.getId()==4)
        {
            ZhujiemianUI.Instance.mGuanKaPro.curEvent += UpdateMoneryById4;
        }
        daojutexture = mBind.getUI<UITexture>(0);
        daoju_name = mBind.getUI<UILabel>(1);
        daoju_shuoming = mBind.getUI<UILabel>(2);
        daoju_monery = mBind.getUI<UILabel>(3);
        zhuanshi_sprite = mBind.getUI<UISprite>(4);
        label = mBind.getUI<UILabel>(5);

        // Props that are not ordinary hide the diamond icon and the price label.
        if (prop.proptype != Prop.PropType.PutongProp)
        {
            mBind.getUI<UISprite>(4).enabled = false;
            mBind.getUI<UILabel>(3).enabled = false;
        }

        prop.setShopItem(this);

        // A prop already in effect resumes its countdown at once.
        if (prop.IsUse)
        {
            OnTimer();
        }

        RefreshData();

        // While BaoxiangguaiNum is above 0, prop 8 swaps the prop and diamond handlers for
        // BaoxiangEvent, so its button shows the remaining count instead of a price. The plain
        // assignment replaces any handler already on that event.
        if (Role.Instance.BaoxiangguaiNum > 0 && prop.getId() == 8)
        {
            Role.Instance.PropDicEvent -= ChangeButton;
            Role.Instance.ZuanshiEvent -= ChangeButton;
            Role.Instance.BaoxiangEvent = this.SpacelButtonBg;
            SpacelButtonBg();
        }
        else //其他的或者剩余大于0就启动
        {
            ChangeButton();
        }
    }
    void OnBuy()
    {
        if (prop.IsUse)//如果没有使用时才能点击
        {
            return;
        }

        // Both -1 and 0 mean no copy is owned; otherwise one copy is spent and its effect starts.
        if (Role.Instance.getmProVarInt(prop.getId()) == -1 || Role.Instance.getmProVarInt(prop.getId()) == 0)
        {
            if (Role.Instance.Zhuanshi >= needzhuanshil&&isBuyBack)
            {
                SendMsg();

            }
            else
            {
                // The SDK callback only adds a copy to the inventory; using it takes another
                // click.
                SDK.SDKPay(prop.getbillingId(), new CallBack0_Arg1<bool>(PropbuyBack));
            }

        }
        else
        {
            Role.Instance.AddmPropByNum(prop.getId(), -1);

            prop.OnsetEffect(true);

            // A zero delay makes OnTimer run on the next Update rather than inside this click.
            mTimer.register(0, new CallBack0(OnTimer));
            //进入计时
        }

    }

    private void PropbuyBack(bool istrue)
    {
        if (istrue)
        {
            Role.Instance.AddmPropByNum(prop.getId(), 1);
			Debug.Log("直接给你道具");
        }
    }

    private void SendMsg()
    {
		ArrayList msg = new ArrayList();
        // Sends the diamond balance after paying, not the price itself.
        msg.Add(Role.Instance.Zhuanshi - needzhuanshil);
        msg.Add(prop.getId());

        GNetWork.Instance.sendMsg(8006, msg, new CallBack0_Arg2<object, int>(OnBuyBack));

       
        // If this entry fires before a reply arrives, the network is disconnected.
        timerData = mTimer.register(20, new CallBack0(OnBuyTimeOut));
    }

    private void OnBuyTimeOut()
    {
//关闭网络
        GNetWork.Instance.DisConnect();

        timerData = null;

        isBuyBack = true;
    }
    private void OnBuyBack(object msg, int backID)
    {
        // A reply cancels the pending timeout, and GameTimer removes the entry on its next update.
        if (timerData != null)
        {
            timerData.setEnable(false);
            timerData = null;
        }
        isBuyBack = true;
        if (Convert.ToBoolean(msg))
        {
            Role.Instance.Zhuanshi -= needzhuanshil;
            // Only reward type 4 acts here; types 1 to 3 and any other value change nothing beyond
            // the diamond deduction.
            switch (prop.getGetID())
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
					prop.OnsetEffect(true);

                    // Prop 8 switches to the remaining-count display instead of starting a
                    // countdown.
                    if (prop.getId()==8)
                    {
                         Role.Instance.BaoxiangEvent = this.SpacelButtonBg;

                       

                        Role.Instance.PropDicEvent -= ChangeButton;
                        Role.Instance.ZuanshiEvent -= ChangeButton;

                        SpacelButtonBg();

                    }
                    else
                    {
                        mTimer.register(0, new CallBack0(OnTimer));
                    }
                    break;            

            }
        }
        else
        {
            Debug.Log("购买失败");
        }
    }

    /// <summary>
    /// Reschedules itself one second ahead each time while the effect lasts, so the label ticks
    /// down once a second.
    /// </summary>
    public void OnTimer()
    {
        if (mBind)
        {
            // A Resurgencetime of 0 means the prop has no duration, so it is released at once.
            if (prop.Resurgencetime == 0f)
            {
                label.text = "使用增强道具";
                prop.IsUse = false;

                ChangeButton();
            }
            else
            {
                if (prop.Runtimediff() <= prop.Resurgencetime)
                {
                    mBind.getUI<UISprite>(6).spriteName = "shengjianniu1";

                    // The remaining seconds become a TimeSpan with days folded into hours; for
                    // example, 90061 seconds is 1 day 1:01:01 and shows as 25:01:01.
                    TimeSpan runtimediff = new TimeSpan(0, 0, Convert.ToInt32(prop.Resurgencetime - prop.Runtimediff()));

                    label.text = string.Format("{0:00}:{1:00}:{2:00}", runtimediff.Days * 24 + runtimediff.Hours, runtimediff.Minutes, runtimediff.Seconds);

                    mTimer.register(1, new CallBack0(OnTimer));
                }
                else
                {
                    label.text = "使用增强道具";
                    ChangeButton();
                }
            }
        }

    }
    // Update is called once per frame
    void Update()
    {
        mTimer.update(Time.deltaTime);
    }

    public override void RefreshData()//初始化并各种显示
    {
        if (mBind)
        {
            daojutexture.mainTexture = Resources.Load("Shop/" + prop.getIcon()) as Texture;
            daoju_name.text = prop.getName();
            if (prop.getId() == 4)
            {
                // The description is a format string whose {0} is filled with the value from
                // getLevelby20Monery().
                daoju_shuoming.text = string.Format(prop.getDec(), ZhujiemianUI.Instance.mGuanKaPro.getLevelby20Monery().ToString());
            }
            else
            {
                daoju_shuoming.text = prop.getDec();
            }
        }
    }

    /// <summary>
    /// 属性更变时UI显示也会更替   属于ZhujiemianUI里的钱更变这里的道具说明也会跟着 如果这个道具被使用了就会刷新
    /// </summary>
    public void UpdateMoneryById4()
    {
        daoju_shuoming.text = string.Format(prop.getDec(), ZhujiemianUI.Instance.mGuanKaPro.getLevelby20Monery().ToString());
    }

    /// <summary>
    /// Grey while the prop is in effect; green when diamonds cover the price or a copy is owned;
    /// grey otherwise.
    /// </summary>
    private void ChangeButton()
    {
        if (prop.IsUse)
        {
            state = ButtonState.Grap;
        }
        else
        {
            if (Role.Instance.Zhuanshi >= needzhuanshil || Role.Instance.getmProVarInt(prop.getId()) > 0)
            {
                state = ButtonState.Green;
            }
            else
            {
                state = ButtonState.Grap;
            }
        }

        // The price label shows the owned count when there is one, and the diamond cost otherwise.
        if (Role.Instance.getmProVarInt(prop.getId()) > 0)
        {
            daoju_monery.text = string.Format("剩余："+"{0}", Role.Instance.getmProVarInt(prop.getId()));
        }
        else
        {
            daoju_monery.text =prop.getNeed().ToString();
        }        

        switch (state)
        {
            case ButtonState.Grap:
                mBind.getUI<UISprite>(6).spriteName = "shengjianniu1";
                break;
            case ButtonState.Green:
                mBind.getUI<UISprite>(6).spriteName = "shangdiananniu";
                break;

        }
    }

    /// <summary>
    /// Shows prop 8's remaining count out of 50 with a grey button. At 0 it detaches itself from
    /// BaoxiangEvent, re-subscribes the prop and diamond handlers, releases the prop and redraws
    /// the normal button.
    /// </summary>
    void SpacelButtonBg()
    {
        daoju_monery.text = string.Format("剩余({0}/50)", Role.Instance.BaoxiangguaiNum);
        mBind.getUI<UISprite>(6).spriteName = "shengjianniu1";
        if (Role.Instance.BaoxiangguaiNum == 0)
        {
            Role.Instance.BaoxiangEvent = null;
            Role.Instance.PropDicEvent += ChangeButton;
            Role.Instance.ZuanshiEvent += ChangeButton;

            prop.IsUse = false;
            ChangeButton();
        }
    }
}
