/*
 * Shows one Achievement with an image, a description, a reward amount and a stage indicator, and
 * lets the player claim the reward. Each frame, Update recolours the button by IsGetZhuanshi and
 * rewrites a progress label from AchievementData. When a claim is allowed, onGetZhuanshi advances
 * the stage, adds the parsed Zhuanshi amount to Role.Instance.Zhuanshi and redraws.
 */
using UnityEngine;

public class ChengjiuItem : UIBase {

    private Achievement achievement;
    
    /// <summary>
    /// 成就图片
    /// </summary>
    private UITexture cj_texture;

    ///<summary>
    ///成就说明
    ///</summary>
    private UILabel cj_shuoming;
    
    /// <summary>
    /// 钻石文本
    /// </summary>
    private UILabel cj_zhuanshi;

    /// <summary>
    /// 背景
    /// </summary>
    private UISprite button_bg;

    protected override void OnStart()
    {
        cj_texture = mBind.getUI<UITexture>(5);
        cj_shuoming = mBind.getUI<UILabel>(6);
        cj_zhuanshi = mBind.getUI<UILabel>(7);
        button_bg = mBind.getUI<UISprite>(8);

        RefreshData();
    }
    
    public void Init(Achievement achievement)
    {
        this.achievement = achievement;
    }
    
    /// <summary>
    /// 得到钻石
    /// </summary>
    private void onGetZhuanshi()
    {
        Debug.Log("ddddd");
        // The check gates the claim, so one call advances the stage by at most one, and stage 5 is
        // never passed because IsGetZhuanshi returns false there.
        if(IsGetZhuanshi())
        {
            Debug.Log(achievement.Stage+"成就阶级");
            achievement.Stage++;
            // Zhuanshi is a string parsed here; non-numeric text throws FormatException after
            // Stage has already been incremented and before RefreshData runs.
            Role.Instance.Zhuanshi += int.Parse(achievement.Zhuanshi);

            RefreshData();
        }
        
    }

    void Update()
    {
        if(IsGetZhuanshi())
        {
            button_bg.spriteName = "yingxionganniu";
        }
        else
        {
            button_bg.spriteName = "shengjianniu1";
        }

        // This runs every frame, so the label follows changes in AchievementData without an
        // explicit refresh.
        mBind.getUI<UILabel>(9).text = achievement.getLabeltext(AchievementData.Instance.getData(achievement.GetId()).ToString());
    }
    
    /// <summary>
    /// A claim is allowed when the stage is below 5 and the recorded value meets the target.
    /// BigNumber data is compared as BigNumber; anything else goes through its string parsed to
    /// int.
    /// </summary>
    private bool IsGetZhuanshi()
    {
        if(achievement.Stage == 5)
        {
            return false;
        }

        object shuzi = AchievementData.Instance.getData(achievement.GetId());
        if(shuzi is BigNumber)
        {
            BigNumber mubiao = achievement.getShuzi() as BigNumber;
            BigNumber shuju = shuzi as BigNumber;
            if (shuju >= mubiao)
            {
                return true;
            }
            return false;
        }

        // For example, 7 against 10 is not claimable and 10 against 10 is; non-numeric text or a
        // value beyond int range throws.
        int mubiao_shuzi = int.Parse(achievement.getShuzi().ToString());
        int shuju_shuzi = int.Parse(shuzi.ToString());

        if(shuju_shuzi >= mubiao_shuzi)
            {
                return true;
            }
            return false;
    }

    public override void RefreshData()
    {
        if(mBind)
        {
            cj_texture.mainTexture = Resources.Load("/"+111) as Texture;
            cj_shuoming.text = string.Format(achievement.GetDce(),achievement.getShuzi().ToString());
            cj_zhuanshi.text = achievement.Zhuanshi;
            UpdateStart(achievement.Stage);
        }
    }

    /// <summary>
    /// Hides sprites 0 through jieduan−1, so stage 2 disables sprites 0 and 1. Stage 0 and values
    /// outside 0–5 change nothing, and no sprite is re-enabled here.
    /// </summary>
    private void UpdateStart(int jieduan)
    {
        switch(jieduan)
        {
            case 0:
                
                break;
            case 1:
                mBind.getUI<UISprite>(0).enabled = false;
                break;
            case 2:
                mBind.getUI<UISprite>(0).enabled = false;
                mBind.getUI<UISprite>(1).enabled = false;
                break;
            case 3:
                mBind.getUI<UISprite>(0).enabled = false;
                mBind.getUI<UISprite>(1).enabled = false;
                mBind.getUI<UISprite>(2).enabled = false;
                break;
            case 4:
                mBind.getUI<UISprite>(0).enabled = false;
                mBind.getUI<UISprite>(1).enabled = false;
                mBind.getUI<UISprite>(2).enabled = false;
                mBind.getUI<UISprite>(3).enabled = false;
                break;
            case 5:
                mBind.getUI<UISprite>(0).enabled = false;
                mBind.getUI<UISprite>(1).enabled = false;
                mBind.getUI<UISprite>(2).enabled = false;
                mBind.getUI<UISprite>(3).enabled = false;
                mBind.getUI<UISprite>(4).enabled = false;
                break;
        }
    }
}
