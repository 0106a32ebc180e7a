/*
 * Shows one learnable role skill with its icon, name, level, description, upgrade cost and
 * next-level value, and upgrades it for money when the role's level and money allow. Skill 11007
 * is handled differently: its level, cost and value labels are hidden, and its upgrade button
 * opens TuiBianUI instead of paying and raising the level. Clicking the row opens the skill tips
 * window, which is created once and reused. RefreshData calls bgUpdate first, and bgUpdate sets
 * the button look, label 7 and the new-skill markers.
 */
using UnityEngine;

public class SkillItem : UIBase
{

    private SkillRole skillrole;



    private UITexture skillHead;

    private UILabel skillName;

    private UILabel skillLevel;

    private UILabel skillmiaosu;

    private UILabel skillnextmonery;

    private UILabel skillnextdmg;

    private UISprite bg1;

    private GameObject newsprite;

    JinengTipsUI ui;

    /// <summary>
    /// Must be called before OnStart, which reads the skill at once.
    /// </summary>
    public void Init(SkillRole skillrole)
    {
        this.skillrole = skillrole;
       
       
    }
    protected override void OnStart()
    {
        skillHead = mBind.getUI<UITexture>(0);
        skillName = mBind.getUI<UILabel>(1);
        skillLevel = mBind.getUI<UILabel>(2);
        skillmiaosu = mBind.getUI<UILabel>(3);
        skillnextmonery = mBind.getUI<UILabel>(4);
        skillnextdmg = mBind.getUI<UILabel>(5);
        bg1 = mBind.getUI<UISprite>(6);
        newsprite = mBind.getObject<GameObject>(0);
        // The new marker starts hidden; bgUpdate turns it on for an unlearned skill that the
        // role's level already allows.
        newsprite.SetActive(false);
        RefreshData();
        LoadData();
        
        skillName.text = skillrole.getName();
       
    }

    private void LoadData()
    {
        skillHead.mainTexture = Resources.Load("RoleSkill/" + skillrole.getIcon()) as Texture;
    }

    private void bgUpdate()
    {
        // Picks one of three looks: a learn sprite when an unlearned skill is allowed and
        // affordable, an upgrade sprite for a learned one, and the grey sprite otherwise.
        if (Role.Instance.Level >= skillrole.getNeedLevel() && Role.Instance.Money >= skillrole.getMoney())
        {
            if (skillrole.Level == 0)
            {
                bg1.spriteName = "shengjitongyonganniu";
            }
            else
            {
                bg1.spriteName = "shengjianniu";
            }

            
        }
        else
        {
            bg1.spriteName = "shengjianniu1";
        }

        //主角技能蜕变
        if (skillrole.ID == 11007)
        {
            if (Role.Instance.Level >= skillrole.getNeedLevel())
            {
                skillHead.color = new Color(1, 1, 1);

                mBind.getUI<UILabel>(7).text = "蜕变";
            }
            else
            {
                skillHead.color = new Color(0.3f, 0.3f, 0.3f);
                mBind.getUI<UILabel>(7).text = "达到" + skillrole.getNeedLevel().ToString() + "级解锁";
                skillnextdmg.enabled = false;
            }
        }
        else
        {
            if (Role.Instance.Level >= skillrole.getNeedLevel())
            {
                skillHead.color = new Color(1, 1, 1);
                if (skillrole.Level == 0)
                {
                    mBind.getUI<UILabel>(7).text = "解锁技能";
                    // Turns on the main-screen marker for new skills; the learned branch calls
                    // ZhujiemianUI.IsShowNewSprite() instead of clearing it directly.
                    ZhujiemianUI.Instance.zhujueNewSprite.SetActive(true);
                    skillnextdmg.enabled = false;
                    newsprite.SetActive(true);
                }
                else
                {
                    mBind.getUI<UILabel>(7).text = "等级提升";
                    skillnextdmg.enabled = true;
                    newsprite.SetActive(false);
                    ZhujiemianUI.Instance.IsShowNewSprite();

                }
                // Hides the next-value label object until the skill is learned, in addition to the
                // enabled flag set above.
                skillnextdmg.gameObject.SetActive(skillrole.Level > 0);
            }
            else
            {
                skillHead.color = new Color(0.3f, 0.3f, 0.3f);
                mBind.getUI<UILabel>(7).text = "达到" + skillrole.getNeedLevel().ToString() + "级解锁";
                skillnextdmg.enabled = false;
            }
        }

      
    }

    void Update()
    {
    }

    void OnClick()
    {
        Debug.Log("主角技能信息");

        // The tips window is requested once and kept; later clicks reactivate it and re-init it
        // with this skill.
        if (ui == null)
        {
            ui = MainUIGameObjectManage.Instance.ShowUI<JinengTipsUI>(JinengTipsUI.uiname);
        }
        ui.gameObject.SetActive(true);

        ui.Init(skillrole);
    }

    //第二个按钮
    void OnClick1()
    {
        // Repeats the level and money check from bgUpdate; when it fails, the click does nothing.
        if (Role.Instance.Level >= skillrole.getNeedLevel() && Role.Instance.Money >= skillrole.getMoney())
        {
            if (skillrole.ID == 11007)
            {
                MainUIGameObjectManage.Instance.ShowUI<TuiBianUI>(TuiBianUI.uiname);
            }
            else
            {
                // The cost is read before Level++, so the price paid is for the level being
                // bought.
                Role.Instance.Money -= skillrole.getMoney();
                skillrole.Level++;
                Common.CreateUIEffect(Common.SkillEffect, "UI_shenji_texiao", skillHead.transform);
                RefreshData();
            }
        }
    }

    void OnClick10()
    {
    }

    void OnClick100()
    {
    }

    public override void RefreshData()
    {
        if (mBind)
        {
            bgUpdate();
            skillmiaosu.text = skillrole.getDec();
            if (skillrole.ID == 11007)
            {
                skillLevel.gameObject.SetActive(false);
                skillnextmonery.gameObject.SetActive(false);
                skillnextdmg.gameObject.SetActive(false);
            }
            else
            {
                skillLevel.text = string.Format("LV:[3fd5fb]{0}[-]", skillrole.Level);
                skillnextmonery.text = skillrole.getMoney().ToString();
                skillnextdmg.text = skillrole.getProString();
            }
        }
    }

    public override void IsShowSecondButton(bool isshow)
    {
        mBind.getUI<UIButton>(7).gameObject.SetActive(isshow);
        mBind.getUI<UIButton>(8).gameObject.SetActive(isshow);
    }
}
