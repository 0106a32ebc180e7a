/*
 * One sign-in day cell: it shows the Qiandao's icon, count and day number, and Set toggles a
 * marker sprite and greys the day label. OnLingqu does anything only while a callback is set. It
 * then runs the callback, grants the reward, shows lianxujianglibuchangUI for this day, marks the
 * cell and clears the callback so this cell cannot claim again.
 */
using UnityEngine;

public class QiandaoItem : UIBase {
    public Qiandao qiandao;
    private UITexture texture;
    private UILabel qiandao_numlabel;
    private UILabel day_label;
    private CallBack0_Arg1<Qiandao> callback;
    public UISprite sprite;

    public bool boolShow_sprite;
    public bool boolShow_color;

    private lianxujianglibuchangUI ui;
    protected override void OnStart()
    {
        texture = mBind.getUI<UITexture>(0);
        qiandao_numlabel = mBind.getUI<UILabel>(1);
        day_label = mBind.getUI<UILabel>(2);
        sprite = mBind.getUI<UISprite>(3);
        // qiandao is read here without a null check, so Init must come before OnStart.
        texture.mainTexture = Resources.Load("Shop/" + qiandao.getIcon()) as Texture;
        qiandao_numlabel.text = "X" + qiandao.getNum().ToString();
        day_label.text = qiandao.getId().ToString() + "天";
        RefreshData();
    }

    public void Init_CallBack(CallBack0_Arg1<Qiandao> callback)
    {
        this.callback = callback;
    }

    public void Set(bool boolshow_sprite, bool boolshow_color)
    {
        boolShow_sprite = boolshow_sprite;
        boolShow_color = boolshow_color;
        RefreshData();
    }

    public override void RefreshData()
    {
        if (mBind)
        {
            sprite.enabled = boolShow_sprite;
            if (!boolShow_color)
            {
                // The day label turns grey, about 186/255 per channel, when boolShow_color is
                // false, and white otherwise.
                day_label.color = new Color(0.7294118f, 0.7294118f, 0.7294118f);
            }
            else
            {
                day_label.color = new Color(1, 1, 1);
            }
        }
    }

    public void Init(Qiandao qiandao)
    {
        this.qiandao = qiandao;
    }

    private void OnLingqu()
    {
        if (callback != null)
        {
            callback.excute(qiandao);
            int id = qiandao.getQiandao_proid();
            // Reward IDs 100 and 101 are currencies added to Zhuanshi and ShengWuMoney; any other
            // ID is treated as a prop ID.
            if (id == 100)
            {
                Role.Instance.Zhuanshi += qiandao.getNum();
                Debug.Log("增加钻石");
            }
            else if (id == 101)
            {
                Role.Instance.ShengWuMoney += qiandao.getNum();
                Debug.Log("增加圣物");
            }
            else
            {
                Role.Instance.AddmPropByNum(qiandao.getQiandao_proid(), qiandao.getNum());
                Debug.Log("增加道具");
            }
                if (ui == null)
                {
                    ui = MainUIGameObjectManage.Instance.ShowUI<lianxujianglibuchangUI>(lianxujianglibuchangUI.uiname);
                }

                ui.gameObject.SetActive(true);
                ui.Init(qiandao);
                // Marks the cell as claimed: marker shown, day label greyed, and the main UI's
                // sign flag cleared.
                Set(true, false);
                ZhujiemianUI.Instance.SetSign(false);
                this.callback = null;
        }

    }

}
