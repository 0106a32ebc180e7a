/*
 * Holds the player character's state as a lazily created singleton, with heroes, relics, skills,
 * props, achievements and sign-in entries all built from GameConfig tables when it is constructed.
 * Most setters store a value and then raise a change notification inherited from BaseProperty, so
 * UI and other listeners react to each write. Combat numbers are derived by summing effect
 * properties from owned relics, heroes and active skills into a cached EffectProperty. DataChange
 * rebuilds that cache and the click attack, so it must run after heroes, relics or skills change
 * before the cached values can be relied on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Role : BaseProperty
{
    /// <summary>
    /// Integer-keyed property store; getmProVarInt returns -1 for an absent id.
    /// </summary>
    public Dictionary<int, int> mProp;
    private int mLevel = 1;
    public List<Hero> mHeroList = new List<Hero>();
    public Queue<Hero> mDieHeroQueue = new Queue<Hero>();
    public Queue<Hero> mResHeroQueue = new Queue<Hero>();
    public List<SkillRole> mSkill = new List<SkillRole>();
    public List<ShengWu> mShengWu = new List<ShengWu>();
    public List<Achievement1> mChengjiu1 = new List<Achievement1>();
    public List<Prop> mProplist = new List<Prop>();

    public List<Yuanhun> mYuanhunList = new List<Yuanhun>();
    public List<Qiandao> mQiandaoList = new List<Qiandao>();

    public SkillRole bottleSkillrole;//激活巫毒瓶子消除的技能
    public BaseController roleController;
    public bool autoOnClick;
    public bool ProteceHero;
    /// <summary>
    /// Setter clamps negative input to 0 before storing, so -3 is stored as 0, and always fires
    /// changeBaoxiangNum afterwards.
    /// </summary>
    public int BaoxiangguaiNum
    {
        get
        {
            return baoxiangguaiNum;
        }
        set
        {
            if (value < 0)
            {
                value = 0;

            }
            baoxiangguaiNum = value;
            changeBaoxiangNum();
        }
    }

    //充值的额度
    private int chongzhi;
    public int Chongzhi
    {
        get
        {
            return chongzhi;
        }
        set
        {
            chongzhi = value;
            changgeVipChongzhi();//充值的同时 要判断有没有升级或获得某个物品
        }
    }

    //vip等级和属性

    private int vipLevel;
    public int VipLevel
    {
        get { return vipLevel; }
        set { vipLevel = value; }
    }
    public VipProperty vipProp = new VipProperty();


    //每日领取大礼包 属性
    private int vipGifDays ;
    private int vipGifState ;

    public int VipGifDays
    {
        get { return vipGifDays; }
        // Both gift setters fire changeZhoukaState after storing, so setting days and state in
        // turn notifies twice.
        set { vipGifDays = value; changeZhoukaState();}
    }

    public int VipGifState
    {
        get { return vipGifState; }
        set { vipGifState = value; changeZhoukaState();}
    }
   
    //每张地图里剩余的神物
    public List<Dictionary<string, string>> mRemaindShengWu;

    public int DBID;
    public int doubleCoin = 1;

    private static Role instance;

    /// <summary>
    /// Reads several GameConfig tables, so GameConfig must be loaded before Role.Instance is first
    /// touched; each config line becomes one entry in the matching list, in table order.
    /// </summary>
    public Role()
    {
        //初始化角色玩家的数值属性
        mProp = new Dictionary<int, int>();

        //初始化技能类
        List<Dictionary<string, string>> skillList = GameConfig.Instance.mRoleSkill.getLines();
        foreach (Dictionary<string, string> skillType in skillList)
        {
            SkillRole nowRoleSkill = new SkillRole(skillType, 0);
            mSkill.Add(nowRoleSkill);
        }

        

        mRemaindShengWu = new List<Dictionary<string, string>>();
        foreach (Dictionary<string, string> it in GameConfig.Instance.getShengWu())
        {
            mRemaindShengWu.Add(it);
        }

        //初始化成就类
        List<Dictionary<string, string>> chengjiulist = GameConfig.Instance.mChengjiu.getLines();

        foreach (Dictionary<string, string> chengjiutype in chengjiulist)
        {
            Achievement1 achhievement1 = new Achievement1(chengjiutype);
            mChengjiu1.Add(achhievement1);
        }

        //初始化道具列表
        List<Dictionary<string, string>> shoplist = GameConfig.Instance.mShop.getLines();

        foreach (Dictionary<string, string> shoptype in shoplist)
        {
            Prop prop = new Prop(shoptype);
            mProplist.Add(prop);
        }

        //初始化元婚
        List<Dictionary<string, string>> yulist = GameConfig.Instance.mYuanhun.getLines();

        foreach (Dictionary<string, string> yutype in yulist)
        {
            Yuanhun yuanhun = new Yuanhun(yutype);
            mYuanhunList.Add(yuanhun);
        }

        //初始化签到
        List<Dictionary<string, string>> qiandaoList = GameConfig.Instance.mQiandao.getLines();

        foreach (Dictionary<string, string> qiandaotype in qiandaoList)
        {
            Qiandao qiandao = new Qiandao(qiandaotype);
            mQiandaoList.Add(qiandao);
        }
    }

    /// <summary>
    /// String-keyed values that UpdateServerVar sends to the server as a whole.
    /// </summary>
    public Hashtable mServerVar = new Hashtable();

    /// <summary>
    /// A missing id reads back as -1 and is treated as 0, so adding 5 to an absent id stores 5; a
    /// stored -1 is also treated as 0.
    /// </summary>
    public void AddmPropByNum(int id,int num)
    {
        int v = getmProVarInt(id);
        if (v == -1) v = 0;
        v += num;
        setmPropVarInt(id, v);
    }

    /// <summary>
    /// Inserts or overwrites, then always fires changeProp, even when the value is unchanged.
    /// </summary>
    public void setmPropVarInt(int id, int v)
    {
        if (havemPropVarValue(id))
        {
            mProp[id] = v;
        }
        else
        {
            mProp.Add(id, v);
        }

        changeProp();
    }

    public int getmProVarInt(int id)
    {
        if (havemPropVarValue(id))
        {
            return mProp[id];
        }
        return -1;
    }

    public bool havemPropVarValue(int id)
    {
        return mProp.ContainsKey(id);
    }

    public bool haveServerVarValue(string id)
    {
        return mServerVar.ContainsKey(id);
    }
    /// <summary>
    /// Absent keys give -1; present values go through Convert.ToInt32, so a stored object that
    /// cannot convert throws.
    /// </summary>
    public int getServerVarInt(string id)
    {
        if (haveServerVarValue(id))
        {
            return Convert.ToInt32(mServerVar[id]);
        }
        return -1;
    }

    public object getServerVarObj(string id)
    {
        if (haveServerVarValue(id))
        {
            return mServerVar[id];
        }
        return null;
    }
    public void setServerVarInt(string id, int v)
    {
        if (haveServerVarValue(id))
        {
            mServerVar[id] = v;
        }
        else
        {
            mServerVar.Add(id, v);
        }
    }
    public void setServerVarObj(string id, object obj)
    {
        if (haveServerVarValue(id))
        {
            mServerVar[id] = obj;
        }
        else
        {
            mServerVar.Add(id, obj);
        }
    }

    /// <summary>
    /// Sends the entire mServerVar table as message 8020; the callback is reached through OnMsgBack
    /// once the reply arrives.
    /// </summary>
    public void UpdateServerVar(CallBackBase_Arg1<bool> fun)
    {
        GNetWork.Instance.sendMsg(8020, mServerVar, new CallBack1_Arg2<CallBackBase_Arg1<bool>, object, int>(OnMsgBack, fun));
    }

    /// <summary>
    /// Reports success with true without inspecting the reply message or its id.
    /// </summary>
    private void OnMsgBack(CallBackBase_Arg1<bool> fun, object msg, int backID)
    {

        fun.excute(true);
    }
    public void SetController(BaseController roleController)
    {
        this.roleController = roleController;
    }

    /// <summary>
    /// Sets the level through the field, so no DataChange or change event runs here; skills are
    /// reset, the remaining relic pool is refilled from config, and hero game objects are destroyed
    /// before the hero list is replaced.
    /// </summary>
    public void TuiBian()
    {
        mLevel = 1;
        foreach (SkillRole skill in mSkill)
        {
            skill.Reset();
        }
        mRemaindShengWu = new List<Dictionary<string, string>>();
        foreach (Dictionary<string, string> it in GameConfig.Instance.getShengWu())
        {
            mRemaindShengWu.Add(it);
        }
        foreach (Hero hero in mHeroList)
        {
            //destroy hero game object
            if (hero.getControl())
            {
                GameObject.Destroy(hero.getControl().gameObject);
            }
        }
        mHeroList = new List<Hero>();
    }

    /// <summary>
    /// Created on first access and shared afterwards; every "Role.Instance" caller sees the same
    /// object.
    /// </summary>
    public static Role Instance
    {
        get
        {
			if (instance == null) 
            {
                instance = new Role();
			}
			return instance;
        }
    }
    /// <summary>
    /// Setting Level recomputes attack through DataChange and fires changeSelfPro; SetLevel below
    /// only stores the number.
    /// </summary>
    public int Level {
        get
        {
            return mLevel;
        }
        set {
            mLevel = value;
            DataChange();
            changeSelfPro();
        }
    }
   

    public void SetLevel(int v)
    {
        mLevel = v;
    }

    private BigNumber mMoney = new BigNumber(999, 33);
    
    private int mShengWuMoney = 99999;
	private int mZhuanshi = 99999;

    public BigNumber Money
    {
        get {
            return mMoney;
        }
        set
        {
            mMoney = value;
            changeMoney();
        }
    }
    /// <summary>
    /// Diamond changes fire both changeZuanshi and changeMoney.
    /// </summary>
    public int Zhuanshi
    {
        get
        {
            return mZhuanshi;
        }
        set
        {
            mZhuanshi = value;
            changeZuanshi();
            changeMoney();
        }
    }

    /// <summary>
    /// Stores without firing changeMoney, unlike the Money setter.
    /// </summary>
    public void SetMoney(BigNumber v)
    {
        mMoney = v;
    }
    public int ShengWuMoney
    {
        get
        {
            return mShengWuMoney;
        }
        set {
            mShengWuMoney = value;
            changeMoney();
        }
    }


    public string getName()
    {
        return roleName;
    }
    public void setName(string v)
    {
        roleName = v;
    }

    /// <summary>
    /// Heroes refresh first so their effect totals are current before being summed; relics, hero
    /// totals and only active skills are added into the cached effectPro, replacing any earlier
    /// cache.
    /// </summary>
    public override void DataChange()
    {
        foreach(Hero hero in mHeroList)
        {
            hero.DataChange();
        }
        EffectProperty sum = new EffectProperty();
        foreach(ShengWu it in mShengWu)
        {
            sum += it.mPro;
        }

        foreach (Hero hero in mHeroList)
        {
            sum += hero.getAllEffectProperty();
        }
        foreach(SkillRole skill in mSkill)
        {
            if(skill.bAtctive)
                sum += skill.mPro;
        }
        effectPro = sum;
        //点击伤害计算公式
        BigNumber heroAttack = getAllHeroAttack();

        // Slot 5 scales hero attack per mille: 1000 leaves it unchanged, 1200 gives ×1.2, and 0
        // removes hero attack from the sum.
        float silushuanghui = effectPro.mPro[5] / 1000f;
        heroAttack *= silushuanghui;

        // All bonuses are per-mille. If ChongFeng = 300 and ChongFengHuiChen = 500, that factor is
        // 1 + 0.3 × 1.5 = 1.45.
        mAttack = (getAllLevelAttack(Level) + heroAttack) * (1 + mExtraAtttackScale / 1000f)
                * (1 + effectPro.mPro[(int)EffectDataType.ChongFeng] / 1000f * (1 + effectPro.mPro[(int)EffectDataType.ChongFengHuiChen] / 1000f))
                * (1 + effectPro.mPro[(int)EffectDataType.RelicAttack] / 1000f)
                * (1 + effectPro.mPro[(int)EffectDataType.PlayerAttackInt] / 1000f);
    }
    /// <summary>
    /// Returns the cached click attack, computing it only while mAttack still holds the -1 sentinel
    /// it starts with; the formula matches DataChange but reads effects through
    /// getAllEffectProperty.
    /// </summary>
    public BigNumber getAllLevelAttack()
    {
        if (mAttack == -1)
        {
            EffectProperty sum = getAllEffectProperty();
            BigNumber heroAttack = getAllHeroAttack();

            float silushuanghui = sum.mPro[5] / 1000f;
            heroAttack *= silushuanghui;

            mAttack = (getAllLevelAttack(Level) + heroAttack) * (1 + mExtraAtttackScale / 1000f)
                    * (1 + sum.mPro[(int)EffectDataType.ChongFeng] / 1000f * (1 + sum.mPro[(int)EffectDataType.ChongFengHuiChen] / 1000f))
                    * (1 + sum.mPro[(int)EffectDataType.RelicAttack] / 1000f)
                    * (1 + sum.mPro[(int)EffectDataType.PlayerAttackInt] / 1000f);
        }
        return mAttack;
    }

    private int mExtraMoney;
    private int mExtraAtttackScale;
    private int mExtraBaojiGailv;
    /// <summary>
    /// -1 marks click attack as not yet computed.
    /// </summary>
    private BigNumber mAttack = new BigNumber(-1, 0);
    private BigNumber mNextLevelAttack = new BigNumber(-1, 0);

    private float mHeroSpeed = 1;
    public float getHeroSpeed()
    {
        return mHeroSpeed;
    }
    /// <summary>
    /// Pushes the new speed to each hero currently in the list.
    /// </summary>
    public void setHeroSpeed(float v)
    {
        mHeroSpeed = v;
        foreach(Hero hero in mHeroList)
        {
            hero.setSpeed(v);
        }
    }

    public void setExtraMoney(int v)
    {
        mExtraMoney = v;
    }
    /// <summary>
    /// Per mille, so a stored 250 gives 0.25.
    /// </summary>
    public float getExtraMoneyScale()
    {
        return mExtraMoney / 1000f;
    }
    public void setExtraAtttackScale(int v)
    {
        mExtraAtttackScale = v;
    }

    EffectProperty effectPro;
    /// <summary>
    /// Chance is out of 999 because Random.Range with ints excludes the upper bound, drawing 1 to
    /// 999; with no extra and slot 7 at 40, gail is 50 and a hit happens about 5% of the time.
    /// </summary>
    public bool IsBaoJI()
    {
        EffectProperty effectPro = getAllEffectProperty();
        int gail = mExtraBaojiGailv + 10 + effectPro.mPro[7];
        return UnityEngine.Random.Range(1, 1000) <= gail;
    }
    public void setExtraBaoJiGaiLv(int v)
    {
        mExtraBaojiGailv = v;
    }
    /// <summary>
    /// Base multiplier is 10, raised per mille by slot 8: 500 gives 10.5.
    /// </summary>
    public float BaoJiScale()
    {
        EffectProperty effectPro = getAllEffectProperty(); 
        return 10 + effectPro.mPro[8] / 1000f;
    }

    /// <summary>
    /// Uses the next level's base attack with the same relic and player multipliers as DataChange,
    /// but without hero attack or the extra attack scale.
    /// </summary>
    public BigNumber getNextLevelAttack()
    {
        EffectProperty effectPro = getAllEffectProperty();
        return getLevelAttack(Level + 1)
            * (1 + effectPro.mPro[(int)EffectDataType.ChongFeng] / 1000f * (1 + effectPro.mPro[(int)EffectDataType.ChongFengHuiChen] / 1000f))
            * (1 + effectPro.mPro[(int)EffectDataType.RelicAttack] / 1000f)
            * (1 + effectPro.mPro[(int)EffectDataType.PlayerAttackInt] / 1000f); ;
    }
    public BigNumber getNextLevelMoney()
    {
        // NextLevelHeroPrice is a per-mille discount. At 200 the next level costs 80% of the base.
        return getLevelMoney(Level) * (1-Role.Instance.getAllEffectProperty().mPro[(int)EffectDataType.NextLevelHeroPrice] / 1000f);
    }
    /// <summary>
    /// Subscribes the hero's change event to the global refresh before storing it, so later hero
    /// changes notify globally.
    /// </summary>
    public void AddHero(Hero hero)
    {
        hero.SelfPropEvent += BaseProperty.changeGlobalfPro;
        mHeroList.Add(hero);
    }

    /// <summary>
    /// Assumes heroes are stored in ascending ID order: the next candidate is the last hero's ID
    /// plus one, or 1 for an empty list, and null comes back when config has no hero with that ID.
    /// </summary>
    public Hero getNextShowHero()
    {
        int id = 1;
        if (mHeroList.Count != 0)
        {
            id = mHeroList[mHeroList.Count - 1].ID;
            id+=1;
        }
        Hero nextHero = null;
        if(GameConfig.Instance.getHero(id)!=null)
        {
            nextHero = new Hero(id);

        }
        return nextHero;
    }

    /// <summary>
    /// Always builds a fresh Hero from the ID; it does not look in mHeroList.
    /// </summary>
    public Hero getHerobyId(int id)
    { 
        return new Hero(id);
    }

    public BigNumber getAllHeroAttack()
    {
        BigNumber allAttack = new BigNumber(0, 0);
        foreach(Hero hero in mHeroList)
        {
            allAttack += hero.getAllLevelAttack();
        }
        return allAttack;
    }

    /// <summary>
    /// Uses relics only. With ChongFeng 300 and ChongFengHuiChen 500 this is floor(300 × 1.5 / 10)
    /// = 45.
    /// </summary>
    public int getShenWuAttack()
    {
        EffectProperty effectPro = new EffectProperty();
        foreach (ShengWu it in mShengWu)
        {
            effectPro += it.mPro;
        }
        //计算神物加攻击
        return Mathf.FloorToInt(effectPro.mPro[(int)EffectDataType.ChongFeng] * (1 + effectPro.mPro[(int)EffectDataType.ChongFengHuiChen] / 1000f) / 10);
    }

    /// <summary>
    /// Built once on first call and then reused until DataChange replaces it, so changes to heroes,
    /// relics or skills are not seen here until DataChange runs.
    /// </summary>
    public EffectProperty getAllEffectProperty()
    {
        if (effectPro == null)
        {
            EffectProperty sum = new EffectProperty();
            foreach (ShengWu it in mShengWu)
            {
                sum += it.mPro;
            }

            foreach (Hero hero in mHeroList)
            {
                sum += hero.getAllEffectProperty();
            }
            foreach (SkillRole skill in mSkill)
            {
                if (skill.bAtctive)
                    sum += skill.mPro;
            }
            effectPro = sum;
        }
        return effectPro;
    }

    

    /// <summary>
    /// Ticks every skill, then only props that are in use, of ordinary type and not id 8; FindAll
    /// builds a new list on each call.
    /// </summary>
    public void Update(float delay)
    {
        foreach(SkillRole skill in mSkill)
        {
            skill.Update(delay);
        }

        List<Prop> prop = mProplist.FindAll(c => c.IsUse&& c.proptype == Prop.PropType.PutongProp && c.getId() != 8);
        foreach(Prop pro in prop)
        {
            pro.Update(delay);
        }
    }

    /// <summary>
    /// Price is looked up by how many relics are already owned, so the first purchase uses index 0;
    /// once the pool is empty it returns 0.
    /// </summary>
    public int getNextShengWuMoney()
    {
        if (mRemaindShengWu.Count > 0)
        {
            return GameConfig.Instance.getShuwuMoney(mShengWu.Count);
        }
        return 0;
    }
    /// <summary>
    /// Picks a random remaining entry, moves it from the pool to the owned list and triggers a
    /// global property refresh; returns null once the pool is empty.
    /// </summary>
    public ShengWu getOneShengWu()
    {
        if (mRemaindShengWu.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, mRemaindShengWu.Count);
            ShengWu sw = new ShengWu(mRemaindShengWu[index]);
            mShengWu.Add(sw);
            mRemaindShengWu.RemoveAt(index);
            BaseProperty.changeGlobalfPro();
            return sw;
        }
        return null;
    }




    string roleName = "001";
    int baoxiangguaiNum = 0;

    /// <summary>
    /// Text contains a {0} placeholder meant for string.Format with the character's name.
    /// </summary>
    public string getDec()
    {
        return "原本和平安宁的诺森德大陆遭到了魔物们的疯狂入侵，世界各地纷纷出现了肆虐的怪兽和魔王。故事的主角{0}是一个生来便肩负着击败这些魔王们并且恢复大陆安宁使命的勇敢少年，他会在众多传说中的英雄们的帮助下努力完成自己的使命吗？";
    }

    /// <summary>
    /// Slot 35 is capped at 800 by writing into the shared EffectProperty, so other readers of that
    /// object also see the capped value.
    /// </summary>
    public float getJinglinCD()
    {
        EffectProperty effectPro = getAllEffectProperty();

        if (effectPro.mPro[35] > 800)
        {
            effectPro.mPro[35] = 800;
        }

        Debug.Log("精灵cd" + UnityEngine.Random.Range(60.0f * (1000 - effectPro.mPro[35]) / 1000, 120.0f * (1000 - effectPro.mPro[35]) / 1000));

        // Range shrinks per mille with slot 35: at 0 it is 60 to 120 seconds, at the cap of 800 it
        // is 12 to 24.
        return UnityEngine.Random.Range(60.0f * (1000 - effectPro.mPro[35]) / 1000, 120.0f * (1000 - effectPro.mPro[35]) / 1000);
    }
    
}
