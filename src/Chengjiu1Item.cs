/*
 * Renders one Achievement1 row. Init takes the achievement and a callback. OnStart binds the
 * labels and icon texture, subscribes RefreshData and OnClick to the achievement's adEvent, and
 * draws once. RefreshData compares the progress stored in AchievementData1 with the goal for the
 * current State to toggle marker objects, then fills stars through getStart. OnClick passes the
 * achievement to the callback, and OnDestroy removes both handlers.
 */
using UnityEngine;

public class Chengjiu1Item : UIBase {

    private Achievement1 ac1;
    private UILabel mubiaomiaosu_label;
    private UILabel jindu_label;

    private CallBack0_Arg1<Achievement1> fun;
    private UITexture texture;

    protected override void  OnStart()
    {
        mubiaomiaosu_label = mBind.getUI<UILabel>(0);
        jindu_label = mBind.getUI<UILabel>(1);
        texture = mBind.getUI<UITexture>(7);
        // OnClick is subscribed as well, so every adEvent raise both redraws this row and invokes
        // the callback, not only user clicks.
        ac1.adEvent += RefreshData;
        ac1.adEvent += OnClick;
        RefreshData();
    }

    void OnDestroy()
    {
        ac1.adEvent -= RefreshData;
        ac1.adEvent -= OnClick;
    }
    
    public void Init(Achievement1 ac1,CallBack0_Arg1<Achievement1> fun)
    {
        this.ac1 = ac1;
        this.fun = fun;
    }

    public override void RefreshData()
    {
        // Does nothing while mBind tests false.
        if(mBind)
        {
            mubiaomiaosu_label.text = string.Format(ac1.getDec(),ac1.getTiaojian(ac1.State));
            BigNumber value =  AchievementData1.Instance.getValueByAcID(ac1.getID());
            texture.mainTexture = Resources.Load("Chengjiu/"+ac1.getIcon()) as Texture;
            BigNumber needValue = ac1.getTiaojian(ac1.State);
            jindu_label.text = string.Format("{0}/{1}", AchievementData1.Instance.getValueByAcID(ac1.getID()), ac1.getTiaojian(ac1.State));
            // Objects 2 and 0 show only once progress reaches the goal for the current State; for
            // a goal of 100, a value of 120 shows them and 99 hides them.
            if(value >= needValue)
            {
                mBind.getObject<GameObject>(2).SetActive(true);
                mBind.getObject<GameObject>(0).SetActive(true);
            }
            else
            {
                mBind.getObject<GameObject>(2).SetActive(false);
                mBind.getObject<GameObject>(0).SetActive(false);
            }
            // State 5 overrides the check above: objects 2 and 0 are hidden and objects 3 and 4
            // are shown, whatever the progress.
            if(ac1.State == 5)
            {
                mBind.getObject<GameObject>(2).SetActive(false);
                mBind.getObject<GameObject>(3).SetActive(true);
                mBind.getObject<GameObject>(0).SetActive(false);
                mBind.getObject<GameObject>(4).SetActive(true);
            }
            if(ac1.IsShenqi())
            {
                mBind.getObject<GameObject>(1).SetActive(true);
            }
            else
            {
                mBind.getObject<GameObject>(1).SetActive(false);
            }
            getStart(ac1.State);
        }
    }
    private void OnClick()
    {
        Debug.Log("成就"+ac1.State);

        fun.excute(ac1);

    }
    
    /// <summary>
    /// Sets sprites 2 through 1+stage to the "xing" sprite, so stage 3 fills sprites 2, 3 and 4.
    /// Stage 0 and values outside 0–5 change nothing, and this method never resets a sprite.
    /// </summary>
    public void getStart(int stage)
    {
        switch (stage)
        {
            case 0:
                
                break;
            case 1:
                mBind.getUI<UISprite>(2).spriteName = "xing";
                break;
            case 2:
                mBind.getUI<UISprite>(2).spriteName = "xing";
                mBind.getUI<UISprite>(3).spriteName = "xing";
                break;
            case 3:
                mBind.getUI<UISprite>(2).spriteName = "xing";
                mBind.getUI<UISprite>(3).spriteName = "xing";
                mBind.getUI<UISprite>(4).spriteName = "xing";
                break;
            case 4:
                mBind.getUI<UISprite>(2).spriteName = "xing";
                mBind.getUI<UISprite>(3).spriteName = "xing";
                mBind.getUI<UISprite>(4).spriteName = "xing";
                mBind.getUI<UISprite>(5).spriteName = "xing";
                break;
            case 5:
                mBind.getUI<UISprite>(2).spriteName = "xing";
                mBind.getUI<UISprite>(3).spriteName = "xing";
                mBind.getUI<UISprite>(4).spriteName = "xing";
                mBind.getUI<UISprite>(5).spriteName = "xing";
                mBind.getUI<UISprite>(6).spriteName = "xing";
                break;
        }
    }
}
