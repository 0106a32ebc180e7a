/*
 * Drives one hero row of the level-up list: buying levels one, ten or a hundred at a time,
 * unlocking the hero's skills in list order, recruiting the hero at level 0, and showing a death
 * countdown with a paid revive. Init supplies the hero and the recruit callback, then OnStart
 * binds the widgets by index and builds the skill icon row in grid_hero. Each frame Update ticks
 * the GameTimer, and UpdatebgColor picks the button sprite and sets isstudyskill; on death it
 * starts the once-a-second OnTimer chain that ends in FuHuo. Taps change money, levels and skills,
 * and RefreshData, subscribed to the hero's SelfPropEvent, redraws the texts.
 */
using UnityEngine;
using System;

public class HeroItem : UIBase {

	// Use this for initialization
   GameTimer timer ;
	protected override void OnStart () {
         
         timer=new GameTimer();
		 heroHead=mBind.getUI<UITexture>(0);
		 heroName=mBind.getUI<UILabel>(1);
		 heroLevel=mBind.getUI<UILabel>(2);
		 herojineng=mBind.getUI<UISprite>(3);
		 herodps=mBind.getUI<UILabel>(4);
		 heronextMonery=mBind.getUI<UILabel>(5);
		 heronextdmg=mBind.getUI<UILabel>(6);
         bg1=mBind.getUI<UISprite>(7);
		 grid_hero=mBind.getUI<UIGrid>(8);
		 herojinengSprite=mBind.getUI<UITexture>(9);
		 label_shuoming=mBind.getUI<UILabel>(10);
         label_10=mBind.getUI<UILabel>(11);
	     label_100=mBind.getUI<UILabel>(12);
         newsprite = mBind.getObject<GameObject>(2);
				time_label = mBind.getUI<UILabel> (15);
				littleUIsprite = mBind.getUI<UISprite> (16);
				siwangsprite = mBind.getUI<UISprite> (17);
				zuanshi_label = mBind.getUI<UILabel> (18);
				zuanshi_dmg = mBind.getUI<UILabel> (19);
				time_label.enabled = false;
        // OnStart reads hero here, so Init must have run first.
        hero.SelfPropEvent+=RefreshData;
        heroHead.mainTexture=Resources.Load("HeroHead/"+hero.getIcon())as Texture;
        newsprite.SetActive(false);
        // Skills are walked in list order. Each active skill before the first inactive one gets a
        // full-colour icon. The first inactive skill becomes currentSkill and gets a greyed,
        // locked icon from LoadData, and the walk stops there, so later skills get no icon yet. If
        // every skill is active, currentSkill stays null.
        foreach(SkillHero s in hero.mSkill)
        { 
                if(!s.IsActive())
                {
                    currentSkill=s;
                    LoadData(currentSkill);
                    break;
                }
            {
                // Each icon is a clone of the template herojinengSprite placed under grid_hero;
                // the Reposition call after the loop lays the clones out.
                currskillobj = (GameObject)GameObject.Instantiate(herojinengSprite.gameObject);
                currskillobj.transform.parent=grid_hero.transform;
                currskillobj.transform.localScale=Vector3.one;
                currskillobj.GetComponent<UITexture>().mainTexture=Resources.Load("Skill/"+s.getIcon())as Texture;
                currskillobj.SetActive(true);
                currskillobj.GetComponentInChildren<UILabel>().text=string.Empty;
                if(s.getStart()==0)
                    currskillobj.GetComponentInChildren<UISprite>().color=new Color(1f,1f,1f);
                else
                    currskillobj.GetComponentInChildren<UISprite>().enabled=false;
               
                
            }       
        }
         grid_hero.Reposition();
        
        // A level-0 hero starts with a greyed head until OnClick1 reveals it.
        if(hero.Level==0)
        {
            heroHead.color=new Color(.3f,.3f,.3f);
        }
        RefreshData();
        UpdatebgColor();
	}
	
	// Update is called once per frame
    bool revealPending=true;
    /// <summary>
    /// True while the switch to the dead layout in UpdatebgColor is still to be done. It is cleared
    /// after one switch, so the OnTimer chain starts only once per death, and FuHuo sets it back.
    /// </summary>
    bool countdown=true;
	void Update () {
        // Advancing the timer here is what fires registered OnTimer calls; while Update isn't
        // running the countdown stands still.
        timer.update(Time.deltaTime);
        UpdatebgColor();
	}

    void OnZuanshiZaohuan() {

    }

    /// <summary>
    /// Undoes the dead layout applied by UpdatebgColor and re-arms countdown. It is reached from
    /// OnTimer when the wait is over or from OnClick1 after a paid revive, and it ends with
    /// RefreshData so the texts match the live hero.
    /// </summary>
    void FuHuo() {
        countdown = true;
        time_label.enabled = false;
        herodps.text = string.Format("[f8fb06]{0}[-]DPS", hero.getAllLevelAttack().ToString());
        heronextdmg.enabled = true;
        littleUIsprite.spriteName =  "jinbi";
        siwangsprite.gameObject.SetActive(false);
        heroHead.color = new Color(1f, 1f, 1f);
        grid_hero.gameObject.SetActive( true);
        RefreshData();
    }

    /// <summary>
    /// Builds the locked icon for the next skill: a greyed clone whose label shows the required
    /// hero level in coloured markup. When getStart() is 0 the child sprite is greyed as well;
    /// otherwise it is hidden. For a level-0 hero the icon stays hidden until OnClick1 reveals it.
    /// A null skill only greys the head.
    /// </summary>
    void LoadData(SkillHero s) {
            if(s==null)
            {
                heroHead.color=new Color(.3f,.3f,.3f);
            }
            else
            {
            currskillobj = (GameObject)GameObject.Instantiate(herojinengSprite.gameObject);
            currskillobj.transform.parent = grid_hero.transform;
            currskillobj.transform.localScale = Vector3.one;
            currskillobj.GetComponent<UITexture>().mainTexture = Resources.Load("Skill/" + s.getIcon()) as Texture;
            currskillobj.GetComponent<UITexture>().color = new Color(0.3f, 0.3f, 0.3f);
            currskillobj.SetActive(true);
            currskillobj.GetComponentInChildren<UILabel>().text = string.Format("Lv:\n[0094ff]{0}[-]",s.getNeedLevel());

            if (s.getStart() == 0)
                currskillobj.GetComponentInChildren<UISprite>().color = new Color(0.3f, 0.3f, 0.3f);
            else
                currskillobj.GetComponentInChildren<UISprite>().enabled = false;
            if(hero.Level==0)
            currskillobj.SetActive(false);
            }
            grid_hero.Reposition();
    }

    /// <summary>
    /// Handles a tap on the main button in a fixed order. A dead hero can only be revived.
    /// Otherwise the first affordable tap reveals the row, an unlocked and affordable skill is
    /// bought, and a level is bought only when isstudyskill is false.
    /// </summary>
    private void OnClick1() {

        if (hero.IsDead) {
            Debug.Log("处理死亡事件");
            // Reviving spends GetFuhuoHerozuanshi() from Role.Instance.Zhuanshi, clears IsDead and
            // RunRetime, and queues the hero on mResHeroQueue; with too little Zhuanshi nothing
            // changes. The return keeps a dead hero from buying levels or skills.
            if (Role.Instance.Zhuanshi >= hero.GetFuhuoHerozuanshi()) {
                Role.Instance.Zhuanshi -= hero.GetFuhuoHerozuanshi();
                hero.IsDead = false;
                hero.RunRetime = 0L;
                Role.Instance.mResHeroQueue.Enqueue(hero);
                FuHuo();
            }
            return;
        }
        if(revealPending&&Role.Instance.Money>=hero.getNextLevelMoney())
        {
            heroHead.color=new Color(1f,1f,1f);
            currskillobj.SetActive(true);
            revealPending=false;
        }
        // A skill is bought only once the hero's level reaches its need level and money covers
        // getMoney(); the icon is then shown as unlocked.
        if(currentSkill!=null&&currentSkill.getNeedLevel()<=hero.Level&&Role.Instance.Money>=currentSkill.getMoney() )
        {
            currskillobj.GetComponent<UITexture>().color=new Color(1f,1f,1f);
            currskillobj.GetComponentInChildren<UILabel>().enabled=false;
            if(currentSkill.getStart()==0)
           
                currskillobj.GetComponentInChildren<UISprite>().color=new Color(1f,1f,1f);
            else
                currskillobj.GetComponentInChildren<UISprite>().enabled=false;
            // The price is read after Level is raised, so it is whatever getMoney() returns at the
            // new skill level.
            currentSkill.Level++;
            Role.Instance.Money-=currentSkill.getMoney();
            // The skill with this name resets the hero with property 11 of the skill's mPro and
            // removes every icon from the grid, so only the next locked icon is rebuilt below.
            if (currentSkill.getName() == "蜕变") {
                Debug.Log("要蜕变了。。。要做好多事情");
                hero.ResertHero(currentSkill.mPro.getProFromID(11));
                ReHeroSkillData();
                Debug.Log(hero.getName());
            }
            // Makes the next inactive skill current and returns, so this tap buys no level. If all
            // skills are active the loop leaves currentSkill null. isstudyskill keeps the value
            // set by the last UpdatebgColor until the next frame.
            foreach(SkillHero s in hero.mSkill)
            {
                    if(!s.IsActive())
                    {
                        currentSkill=s;
                        LoadData(currentSkill);
                        return;
                    }
                    currentSkill=null;
            }
        }
        // isstudyskill, set in UpdatebgColor, gives a skill unlock priority over a level-up. At
        // level 0 this purchase is the recruit: the hero is added to the role and the callback
        // from Init runs before the cost is taken.
        if (Role.Instance.Money >= hero.getNextLevelMoney()&&!isstudyskill)
        {
            
            if(hero.Level==0) {
                Role.Instance.AddHero(hero);
                fun.excute();
            }
            // The cost is read before Level++, so it is the price of the level being bought.
            Role.Instance.Money -= hero.getNextLevelMoney();
            hero.PlayEffect(Common.SkillEffect, "shengji_texiao");
            Common.CreateUIEffect(Common.SkillEffect, "UI_shenji_texiao", heroHead.transform);
            hero.Level++;
        }
        
    }


    private void OnClick10() {

        LoopOnClick(10);
    }


    private void OnClick100() {

        LoopOnClick(100);
    }


    //一个英雄升级XX次
    private void LoopOnClick(int loopnums) {
        // Returns without any change unless money covers getLevelMoneyFromRange over the next
        // loopnums levels.
        BigNumber moneyloopall=hero.getLevelMoneyFromRange(hero.Level,hero.Level+loopnums);
        if (Role.Instance.Money < moneyloopall) {
            return;
        }
        bool isLevelup = false;
        // Works on a copy of the money and writes it back once, after the loop.
        BigNumber roleMoney = new BigNumber(Role.Instance.Money);
        // mPro[15] is used as a per-mille discount: a value of 100 gives a factor of 1 - 100/1000
        // = 0.9.
        float jiancheng = 1 - Role.Instance.getAllEffectProperty().mPro[15] * 1f / 1000;
        BigNumber levelmint=hero.getLevelMoney(hero.Level);

        // Each step pays the discounted current price, then scales the base by getMoneyscale for
        // the next level. For example, base 100, scale 1.1 and factor 0.9 give steps of 90, 99 and
        // 108.9. The loop stops at the first step the remaining copy can't cover.
        for (int i = 0; i < loopnums; i++) {
            BigNumber mount = levelmint * jiancheng;
            levelmint *= hero.getMoneyscale();
            if (roleMoney >= mount) {
                isLevelup = true;
                roleMoney -= mount;
                hero.SetLevel(hero.Level + 1);
            } else {
                break;
            }
        }
        Role.Instance.Money = roleMoney;
        // Effects play once per batch, not once per level.
        if(isLevelup) {
            hero.PlayEffect(Common.SkillEffect, "shengji_texiao");
            Common.CreateUIEffect(Common.SkillEffect, "UI_shenji_texiao", heroHead.transform);
            isLevelup=false;
        }
        // Runs after every batch that passed the range check, even if no level was bought.
        hero.changeSelfPro();
    }

    /// <summary>
    /// Creates the tips UI through MainUIGameObjectManage on the first tap only and reuses the
    /// cached component afterwards, re-initialising it with this hero each time.
    /// </summary>
    private void OnClick() {
        Debug.Log(hero.getName()+"英雄信息");
        if (ytipsui == null)
            ytipsui = MainUIGameObjectManage.Instance.ShowUI<YingxiongTIPSUI>(YingxiongTIPSUI.uiname).GetComponent<YingxiongTIPSUI>();
        ytipsui.gameObject.SetActive(true);
        ytipsui.Init(hero);

    }

    /// <summary>
    /// Redraws the texts from the hero and does nothing while mBind is false. The ten- and
    /// hundred-level costs use the same range call as LoopOnClick's check, and ZhujiemianUI is
    /// asked to update its scroll view on every call.
    /// </summary>
    public override void RefreshData()
    {
        if(mBind)
        {
            heroName.text=hero.getName();
            heroLevel.text = string.Format("[3fd5fb]{0}[-]", hero.Level.ToString());
            heronextMonery.text=hero.getNextLevelMoney().ToString();
            heronextdmg.text=string.Format("+ {0} DPS", hero.getNextLevelAttack().ToString());
            label_10.text = hero.getLevelMoneyFromRange(hero.Level, hero.Level + 10).ToString();
            label_100.text = hero.getLevelMoneyFromRange(hero.Level, hero.Level + 100).ToString();
            IsShowBg();
            ZhujiemianUI.Instance.SetUIScrollView();

			// Level 0 shows zero DPS, object 3, and the zuanshi labels with the DPS gained by the
			// next level. For a dead hero, the DPS text is then replaced by dieAllAttack.
			if (hero.Level == 0) {
				herodps.text = string.Format("[f8fb06]{0}[-]DPS", "0");
				mBind.getObject<GameObject> (3).SetActive (true);
				zuanshi_dmg.text = string.Format ("+ {0} DPS", hero.getNextLevelAttack ());
				zuanshi_label.text = "0";
			} else {
				herodps.text = string.Format ("[f8fb06]{0}[-]DPS", hero.getAllLevelAttack ().ToString ());
				mBind.getObject<GameObject> (3).SetActive (false);
			}

			if (hero.IsDead) {
				herodps.text = string.Format ("[f8fb06]{0}[-]DPS", hero.dieAllAttack);
			}
        }
    }



    /// <summary>
    /// Level 0 or death hides both batch buttons whatever isshow is, and returns before IsShowBg.
    /// </summary>
    public override void IsShowSecondButton(bool isshow)
    {
        if(hero.Level==0||hero.IsDead) {
            mBind.getObject<GameObject>(0).SetActive(false);
            mBind.getObject<GameObject>(1).SetActive(false);
            return;
        }
        mBind.getObject<GameObject>(0).SetActive(isshow);
        mBind.getObject<GameObject>(1).SetActive(isshow);
        IsShowBg();
    }

    /// <summary>
    /// Sprites 13 and 14 are switched on while money can't cover the next 10 or 100 levels, and off
    /// when it can.
    /// </summary>
    void IsShowBg()
    {
        if(Role.Instance.Money>=hero.getLevelMoneyFromRange(hero.Level,hero.Level+10))
        {
            mBind.getUI<UISprite>(13).enabled=false;
        }
        else
        {
            mBind.getUI<UISprite>(13).enabled=true;
        }
        if(Role.Instance.Money>=hero.getLevelMoneyFromRange(hero.Level,hero.Level+100))
        {
            mBind.getUI<UISprite>(14).enabled = false;
        }
        else
        {
            mBind.getUI<UISprite>(14).enabled = true;
        }
    }

    //计时器 每秒调用的方法
    void OnTimer() {
        // Each call handles one tick. While Runtimediff() is within Resurgencetime it shows the
        // remaining seconds as hh:mm:ss; for example, 3700 - 100 = 3600 s shows 01:00:00. It also
        // puts the revive price in the cost label and registers itself again one second later.
        // Once the time is up it calls FuHuo and the chain ends.
        if (hero.Runtimediff() <= hero.Resurgencetime) {
            TimeSpan ts = new TimeSpan(0, 0, Convert.ToInt32(hero.Resurgencetime - hero.Runtimediff()));
            time_label.text = string.Format("需要{0:00}:{1:00}:{2:00}时间复活", ts.Hours, ts.Minutes, ts.Seconds);
			heronextMonery.text = hero.GetFuhuoHerozuanshi ().ToString ();
            timerdata = timer.register(1, new CallBack0(OnTimer));
        } else {
            FuHuo();
        }
        
    }

    //每帧调用
	public void UpdatebgColor()
	{		
        // For a dead hero the layout is switched once: IsShowSecondButton(false) hides the batch
        // buttons and OnTimer is registered with no delay. Every dead frame returns here, so the
        // button state below is left as it was.
        if(hero.IsDead) {
            if (countdown) {
                time_label.enabled = true;
                herodps.text = string.Format("[f8fb06]{0}[-]DPS", hero.dieAllAttack);
                heronextdmg.enabled = false;
                grid_hero.gameObject.SetActive(false);
                label_shuoming.text = "立即复活";
                heroHead.color = new Color(.3f, .3f, .3f);
                bg1.spriteName = "shengjianniu";
                littleUIsprite.spriteName = "zuanshi";
                siwangsprite.gameObject.SetActive(true);
                IsShowSecondButton(false);
                countdown = false;
                timerdata = timer.register(0, new CallBack0(OnTimer));


            }
                 return;
        }
        timerdata = null;
		// lan when the next level is affordable, hui otherwise; an unlocked skill overrides this
		// with yellow or hui based on its own price.
		if(Role.Instance.Money>=hero.getNextLevelMoney()){
			b_type=bgtype.lan;}
		else{
			b_type=bgtype.hui;}
            if(currentSkill==null) { isstudyskill = false;label_shuoming.text="等级提升"; }
            else
            {
                // Once the hero's level reaches the skill's need level, the row becomes a skill
                // purchase: the damage and cost labels show the skill, and isstudyskill makes
                // OnClick1 skip levelling.
                if(currentSkill.getNeedLevel()<=hero.Level){
                    label_shuoming.text="解锁技能";
                    heronextdmg.text=currentSkill.getName();
                    heronextMonery.text=currentSkill.getMoney().ToString();
                    isstudyskill=true;
                if(Role.Instance.Money>=currentSkill.getMoney())
                    b_type=bgtype.yellow;
                else
                    b_type=bgtype.hui;

                 }
                else
                {
                    isstudyskill=false;label_shuoming.text="等级提升";
                }
                // At level 0, newsprite is shown only when recruiting is affordable and
                // Common.isShowNewHero is set; this is decided only while currentSkill is not
                // null.
                if(hero.Level==0) { label_shuoming.text = "招募:";
                    if (Role.Instance.Money >= hero.getNextLevelMoney())
                    {
                        if (Common.isShowNewHero)
                            newsprite.SetActive(true);
                    }
                    else
                        newsprite.SetActive(false);
                    }
                else
                    newsprite.SetActive(false);
            }
		
		// empty, the field's default value, falls to default and leaves bg1 unchanged.
		switch(b_type){
            default: break;
            case bgtype.lan:bg1.spriteName = "yingxionganniu";
            
                
				break;
			case bgtype.yellow:bg1.spriteName="shengjitongyonganniu"; 
				break;
			case bgtype.hui:bg1.spriteName="shengjianniu1";break;
		}
		IsShowBg();


	}

    private void ReHeroSkillData() {
        // DestroyImmediate lowers childCount at once; with Unity's deferred Destroy the count
        // would not fall and this loop would not end.
        while (grid_hero.transform.childCount > 0) {
            GameObject.DestroyImmediate(grid_hero.transform.GetChild(0).gameObject);
        }
        
    }

    //主角金钱变化时的背景刷新
    void MoneryChangeBg()
    {
        // Makes the same sprite choice as UpdatebgColor, but compares with the skill price
        // whenever currentSkill is set, without checking its need level.
        if (currentSkill == null)
        {
            if (Role.Instance.Money >= hero.getNextLevelMoney())
            {
                b_type = bgtype.lan;
            }
            else
                b_type = bgtype.hui;
        }
        else
        {
            if (Role.Instance.Money >= currentSkill.getMoney())
                b_type = bgtype.yellow;
            else
                b_type = bgtype.hui;

        }
        switch (b_type)
        {
            default: break;
            case bgtype.lan:
                bg1.spriteName = "yingxionganniu";


                break;
            case bgtype.yellow: bg1.spriteName = "shengjitongyonganniu";
                break;
            case bgtype.hui: bg1.spriteName = "shengjianniu1"; break;
        }

    }
	bgtype b_type;
	Hero hero;
	UILabel time_label;
	UITexture heroHead;
	UILabel heroName;
	UILabel heroLevel; 
	UISprite herojineng;
	UILabel herodps;
	UILabel heronextMonery;
	UILabel heronextdmg;
	UISprite bg1;
	UIGrid grid_hero;
	UITexture herojinengSprite;
	UILabel label_shuoming ;
    UILabel label_10;
    UILabel label_100;
	GameObject newsprite;
	UISprite littleUIsprite ;
	UISprite siwangsprite ;
	UILabel zuanshi_label ;
	UILabel zuanshi_dmg ;
    /// <summary>
    /// Sets the hero and the recruit callback that OnClick1 runs. OnStart reads hero, so this call
    /// comes first.
    /// </summary>
    public void Init(Hero hero,CallBackBase fun)
    {
        this.fun=fun;
        this.hero=hero;
    }

    enum bgtype{empty,lan,yellow,hui} 
    SkillHero currentSkill;
    /// <summary>
    /// The last icon cloned into the grid, which is the current skill's icon; OnClick1 reveals and
    /// unlocks this one.
    /// </summary>
    GameObject currskillobj;
    /// <summary>
    /// Set by UpdatebgColor on each alive frame; true while the current skill's need level has been
    /// reached.
    /// </summary>
    bool isstudyskill=false;

    CallBackBase fun;
    YingxiongTIPSUI ytipsui;
    GameTimerData timerdata;
}
