/*
 * Drives one skill button in the role's skill bar: it loads the icon at start, then redraws every
 * frame from the skill's run time and cooldown, showing a radial fill and an mm:ss countdown. A
 * click fires the skill when it is off cooldown, learned, and not the skill BaoxiangStateItem
 * reports as in use. Sprites 0 to 3, texture 4 and label 5 are picked by index from mBind.
 */
using UnityEngine;

public class RoleSkillItem : UIBase {


    private SkillRole mSkill;

    private bool bShowSkill;

    public RoleSkillItem()
    {
       
    }

    /// <summary>
    /// Must be called before OnStart runs, since OnStart reads the icon name from mSkill.
    /// </summary>
    public void Init(SkillRole skill)
    {
        mSkill = skill;
      
    }

    protected override void OnStart()
    {
        mBind.getUI<UITexture>(4).mainTexture = Resources.Load("RoleSkill/" + mSkill.getUseIcon()) as Texture;
 
        RefreshData();
    }

    /// <summary>
    /// Redraws every frame, so the fill and countdown follow the skill timers without any event
    /// wiring.
    /// </summary>
    void Update()
    {
        RefreshData();
    }

    void OnClick()
    {                
        //在计时中 或者技能正在使用  就不能释放
        if (mSkill.getRunCD() == 0 && !BaoxiangStateItem.Instance.IsUserCurrentSkill(mSkill) && mSkill.Level != 0)
        {
            mSkill.Excute();
            // Counts each fired use as one toward the achievement tally.
            AchievementData1.Instance.UseSkillCount += new BigNumber(1f, 0);
        }
    }

    public override void RefreshData()
    {
        // Dims child 4 to 30% grey while the skill is cooling down or is the one in use, and
        // restores full colour otherwise.
        if (mSkill.getRunCD() == 0 && !BaoxiangStateItem.Instance.IsUserCurrentSkill(mSkill))
        {
            transform.GetChild(4).GetComponent<UITexture>().color = new Color(1,1,1);
        }
        else 
        {
            transform.GetChild(4).GetComponent<UITexture>().color = new Color(0.3f,0.3f,0.3f);
        }

        // bShowSkill stays false until a frame sees Level above 0. While the skill is unlearned,
        // this block hides every overlay and the label each frame; on the first learned frame it
        // turns them on once, and the flag set below stops it from running again.
        if (!bShowSkill)
        {
            GetComponent<UISprite>().spriteName = string.Empty;
            for (int i = 0; i < 4; ++i)
            {
                mBind.getUI<UISprite>(i).gameObject.SetActive(mSkill.Level > 0);
            }
            mBind.getUI<UITexture>(4).gameObject.SetActive(mSkill.Level > 0);
            mBind.getUI<UILabel>(5).gameObject.SetActive(mSkill.Level > 0);
        }

        if (mSkill.Level > 0)
        {
            bShowSkill = true;

            if (mSkill.getRunTime() > 0)
            {
                if (mBind.getUI<UISprite>(1).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(1).gameObject.SetActive(false);
                }

                if (mBind.getUI<UISprite>(2).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(2).gameObject.SetActive(false);
                }

                if (!mBind.getUI<UISprite>(3).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(3).gameObject.SetActive(true);
                }

                // The fill drains as the remaining run time counts down toward 0.
                mBind.getUI<UISprite>(3).fillAmount = mSkill.getRunTime() / mSkill.getTime();

                if (!mBind.getUI<UILabel>(5).gameObject.activeSelf)
                {
                    mBind.getUI<UILabel>(5).gameObject.SetActive(true);
                }

                // Rounds up so a partial second still shows; for example, 125 seconds left gives
                // 125 / 60 = 2 and 125 % 60 = 5, shown as 02:05.
                int rt_minute = Mathf.CeilToInt(mSkill.getRunTime()) / 60;

                int rt_second = Mathf.CeilToInt(mSkill.getRunTime()) % 60;

                mBind.getUI<UILabel>(5).text = string.Format("{0:D2}:{1:D2}", rt_minute, rt_second);
            }
            else if (mSkill.getRunCD() > 0)
            {
                if (!mBind.getUI<UISprite>(0).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(0).gameObject.SetActive(true);
                }

                if (!mBind.getUI<UISprite>(1).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(1).gameObject.SetActive(true);
                }

                if (!mBind.getUI<UISprite>(2).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(2).gameObject.SetActive(true);
                }

                if (mBind.getUI<UISprite>(3).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(3).gameObject.SetActive(false);
                }

                // The fill grows from empty toward full as the remaining cooldown shrinks.
                mBind.getUI<UISprite>(2).fillAmount = 1 - mSkill.getRunCD() / mSkill.getCD();


                if (!mBind.getUI<UILabel>(5).gameObject.activeSelf)
                {
                    mBind.getUI<UILabel>(5).gameObject.SetActive(true);
                }

                int cd_minute = Mathf.CeilToInt(mSkill.getRunCD()) / 60;

                int cd_second = Mathf.CeilToInt(mSkill.getRunCD()) % 60;

                mBind.getUI<UILabel>(5).text = string.Format("{0:D2}:{1:D2}", cd_minute, cd_second);

            }
            else
            {
                //对于技能刚刚装备上时进行的刷新
                if (mBind.getUI<UISprite>(1).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(1).gameObject.SetActive(false);
                }

                if (mBind.getUI<UISprite>(3).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(3).gameObject.SetActive(false);
                }

                if (!mBind.getUI<UISprite>(2).gameObject.activeSelf)
                {
                    mBind.getUI<UISprite>(2).gameObject.SetActive(true);
                }

                // A full fill with no label marks the skill as ready to use.
                mBind.getUI<UISprite>(2).fillAmount = 1;

                if (mBind.getUI<UILabel>(5).gameObject.activeSelf)
                {
                    mBind.getUI<UILabel>(5).gameObject.SetActive(false);
                } 
            }

        }
        else
        {
            // Resetting the flag lets the hiding block above run again on the next frame if the
            // level drops back to 0.
            bShowSkill = false;
        }
    }
}
