/*
 * Models one hero: it loads the hero's config row and skills, computes its attack and upgrade cost
 * from its own skills and role-wide bonuses, and drives its attack rhythm, death and revival.
 * Callers pass elapsed time to Update and canAttack, and both scale it by mSpeed. canAttack starts
 * the attack animation and schedules the effect on mTimer. Setting Level or IsDead runs
 * DataChange, which refreshes the cached attack and cost values. The getters compute those values
 * themselves only while they still hold -1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
public class Hero: BaseProperty
{
	private Dictionary<string, string> dict;
	public List<SkillHero> mSkill = new List<SkillHero>();
	private int mLevel = 0;
	
	/// <summary>
	/// cd is the attack interval taken from the CD column; cdTime counts down to the next attack.
	/// </summary>
	private float cd = 1f;
	private float cdTime = 1f;

	bool isDead = false;
	/// <summary>
	/// Death stamp used by Runtimediff; 0 means no stamp has been taken yet.
	/// </summary>
	long runRetime = 0;
public string dieAllAttack = string.Empty;
public EffectProperty dieEffectPro;
private float resurgencetime;
    private GameTimer mTimer = new GameTimer();
    private GameTimerData timerdata;
    private float mSpeed = 1f;
    private BaseController mControl;

    /// <summary>
    /// A value of -1 means not computed yet, and the lazy getters test for it.
    /// </summary>
    private BigNumber mAttack = new BigNumber(-1f,0);
    private BigNumber mNextLevelAttack = new BigNumber(-1f, 0);
    private BigNumber mNextLevelMoney = new BigNumber(-1f, 0);
	public long RunRetime{
		get{ return runRetime;}
		set{ runRetime = value;}
	}

	public float Resurgencetime{
		get{return resurgencetime;}
		set{resurgencetime = value;}
	}
	public bool IsDead{
		get{return isDead;}
		set{
			// Replacing the timer drops any effect callback still pending, and the cooldown
			// restarts from a full interval.
			mTimer = new GameTimer();
            timerdata = null;
			cdTime = cd;
            if (mControl != null)
            {
                if (value)
                {
                    // The attack and the effect snapshot are read before isDead is assigned,
                    // because both come back empty once the hero counts as dead.
                    if (getAllLevelAttack() != 0)
                    {
                        dieAllAttack = getAllLevelAttack().ToString();
                    }
                    dieEffectPro = getAllEffectProperty();
                    // Keeps the first stamp until Update clears it on revival. No stamp is taken
                    // when no controller is set.
                    if (runRetime == 0)
                    {
                        runRetime = GameTime.Instance.Now.Ticks / 10000000;
                        Debug.Log(runRetime);
                    }
                }
                mControl.PlayerBoolAction("siwang", value);
            }
            isDead = value;
            // Runs after isDead is stored, so the recomputed values already reflect the new state.
            DataChange();
            changeSelfPro();

		}
	}
	

    /// <summary>
    /// Reloads the hero for the given id the same way the constructor does, after clearing the old
    /// skills. Setting Level through the property starts the hero at level 1 with DataChange
    /// already run.
    /// </summary>
    public void ResertHero(int id)
    {
        mSkill.Clear();
        dict = GameConfig.Instance.getHero(id);
        mBaseAttack = new BigNumber(dict["baseattack"]);
        basemoney = new BigNumber(dict["basemoney"]);

        baseattackscale = float.Parse(dict["baseattackscale"], CultureInfo.InvariantCulture);
        basemoneyscale = float.Parse(dict["basemoneyscale"], CultureInfo.InvariantCulture);
        cd = float.Parse(dict["CD"], CultureInfo.InvariantCulture);
		resurgencetime = float.Parse (dict ["resurgencetime"]);
        cdTime = cd;
        string[] skillIds = dict["skill"].Split(',');
        foreach (string s in skillIds)
        {
            SkillHero skill = new SkillHero(GameConfig.Instance.getHeroSkill(int.Parse(s)));
            skill.LevelEvent += skillLevelChange;
            mSkill.Add(skill);
        }
        Level = 1;
    }

    public void setControl(BaseController ctr)
    {
        mControl = ctr;
    }

    public BaseController getControl()
    {
        return mControl;
    }

    public void setSpeed(float v)
    {
        mSpeed = v;
        mControl.UpdateSpeed(v);
    }

    /// <summary>
    /// Subscribed to each skill's LevelEvent by the constructor and by ResertHero.
    /// </summary>
    private void skillLevelChange()
    {
        changeGlobalfPro();
    }
	/// <summary>
	/// Leaves mLevel at 0 and does not run DataChange, so the cached values stay at -1 until Level
	/// is set or a getter computes them.
	/// </summary>
	public Hero(int id)
	{
		dict = GameConfig.Instance.getHero(id);
		mBaseAttack = new BigNumber(dict["baseattack"]);
		basemoney = new BigNumber(dict["basemoney"]);
		
		baseattackscale = float.Parse(dict["baseattackscale"], CultureInfo.InvariantCulture);
		basemoneyscale = float.Parse(dict["basemoneyscale"], CultureInfo.InvariantCulture);
		cd = float.Parse(dict["CD"], CultureInfo.InvariantCulture);
		resurgencetime = float.Parse (dict ["resurgencetime"]);
		cdTime = cd;
		string[] skillIds = dict["skill"].Split(',');
		foreach(string s in skillIds){
			SkillHero skill = new SkillHero(GameConfig.Instance.getHeroSkill(int.Parse(s)));
			skill.LevelEvent+=skillLevelChange;
			mSkill.Add(skill);
		}
		
	}


	public int Level{
		get{ return mLevel;}
		set{
			mLevel = value;
			DataChange();
			changeSelfPro();
		}
	}

    /// <summary>
    /// Skips DataChange and changeSelfPro, so the cached attack and cost still reflect the previous
    /// level.
    /// </summary>
    public void SetLevel(int v)
    {
        mLevel = v;
    }


	/// <summary>
	/// Adding cd back, instead of resetting to it, keeps the overshoot. With cd 1, cdTime 0.1,
	/// delay 0.3 and speed 1, cdTime goes to -0.2 and then to 0.8. At most one attack fires per
	/// call.
	/// </summary>
	public bool canAttack(float delay){
		cdTime -= delay * mSpeed;
		if(cdTime <= 0){
			cdTime += cd;
            mControl.PlayerAction("gongji");
            if (timerdata == null)
            {
                // timerdata is cleared right after registering, so each attack registers its own
                // PlayEffect callback, due after the effecttime column's delay.
                timerdata = mTimer.register(PlayerEffectTime(), new CallBack0(PlayEffect));
                timerdata = null;
            }
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only meaningful while runRetime holds a death stamp.
	/// </summary>
	public float Runtimediff(){
		return GameTime.Instance.Now.Ticks /10000000- runRetime;
	}

	public void Update(float delay){
        // Effect callbacks run on the same speed-scaled time as the attack countdown.
        mTimer.update(delay * mSpeed);
		// Clearing runRetime before reviving lets the next death take a fresh stamp.
		if(isDead && Runtimediff() > resurgencetime){
			Debug.Log ("复活");
			runRetime = 0;
			IsDead = false;
			Role.Instance.mResHeroQueue.Enqueue(this);
		}

	}
	public int ID{
		get{ return int.Parse(dict["ID"]);}
	}

	/// <summary>
	/// The pos column holds x and y separated by a comma; fewer than two parts throws.
	/// </summary>
	public UnityEngine.Vector2 getPosition(){
		UnityEngine.Vector2 ve = new UnityEngine.Vector2();
		string[] strs = (dict["pos"].Split(','));
		ve.x = float.Parse(strs[0]);
		ve.y = float.Parse(strs[1]);
		return ve;
	}

	public UnityEngine.Vector3 getPositionVe3(){
		UnityEngine.Vector3 ve = new UnityEngine.Vector3();
		UnityEngine.Vector2 ve2 = getPosition();
		ve.x = ve2.x;
		ve.y = ve2.y;
		ve.z = -5;
		return ve;
	}
	
	public string getName(){
		return dict["name"];
	}
	
	public string getDec(){
		return dict["dec"];
	}

    public override void DataChange()
    {
        EffectProperty rolePro = Role.Instance.getAllEffectProperty();
        EffectProperty heroPro = getAllEffectProperty();

        // Each bonus is stored in thousandths, so a CrorAttack of 200 gives a factor of 1.2.
        // ChongFengHuiChen scales the ChongFeng part: 100 and 500 give 1 + 0.1 × 1.5 = 1.15.
        mAttack = getAllLevelAttack(Level) * cd
            * (1 + heroPro.mPro[(int)EffectDataType.CrorAttack] / 1000f) * (1 + heroPro.mPro[(int)EffectDataType.SFXJ] / 1000f)
            * (1 + heroPro.mPro[(int)EffectDataType.AttackIntro] / 1000f) * (1 + rolePro.mPro[(int)EffectDataType.ChongFeng] / 1000f * (1 + rolePro.mPro[(int)EffectDataType.ChongFengHuiChen] / 1000f))
            * (1 + rolePro.mPro[(int)EffectDataType.RelicAttack] / 1000f) * (1 + rolePro.mPro[(int)EffectDataType.PlayerAttackInt] / 1000f);

        mNextLevelAttack = getAllLevelAttack(Level+1) * cd
            * (1 + heroPro.mPro[(int)EffectDataType.CrorAttack] / 1000f) * (1 + heroPro.mPro[(int)EffectDataType.SFXJ] / 1000f)
            * (1 + heroPro.mPro[(int)EffectDataType.AttackIntro] / 1000f) * (1 + rolePro.mPro[(int)EffectDataType.ChongFeng] / 1000f * (1 + rolePro.mPro[(int)EffectDataType.ChongFengHuiChen] / 1000f))
            * (1 + rolePro.mPro[(int)EffectDataType.RelicAttack] / 1000f) * (1 + rolePro.mPro[(int)EffectDataType.PlayerAttackInt] / 1000f);

        // A NextLevelHeroPrice of 100 lowers the cost to 0.9 times getLevelMoney(Level).
        mNextLevelMoney = getLevelMoney(Level) * (1 - rolePro.mPro[(int)EffectDataType.NextLevelHeroPrice] / 1000f);

        List<Yuanhun> yuanhuns = new List<Yuanhun>(Common.Unique<Yuanhun>(Role.Instance.mYuanhunList));
        // Each yuanhun that names this hero and has a nonzero count multiplies both attacks. An
        // Attack of 50 with a count of 3 gives 1 + 0.05 × 3 = 1.15.
        foreach (Yuanhun yuanhun in yuanhuns)
        {
            if (yuanhun.hasYuanhun(ID) && yuanhun.Yuanhun_num != 0)
            {
                mAttack *= (1 + yuanhun.pro.mPro[(int)EffectDataType.Attack] / 1000f * yuanhun.Yuanhun_num);
                mNextLevelAttack *= (1 + yuanhun.pro.mPro[(int)EffectDataType.Attack] / 1000f * yuanhun.Yuanhun_num);

                Debug.Log("有元魂" + yuanhun.pro.mPro[(int)EffectDataType.Attack] / 1000f * yuanhun.Yuanhun_num);
            }
        }
        // Counts over the full mYuanhunList, not the list returned by Common.Unique. When exactly
        // 30 entries are positive, both attacks gain a further 1.3 factor.
        if (Role.Instance.mYuanhunList.FindAll(c => c.Yuanhun_num > 0).Count == 30)
        {
            Debug.Log("收集完全");
            mAttack *= 1.3f;
            mNextLevelAttack *= 1.3f;
        }
    }


    /// <summary>
    /// Returns 0 while dead. The lazy path multiplies the bonuses as DataChange does, but applies no
    /// yuanhun bonus.
    /// </summary>
    public BigNumber getAllLevelAttack()
    {
        if (IsDead)
        {
            return new BigNumber(0);
        }
        // Reached only while mAttack still holds its -1 start value, meaning DataChange has not
        // assigned it yet.
        if (mAttack == -1)
        {
            EffectProperty rolePro = Role.Instance.getAllEffectProperty();
            EffectProperty heroPro = getAllEffectProperty();

            mAttack = getAllLevelAttack(Level) * cd
                * (1 + heroPro.mPro[(int)EffectDataType.CrorAttack] / 1000f) * (1 + heroPro.mPro[(int)EffectDataType.SFXJ] / 1000f)
                * (1 + heroPro.mPro[(int)EffectDataType.AttackIntro] / 1000f) * (1 + rolePro.mPro[(int)EffectDataType.ChongFeng] / 1000f * (1 + rolePro.mPro[(int)EffectDataType.ChongFengHuiChen] / 1000f))
                * (1 + rolePro.mPro[(int)EffectDataType.RelicAttack] / 1000f) * (1 + rolePro.mPro[(int)EffectDataType.PlayerAttackInt] / 1000f);
        
        }
        return mAttack;
	}

    public BigNumber getNextLevelAttack()
    {
        // Like getAllLevelAttack, this computes only while the field still holds -1, here starting
        // from getLevelAttack(Level + 1).
        if (mNextLevelAttack == -1)
        {
            EffectProperty rolePro = Role.Instance.getAllEffectProperty();
            EffectProperty heroPro = getAllEffectProperty();

            mNextLevelAttack = getLevelAttack(Level + 1) * cd
                * (1 + heroPro.mPro[(int)EffectDataType.CrorAttack] / 1000f) * (1 + heroPro.mPro[(int)EffectDataType.SFXJ] / 1000f)
                * (1 + heroPro.mPro[(int)EffectDataType.AttackIntro] / 1000f) * (1 + rolePro.mPro[(int)EffectDataType.ChongFeng] / 1000f * (1 + rolePro.mPro[(int)EffectDataType.ChongFengHuiChen] / 1000f))
                * (1 + rolePro.mPro[(int)EffectDataType.RelicAttack] / 1000f) * (1 + rolePro.mPro[(int)EffectDataType.PlayerAttackInt] / 1000f);
        }
        return mNextLevelAttack;
    }

    public BigNumber getNextLevelMoney()
    {
        if (mNextLevelMoney == -1)
        {
            mNextLevelMoney = getLevelMoney(Level) * (1 - Role.Instance.getAllEffectProperty().mPro[(int)EffectDataType.NextLevelHeroPrice] / 1000f);
        }
        return mNextLevelMoney;
    }


	/// <summary>
	/// Combines the mPro of every skill above level 0 with the + operator. A dead hero gets an
	/// empty set, so DataChange then applies none of its skill bonuses.
	/// </summary>
	public EffectProperty getAllEffectProperty(){
		EffectProperty pro = new EffectProperty();
		if(isDead){
			return pro;
		}
		foreach(SkillHero skill in mSkill){
			if(skill.Level > 0){
				pro = pro + skill.mPro;
			}
		}
		return pro;
	}

	public string getRes(){
		return dict["res"];
	}
	public string getIcon(){
		return dict["icon"];
	}

       public string getAttackEffect(){
		return dict["attackEffect"];
	}

       public float PlayerEffectTime()
    {
        return float.Parse(dict["effecttime"], CultureInfo.InvariantCulture);
    }
       public void PlayEffect()
       {
           mControl.PlayEffect(getAttackEffect());
       }

       public void PlayEffect(string paths,string name)
       {
           mControl.PlayEffect(paths, name);
       }


       /// <summary>
       /// The cost falls as the wait runs out. With Resurgencetime 600 and 120 elapsed, 480 / 60 /
       /// 2 + 20 gives 24. A negative result returns 0.
       /// </summary>
       public int GetFuhuoHerozuanshi()
       {
           int i = Mathf.FloorToInt((Resurgencetime - Runtimediff()) / 60 / 2 + 20);
           if (i > 0)
           {
               return i;
           }
           return 0;
       }
}
