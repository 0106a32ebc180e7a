/*
 * A treasure chest item that drops into place, opens once on press or automatically, and grants
 * one random reward: diamonds, coins scaled by the current stage's money, or a role skill. The
 * onlyone flag lets the reward path run a single time, after which the object is destroyed a
 * second later.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaoxiangItem : UIBase
{
    UISprite close_sprite;
    UISprite open_sprite;
   enum BaoxiangEnum
    {
        Diamond,
        Coin,
        RoleSkill,

        
    }
    GameTimer timer = new GameTimer();
    BaoxiangEnum baoxiangtype;
    /// <summary>
    /// True until the chest has been opened; the press handler and the auto-open callback both
    /// check it, so the reward is granted at most once.
    /// </summary>
    bool onlyone = true;

    public bool Onlyone
    {
        get
        {
            return onlyone;
        }

        set
        {
            onlyone = value;
        }
    }

    /// <summary>
    /// Order matters: the sprites come from bind slots 0 and 1 before Close toggles them, and Drop
    /// starts the tween that OnClick waits on.
    /// </summary>
    protected override void OnStart()
    {
        GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(this, "OnClick"));
        close_sprite = mBind.getUI<UISprite>(0);
        open_sprite = mBind.getUI<UISprite>(1);
        Close();
        Drop();
        AutoOpen();
    }
    public void Drop()
    {
        // Tweens over 1.5 seconds to local y 15 while keeping x and z; OnClick ignores presses
        // until the chest sits at that height.
        TweenPosition.Begin(gameObject, 1.5f, new Vector3(transform.localPosition.x, 15, transform.localPosition.z));
        
    }
    void Update()
    {
        timer.update(Time.deltaTime);
    }
    void OnClick()
    {
        if (transform.localPosition.y != 15)
        {
            return;
        }
        if (onlyone)
        {
            Debug.Log("点击宝箱");
                Open();
            AchievementData1.Instance.OpenBiaoxiangCount += new BigNumber(1f, 0);

            // SetActive destroys the chest one second later, leaving the open sprite visible
            // meanwhile.
            Invoke("SetActive", 1);
            onlyone = false;
            ZhujiemianUI.Instance.OnClick();
            GiveRandomReward();

        }
       


        

    }
    public void AutoOpen()
    {
        // The timer only advances through Update; the callback opens the chest only if onlyone is
        // still true.
        timer.register(3, new CallBack0(() =>
        {
            if (onlyone)
            {
                OnClick();
            }

        }));
    }
    void SetActive()
    {
        Destroy(gameObject);
    }
    public void Open()
    {
        if (mBind)
        {
            close_sprite.enabled = false;
            open_sprite.enabled = true;
        }
    }
    public void Close()
    {
        if (mBind)
        {
            close_sprite.enabled = true;
            open_sprite.enabled = false;
        }
    }
    
    private void GiveRandomReward()
    {
        int rNumber = 3;
        List<int> skillIds = new List<int>();
        // Candidates are learned skills (Level not 0), not ID 11007, with getRunTime() of 0; the
        // loop below also skips any that BaoxiangStateItem reports as in current use.
        List<SkillRole> skills=Role.Instance.mSkill.FindAll(c=>c.Level!=0&&c.ID!=11007&&c.getRunTime()==0);

        foreach (SkillRole item in skills)
        {

            if (BaoxiangStateItem.Instance.IsUserCurrentSkill(item))
            {
                continue;
            }
            else
            {
                skillIds.Add(item.ID);
            }
        }
        Debug.Log("技能個數"+ skillIds.Count);
        if (skillIds.Count == 0)
        {
            Debug.Log("沒有技能了");
            rNumber = 2;
        }
        // Random.Range on ints excludes the top value, so 3 picks any of the three rewards and 2
        // leaves out RoleSkill when there are no candidates. This keeps skillIds non-empty where
        // it is indexed.
        baoxiangtype = (BaoxiangEnum)Random.Range(0, rNumber);
        
        int lv;
        Dictionary<string, string> dic;
        SkillRole skill;
        switch (baoxiangtype)
        { 
            case BaoxiangEnum.Diamond:
              
                ZhujiemianUI.Instance.MakeZhuanshi(1, new Vector3(transform.localPosition.x, transform.localPosition.y+100, 0));
                BaoxiangStateItem.Instance.CreateZhuanshiState(1);
                Debug.Log("砖石");
                break;
            case BaoxiangEnum.Coin:
               
                // The coin amount is the current big stage's level money times 20; with a level
                // money of 50 that gives 1000, the same value passed to CreateJinbiState.
                ZhujiemianUI.Instance.MakeCoin(null, 20, ZhujiemianUI.Instance.mGuanKaPro.getLevelMoney(ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa)*20, new Vector3(transform.localPosition.x, transform.localPosition.y+100 , 0), false);
                BaoxiangStateItem.Instance.CreateJinbiState(ZhujiemianUI.Instance.mGuanKaPro.getLevelMoney(ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa)*20);
                Debug.Log("金币");
                break;
            case BaoxiangEnum.RoleSkill:
                int randomID = skillIds[Random.Range(0, skillIds.Count)];
                // The reward skill is rebuilt from its config entry at the level the role already
                // has for that ID.
                lv = Role.Instance.mSkill.Find(c => c.ID == randomID).Level;
                dic = GameConfig.Instance.getRoleSkillbyId(randomID);
                skill = new SkillRole(dic, lv);
                // With no bottle skill held the skill is offered through ShenfuUI; otherwise it
                // goes to BaoxiangStateItem.CreateSkill.
                if (Role.Instance.bottleSkillrole == null)
              {
                    MainUIGameObjectManage.Instance.ShowUI<ShenfuUI>(ShenfuUI.uiname).GetComponent<ShenfuUI>().Init(skill);
                }
              else
              {
                    BaoxiangStateItem.Instance.CreateSkill(skill);
                }
                break;
            default:
                break;

        }
    }
}
