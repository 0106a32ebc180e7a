/*
 * Drives the player character's level-up row: buying one, ten or a hundred levels with money,
 * counting each bought level in the achievement data, and playing level-up effects. Init supplies
 * the role; prices come from that role, while levels are read and set on Role.Instance.
 * RefreshData is subscribed to the role's SelfPropEvent, and Update shows bgbutton1 only while
 * IsBug reports the next level unaffordable.
 */
using UnityEngine;

public class RoleItem : UIBase {
   
    Role role;
    UISprite roleHead;
    UILabel roleName;
    UILabel roleLevel;
    UILabel roleDmg;
    UILabel rolenextMonery;
    UILabel rolenextDmg;
    UISprite bgbutton1;
    UILabel lable_10;
    UILabel lable_100;
    /// <summary>
    /// OnStart draws from role right away, so this comes first.
    /// </summary>
    public void Init(Role role)
    {
        this.role=role;
    }

   

    protected override void OnStart () {
		
        roleHead=	mBind.getUI<UISprite>(0);
        roleName=	mBind.getUI<UILabel>(1);
        roleLevel=	mBind.getUI<UILabel>(2);
        roleDmg=	mBind.getUI<UILabel>(3);
        rolenextMonery=mBind.getUI<UILabel>(4);
        rolenextDmg=mBind.getUI<UILabel>(5);
        bgbutton1=	mBind.getUI<UISprite>(6);
        lable_10=	mBind.getUI<UILabel>(7);
        lable_100=	mBind.getUI<UILabel>(8);
        roleName.text=Role.Instance.getName();
        
        RefreshData();

        Role.Instance.SelfPropEvent+=RefreshData;
   
	}
	
	// Update is called once per frame
	void Update () {
        bgbutton1.enabled= !IsBug();
	}

//购买角色等级
    private void OnClick1() {
        Debug.Log("roleitem");
        
        //点击购买角色 扣主角金币,主角等级升级
        if (IsBug()) {
            // The price is read before Level++, so it is the price of the level being bought.
            Role.Instance.Money -= role.getNextLevelMoney();
            Role.Instance.Level++;
            AchievementData1.Instance.RoleLevelCount += new BigNumber(1, 0);
            LevelUpEffect();
            Common.CreateUIEffect(Common.SkillEffect, "UI_shenji_texiao", roleHead.transform);
        }
    }
      private void OnClick10() {
          Debug.Log("点击10");
          LoopOnClick(10);
    }

      private void OnClick100() {
          Debug.Log("点击100");
         LoopOnClick(100);
    }

        //讉完一次角色xx次 
        private void LoopOnClick(int loopnum) {

          
          // There is no up-front total check: levels are bought one by one until loopnum is
          // reached or the money copy runs short, so a batch may be partial. Price and discount
          // work as in HeroItem; for example, base 200, scale 1.2 and mPro[15] of 50 give steps of
          // 190 and 228.
          bool isLevelup = false;
          BigNumber roleMoney = new BigNumber(Role.Instance.Money);
          float jiancheng = 1 - Role.Instance.getAllEffectProperty().mPro[15] * 1f / 1000;
          BigNumber levelmint = role.getLevelMoney(Role.Instance.Level);

          for (int i = 0; i < loopnum; i++) {
              BigNumber mount = levelmint * jiancheng;
              levelmint *= Role.Instance.getMoneyscale();
              if (roleMoney >= mount) {
                  isLevelup = true;
                  roleMoney -= mount;
                  Role.Instance.SetLevel(Role.Instance.Level + 1);
                  AchievementData1.Instance.RoleLevelCount += new BigNumber(1, 0);
              } else {
                  break;
              }
          }
          
          if (isLevelup) {
              Common.CreateUIEffect(Common.SkillEffect, "UI_shenji_texiao", roleHead.transform);

              LevelUpEffect();
          }
          // Money is written back once after the loop; BaseProperty.changeGlobalfPro then runs
          // even if no level was bought.
          Role.Instance.Money = roleMoney;
          BaseProperty.changeGlobalfPro();
    }

    private void OnClick() {

        // The tips UI is created on the first tap and reused after that, with Init called each
        // time.
        if (tui == null)
            tui = MainUIGameObjectManage.Instance.ShowUI<ZhujueTipsUI>(ZhujueTipsUI.uiname).GetComponent<ZhujueTipsUI>();
        tui.gameObject.SetActive(true);
        tui.Init();
        Debug.Log("主角信息");
    }

    /// <summary>
    /// 判断主角是否钱足以升级
    /// </summary>
    /// <returns></returns>
    private bool IsBug() {
        if (Role.Instance.Money >= role.getNextLevelMoney()) {
            return true;
        }
        return false;
    }

    public override void RefreshData()
    {
        if(mBind)
        {
            roleLevel.text=string.Format("LV:[3fd5fb]{0}[-]",role.Level);
            roleDmg.text = string.Format("[f8fb06]{0}[-]",role.getAllLevelAttack().ToString());
            rolenextMonery.text=role.getNextLevelMoney().ToString();
            rolenextDmg.text=string.Format("+ {0} DMG",role.getNextLevelAttack().ToString());
            lable_10.text = role.getLevelMoneyFromRange(Role.Instance.Level, Role.Instance.Level + 10).ToString();
            lable_100.text = role.getLevelMoneyFromRange(Role.Instance.Level, Role.Instance.Level + 100).ToString();
            IsShowBg();
            // Also shows the SDK user ID in label 11.
            mBind.getUI<UILabel>(11).text = string.Format("ID:{0}",SDK.getSDKUserID().ToString());
            if (Role.Instance.Level == 1)
                return;

        }
    }

    /// <summary>
    /// Unlike HeroItem there is no level or death check; both batch buttons simply follow isshow.
    /// </summary>
    public override void IsShowSecondButton(bool isshow)
    {
        mBind.getObject<GameObject>(0).SetActive(isshow);
        mBind.getObject<GameObject>(1).SetActive(isshow);
        IsShowBg();
    }

    /// <summary>
    /// Sprites 9 and 10 are shown while the next 10 or 100 levels are unaffordable.
    /// </summary>
    void IsShowBg()
    {
        if(Role.Instance.Money>=role.getLevelMoneyFromRange(Role.Instance.Level,Role.Instance.Level+10))
        {
            mBind.getUI<UISprite>(9).enabled=false;
        }
        else
        {
            mBind.getUI<UISprite>(9).enabled=true;
        }
        if(Role.Instance.Money>=role.getLevelMoneyFromRange(Role.Instance.Level,Role.Instance.Level+100))
        {
            mBind.getUI<UISprite>(10).enabled = false;
        }
        else
        {
            mBind.getUI<UISprite>(10).enabled = true;
        }
    }

    private void LevelUpEffect() {

        // Plays the level-up effect on the role's controller and moves it to a fixed local offset.
        GameObject eff = Role.Instance.roleController.PlayEffect("HERO_shengji_texiao");
        eff.transform.localPosition = new Vector3(0.1f, 0.5f, -2);
    }

    ZhujueTipsUI tui;
   
}
