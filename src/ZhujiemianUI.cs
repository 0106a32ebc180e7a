/*
 * Runs the main clicking screen. Init copies a saved Hashtable into Role, the checkpoint, and the
 * hero, skill, prop and achievement lists; Save writes the same keys back to "data.data" every 60
 * s and whenever the app loses focus or quits. OnStart builds widgets, models and list rows from
 * whatever Role holds at that moment, so Init's data has to be in place first. Each Update
 * advances GameTime and the shared GameTimer, runs the monster countdown, lets heroes attack, and
 * routes all damage through MonsterHurt into setMonsterHP. When the health bar reaches zero,
 * setMonsterHP drops coins and chains timed steps that end in GuanKaWin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class ZhujiemianUI : UIBase
{
	/// <summary>
	/// Records which lower panel ShowItem last opened. Null is the default value of mCurItemType,
	/// so until a tab is chosen UpdateData writes no label and OnAll does nothing.
	/// </summary>
	private enum ItemType
	{
		Null,
		zhujue,
		yingxiong,
		shenqi,
		shangdian
	}

	public const string UIName = "zhujuemianUI";

	/// <summary>
	/// Set in OnStart, so Instance returns null until this screen has started.
	/// </summary>
	private static ZhujiemianUI instance;

	private GameObject yingxiongNewSprite;

	public GameObject zhujueNewSprite;

	public CheckpointProperty mGuanKaPro = new CheckpointProperty();

	private GameObject panel_dianji;

	private GameObject panel_Secen;

	private UISprite dongdaijingbi;

	private UISprite dongtaizhunshi;

	private GameObject zhujueobj;

	private GameObject jinengobj;

	private GameObject heroobj;

	private GameObject shangdianobj;

	private GameObject libaoobj;

	private GameObject wuqishengjiobj;

	public UISprite chengjiuSprite;

	private GameObject makehanghai;

	private HUDText hud_text;

	private BaseController enemy;

	private GameObject enemyobj;

	private GameTimer timer;

	private UISlider guaiwu_xuetiao;

	private UILabel guaiwu_name;

	private UILabel guaiwu_hp;

	private UILabel jinbi_label;

	private UILabel dianjigongjili_lable;

	private UILabel xialadianjigongjili_lable;

	private UISprite xiala_jinbiSprite;

	private UISprite xiala_zhanshiSprite;

	private UISprite xiala_shenqiSprite;

	private UILabel xiala_jinbilable;

	private UILabel xiala_zhuanshilable;

	private UILabel xial_shenqilable;

	private UITexture guanka_left;

	private UITexture guanka_middle;

	private UITexture guanka_right;

	private UIScrollView mScorl_zhujue;

	private UIScrollView mScorl_yingxiong;

	private UIScrollView mScorl_shenqi;

	private UIScrollView mScorl_shangdian;

	private List<UIScrollView> all_mScorl;

	private UIGrid mGrid_zhujue;

	private UIGrid mGrid_yingxiong;

	public UIGrid mGrid_shenqi;

	public UIGrid mGrid_shangdian;

	private UILabel mbossCD;

	private List<UIBase> all_items;

	private RoleItem zhujueitem;

	private TopRightContrl mTopRight;

	private UILabel mFPS;

	public Hashtable mData;

	/// <summary>
	/// Big stage whose map and thumbnails are currently loaded. Because it starts at -1, the first
	/// NextMonster call always loads them.
	/// </summary>
	private int preBigGuan = -1;

	/// <summary>
	/// True for the two seconds between TuiBian and OnTuiBianEnd. While it is set, Update still
	/// advances the timers but then returns, so the countdown, hero attacks and data refresh pause.
	/// </summary>
	private bool bTuibian;

	/// <summary>
	/// Gate for the hero-death popup. isHeroDieHero clears it after showing one popup, and nothing
	/// in this class sets it back to true.
	/// </summary>
	public bool IsShowUI = true;

	/// <summary>
	/// Same gate as IsShowUI, used for the revived-hero popup in isHeroResHero.
	/// </summary>
	public bool isShowFuhuoUI = true;

	/// <summary>
	/// Time.time of the last accepted click. OnClick derives animation speeds from the gap since
	/// this value.
	/// </summary>
	private float inputtime;

	/// <summary>
	/// Interval for held-button auto attacks in Update: 0.03 s, at most one hit per frame.
	/// </summary>
	private float attacktime = 0.03f;

	private GameTimerData timerBack;

	/// <summary>
	/// Seconds left on the current monster's timer. NextMonster sets it and Update counts it down.
	/// </summary>
	private float fbossCD;

	/// <summary>
	/// Whole second at which the next hero-death roll happens. It starts at the full monster time
	/// and drops by 5 after each roll.
	/// </summary>
	private float fivetime;

	/// <summary>
	/// Accumulates frame time while auto attack is held; Update subtracts attacktime for each hit.
	/// </summary>
	private float oncliktime;

	private bool IsShowQut;

	private string bossnametodie;

	/// <summary>
	/// Non-null while a death-sequence step is pending. setMonsterHP checks it so a monster that
	/// stays at zero HP starts the sequence only once.
	/// </summary>
	private GameTimerData mCreateMonsterTimer;

	/// <summary>
	/// Lets the countdown popup open once per countdown. Update clears it after opening the popup
	/// and sets it again when the timer runs out.
	/// </summary>
	private bool showmiaohsa = true;

	private float speedtime;

	/// <summary>
	/// True during the 1.2 s between RoleSkill and RoleSillEnd; OnClick ignores taps while it is
	/// set.
	/// </summary>
	private bool bRoleSkill;

	/// <summary>
	/// Damage of the last full second, refreshed by CurDPSTimer from mAllHurt, which MonsterHurt
	/// grows in the meantime.
	/// </summary>
	private BigNumber mCurDps = new BigNumber(0f, 0);

	private BigNumber mAllHurt = new BigNumber(0f, 0);

	/// <summary>
	/// Picks the attack clip "gongji1" to "gongji5". OnClick and the auto attack advance it and
	/// wrap from 6 back to 1.
	/// </summary>
	private int attackAnimIndex = 1;

	private Hero currenthero;

	/// <summary>
	/// Set back to true at every Update, so OnClick acts at most once per frame.
	/// </summary>
	private bool CanClick = true;

	private bool mbOnLine = true;

	/// <summary>
	/// Dirty flag set by global property events and TuiBian. The next Update consumes it to refresh
	/// Role and all rows once.
	/// </summary>
	private bool mbDateChange = true;

	/// <summary>
	/// Offline coin amount computed in SysTimeChange and paid out as coins by OnLixianCoin.
	/// </summary>
	private BigNumber lixianMonerty;

	private GameObject huofuUIobj;

	private ZhujiemianUI.ItemType mCurItemType;

	/// <summary>
	/// Current show state of the second buttons on the zhujue and yingxiong tabs. OnAll flips
	/// these, and SetAllArrow rotates the arrow to match.
	/// </summary>
	private bool ZhujueShow = true;

	private bool HeroShow = true;

	private GameObject jinlinobj;

	/// <summary>
	/// Pending spirit spawn timer. While it is non-null, ShowJingling schedules nothing new.
	/// </summary>
	private GameTimerData jinglingtimerdata;

	private GameObject baoxiangobj;

	/// <summary>
	/// One reused button row. destroybutton detaches it and CreateHeroYuanhun puts it back into the
	/// hero grid after each new hero row.
	/// </summary>
	private GameObject yuanhunUIbutton;

	/// <summary>
	/// Three slots for the stage thumbnails: xiaodituAnim slides them between these local
	/// positions.
	/// </summary>
	private Vector3 left_v3 = new Vector3(-55f, 0f, 0f);

	private Vector3 middle_v3 = new Vector3(0f, 0f, 0f);

	private Vector3 right_v3 = new Vector3(55f, 0f, 0f);

	/// <summary>
	/// Popups below are created on first use through MainUIGameObjectManage and only reactivated
	/// afterwards.
	/// </summary>
	private lianxudenglujiemianUI llui;

	private zhuanzhuanzhongjiangUI zzui;

	private libaojiemianUI libaoUI;

	private miaoshajiemianUI miaoshiui;

	public static ZhujiemianUI Instance
	{
		get
		{
			return ZhujiemianUI.instance;
		}
	}

	public void Init(object data)
	{
		// Any other object type gives null here, and the reads that follow depend on the table.
		Hashtable hashtable = data as Hashtable;
		this.mData = hashtable;
		Role.Instance.setName(Serialize.getStringFromHashtable(hashtable, "RoleName"));
		Role.Instance.SetLevel(Serialize.getIntFromHashtable(hashtable, "RoleLevel"));
		Role.Instance.DBID = Serialize.getIntFromHashtable(hashtable, "DBID");
		UnityEngine.Debug.Log("DBID:" + Role.Instance.DBID);
		Role.Instance.Money = Serialize.getBigNumberFromHashtable(hashtable, "Money");
		Role.Instance.ShengWuMoney = Serialize.getIntFromHashtable(hashtable, "ShengWuMoney");
		Role.Instance.Zhuanshi = Serialize.getIntFromHashtable(hashtable, "Zhuanshi");
		Role.Instance.BaoxiangguaiNum = Serialize.getIntFromHashtable(hashtable, "BaoxiangNum");
		this.mGuanKaPro.mCurBigGuanKa = Serialize.getIntFromHashtable(hashtable, "BigGuanKa");
		this.mGuanKaPro.mCurSmallGuanKa = Serialize.getIntFromHashtable(hashtable, "SmallGuanKa");
		this.mGuanKaPro.mState = (CheckpointProperty.TYPE)Serialize.getIntFromHashtable(hashtable, "State");
		ArrayList arrayListFromHashtable = Serialize.getArrayListFromHashtable(hashtable, "vip");
		Role.Instance.Chongzhi = Convert.ToInt32(arrayListFromHashtable[0]);
		// VipLevel is not saved; it is recomputed from Chongzhi. The vip list is read at indexes
		// 0, 2 and 3.
		Role.Instance.VipLevel = Common.getVipLevel(Role.Instance.Chongzhi);
		Role.Instance.VipGifDays = Convert.ToInt32(arrayListFromHashtable[2]);
		Role.Instance.VipGifState = Convert.ToInt32(arrayListFromHashtable[3]);
		Role.Instance.mServerVar = Serialize.getHashtableFromHashtable(hashtable, "var");
		// Server var "250" holds the achievement states joined by '-', as Save writes them. Entry
		// i of mChengjiu1 takes part i, so the string needs at least as many parts as the list.
		// For example, "0-2-5" gives states 0, 2 and 5.
		string chengjiuText = Convert.ToString(Role.Instance.getServerVarObj("250"));
		if (!string.IsNullOrEmpty(chengjiuText))
		{
			string[] chengjiuStates = chengjiuText.Split(new char[]
			{
				'-'
			});
			for (int i = 0; i < Role.Instance.mChengjiu1.Count; i++)
			{
				Role.Instance.mChengjiu1[i].State = int.Parse(chengjiuStates[i]);
			}
		}
		GameTime.Instance.SetTime(Serialize.getIntFromHashtable(hashtable, "time"));
		AchievementData1.Instance.Init(hashtable);
		// Each skill record is [ID, Level, mFireSkillTime] and is matched to Role's skills by ID.
		// Records with an unknown ID change nothing.
		ArrayList skillList = hashtable["skill"] as ArrayList;
		if (skillList != null)
		{
			foreach (ArrayList skillData in skillList)
			{
				int id = Convert.ToInt32(skillData[0]);
				int level = Convert.ToInt32(skillData[1]);
				int mFireSkillTime = Convert.ToInt32(skillData[2]);
				foreach (SkillRole skillRole in Role.Instance.mSkill)
				{
					if (skillRole.ID == id)
					{
						skillRole.Level = level;
						skillRole.mFireSkillTime = mFireSkillTime;
						break;
					}
				}
			}
		}
		ArrayList heroList = hashtable["hero"] as ArrayList;
		if (heroList != null)
		{
			// Each hero record is [ID, Level, learned skill count, IsDead, RunRetime,
			// dieAllAttack], the order Save uses. Save stores RunRetime as a string, and
			// Convert.ToInt64 parses it back.
			foreach (ArrayList heroData in heroList)
			{
				int heroId = Convert.ToInt32(heroData[0]);
				int heroLevel = Convert.ToInt32(heroData[1]);
				int skillCount = Convert.ToInt32(heroData[2]);
				bool isDead = Convert.ToBoolean(heroData[3]);
				long runRetime = Convert.ToInt64(heroData[4]);
				string dieAllAttack = Convert.ToString(heroData[5]);
				Hero herobyId = Role.Instance.getHerobyId(heroId);
				herobyId.Level = heroLevel;
				herobyId.IsDead = isDead;
				herobyId.dieAllAttack = dieAllAttack;
				UnityEngine.Debug.Log("保存的攻击力" + dieAllAttack);
				// RunRetime is restored only for dead heroes; a living hero keeps whatever value
				// getHerobyId returned.
				if (herobyId.IsDead)
				{
					herobyId.RunRetime = runRetime;
					UnityEngine.Debug.Log("跑了" + herobyId.Runtimediff() + "秒");
					UnityEngine.Debug.Log(runRetime + "读取时间");
				}
				// Save stores only how many leading skills were learned, so here each of those
				// skills is set to level 1.
				for (int j = 0; j < skillCount; j++)
				{
					herobyId.mSkill[j].Level = 1;
				}
				Role.Instance.AddHero(herobyId);
			}
		}
		ArrayList shengwuList = hashtable["shengwu"] as ArrayList;
		if (shengwuList != null)
		{
			// Each record is [ID, Level, CurrentShengwu]. The matching config moves from
			// mRemaindShengWu into a new ShengWu in mShengWu, and the break right after Remove
			// stops the loop before the changed list is enumerated again.
			foreach (ArrayList shengwuData in shengwuList)
			{
				int shengwuId = Convert.ToInt32(shengwuData[0]);
				int shengwuLevel = Convert.ToInt32(shengwuData[1]);
				int currentShengwu = Convert.ToInt32(shengwuData[2]);
				foreach (Dictionary<string, string> shengwuConfig in Role.Instance.mRemaindShengWu)
				{
					if (shengwuConfig["ID"] == shengwuId.ToString())
					{
						ShengWu shengWu = new ShengWu(shengwuConfig);
						Role.Instance.mRemaindShengWu.Remove(shengwuConfig);
						shengWu.Level = shengwuLevel;
						shengWu.CurrentShengwu = currentShengwu;
						Role.Instance.mShengWu.Add(shengWu);
						break;
					}
				}
			}
		}
		ArrayList arrayList7 = hashtable["prop"] as ArrayList;
		if (arrayList7 != null)
		{
			// Prop records are matched to mProplist by position k, not by ID. Save writes them in
			// the same list order, and a saved list longer than mProplist would index past its
			// end.
			for (int k = 0; k < arrayList7.Count; k++)
			{
				ArrayList arrayList9 = arrayList7[k] as ArrayList;
				bool isUse2 = Convert.ToBoolean(arrayList9[0]);
				long runRetime3 = Convert.ToInt64(arrayList9[1]);
				float resurgencetime = Convert.ToSingle(arrayList9[2]);
				Prop prop = Role.Instance.mProplist[k];
				prop.IsUse = isUse2;
				prop.RunRetime = runRetime3;
				prop.Resurgencetime = resurgencetime;
				// The prop is still inside its effect time. Ids 10 and 11 turn on ProteceHero,
				// which skips the hero-death rolls in Update; any other prop reapplies its effect
				// through OnsetEffect(false).
				if (prop.Runtimediff() < prop.Resurgencetime)
				{
					if (prop.getId() == 10 || prop.getId() == 11)
					{
						Role.Instance.ProteceHero = true;
					}
					else
					{
						prop.OnsetEffect(false);
					}
				}
			}
		}
		// Format is "key:value" pairs joined by '-'. For example, "3:1-7:2" calls
		// setmPropVarInt(3, 1) and then setmPropVarInt(7, 2). An empty string, which Save writes
		// for an empty dictionary, is skipped.
		string stringFromHashtable = Serialize.getStringFromHashtable(hashtable, "mProp");
		if (!string.IsNullOrEmpty(stringFromHashtable))
		{
			string[] array2 = stringFromHashtable.Split(new char[]
			{
				'-'
			});
			for (int l = 0; l < array2.Length; l++)
			{
				string[] array3 = array2[l].Split(new char[]
				{
					':'
				});
				Role.Instance.setmPropVarInt(Convert.ToInt32(array3[0]), Convert.ToInt32(array3[1]));
			}
		}
		// Convert.ToBoolean on a missing key, which reads as null, yields false, so older saves
		// turn both flags off.
		bool isShowNewHero = Convert.ToBoolean(hashtable["showNewHero"]);
		bool isShowNewHeroFuhuo = Convert.ToBoolean(hashtable["showNewHeroFuhuo"]);
		Common.isShowNewHero = isShowNewHero;
		Common.isShowFuhuoHero = isShowNewHeroFuhuo;
		base.gameObject.SetActive(true);
		// Each Init call adds one more SysTimeChange subscription to GameTime.TimerEvent.
		GameTime.Instance.TimerEvent += new GameTime.GlobalProEventHandler(this.SysTimeChange);
	}

	private void OnJIhuoMaBack(object msg, int bakcID)
	{
		// The reply is [success flag, value], and only the log differs between the two outcomes.
		ArrayList arrayList = msg as ArrayList;
		if (Convert.ToBoolean(arrayList[0]))
		{
			UnityEngine.Debug.Log("激活码成功:" + arrayList[1]);
			return;
		}
		UnityEngine.Debug.Log("激活码无效");
	}

	public void Save()
	{
		// Keys mirror those read in Init, so a key renamed on one side must be renamed on the
		// other.
		Hashtable hashtable = new Hashtable();
		hashtable.Add("RoleName", Role.Instance.getName());
		hashtable.Add("RoleLevel", Role.Instance.Level);
		hashtable.Add("BigGuanKa", this.mGuanKaPro.mCurBigGuanKa);
		hashtable.Add("SmallGuanKa", this.mGuanKaPro.mCurSmallGuanKa);
		// Writes the State property, while Init restores into the mState field.
		hashtable.Add("State", (int)this.mGuanKaPro.State);
		Serialize.setBigNumberToHashtable(hashtable, "Money", Role.Instance.Money);
		hashtable.Add("ShengWuMoney", Role.Instance.ShengWuMoney);
		hashtable.Add("Zhuanshi", Role.Instance.Zhuanshi);
		hashtable.Add("BaoxiangNum", Role.Instance.BaoxiangguaiNum);
		ArrayList skillList = new ArrayList();
		foreach (SkillRole skillRole in Role.Instance.mSkill)
		{
			// Unlearned skills are left out, so after loading they keep their default level.
			if (skillRole.Level > 0)
			{
				ArrayList skillData = new ArrayList();
				skillData.Add(skillRole.ID);
				skillData.Add(skillRole.Level);
				skillData.Add(skillRole.mFireSkillTime);
				skillList.Add(skillData);
			}
		}
		hashtable.Add("skill", skillList);
		ArrayList heroList = new ArrayList();
		foreach (Hero hero in Role.Instance.mHeroList)
		{
			int skillCount = 0;
			// Counts learned skills from the start up to the first unlearned one. For example,
			// levels 3, 1, 0, 2 give a count of 2, and Init sets those two to level 1.
			foreach (SkillHero skillHero in hero.mSkill)
			{
				if (skillHero.Level > 0)
				{
					skillCount++;
				}
				else
				{
					break;
				}
			}
			ArrayList heroData = new ArrayList();
			heroData.Add(hero.ID);
			heroData.Add(hero.Level);
			heroData.Add(skillCount);
			heroData.Add(hero.IsDead);
			heroData.Add(hero.RunRetime.ToString());
			heroData.Add(hero.dieAllAttack);
			heroList.Add(heroData);
		}
		hashtable.Add("hero", heroList);
		ArrayList shengwuList = new ArrayList();
		foreach (ShengWu shengWu in Role.Instance.mShengWu)
		{
			ArrayList shengwuData = new ArrayList();
			shengwuData.Add(shengWu.ID);
			shengwuData.Add(shengWu.Level);
			shengwuData.Add(shengWu.CurrentShengwu);
			shengwuList.Add(shengwuData);
		}
		hashtable.Add("shengwu", shengwuList);
		StringBuilder stringBuilder = new StringBuilder();
		foreach (Achievement1 chengjiu in Role.Instance.mChengjiu1)
		{
			stringBuilder.Append(chengjiu.State);
			stringBuilder.Append('-');
		}
		string joinedStates = stringBuilder.ToString();
		// Drops the trailing '-'. This needs at least one achievement, because an empty builder
		// would give Substring a length of -1 and throw.
		string chengjiuText = joinedStates.Substring(0, joinedStates.Length - 1);
		Role.Instance.setServerVarObj("250", chengjiuText);
		// The joined states also go to the server var store, with Common.Back as the completion
		// callback.
		Role.Instance.UpdateServerVar(new CallBack0_Arg1<bool>(new CallBack0_Arg1<bool>.EventHandler(Common.Back)));
		AchievementData1.Instance.Save(hashtable);
		ArrayList arrayList7 = new ArrayList();
		// Writes one [IsUse, RunRetime, Resurgencetime] record per prop, in list order, which Init
		// reads back by index.
		foreach (Prop current5 in Role.Instance.mProplist)
		{
			ArrayList arrayList8 = new ArrayList();
			arrayList8.Add(current5.IsUse);
			arrayList8.Add(current5.RunRetime.ToString());
			arrayList8.Add(current5.Resurgencetime.ToString());
			arrayList7.Add(arrayList8);
		}
		hashtable.Add("prop", arrayList7);
		StringBuilder stringBuilder2 = new StringBuilder();
		foreach (KeyValuePair<int, int> current6 in Role.Instance.mProp)
		{
			stringBuilder2.Append(current6.Key + ":" + current6.Value);
			stringBuilder2.Append("-");
		}
		string str = stringBuilder2.ToString();
		UnityEngine.Debug.Log(str + "道具字典");
		// An empty mProp dictionary leaves the string empty, and Init skips empty strings.
		string obj = string.Empty;
		if (!string.IsNullOrEmpty(str))
		{
			obj = str.Substring(0, str.Length - 1);
		}
		hashtable.Add("mProp", obj);
		hashtable.Add("showNewHero", Common.isShowNewHero);
		hashtable.Add("showNewHeroFuhuo", Common.isShowFuhuoHero);
		// Written locally under the file name "data.data".
		Serialize.Instance.Save(hashtable, "data.data");
	}

	private void Awake()
	{
		// SDK is initialised in Awake, ahead of OnStart, which already reads SDK.getSDKUserID.
		SDK.Init();
	}

	/// <summary>
	/// Binds widgets by index through mBind, spawns the models and list rows, hooks Role,
	/// BaseProperty and checkpoint events, and starts the self-rearming timers. The indexes must
	/// match the bound prefab.
	/// </summary>
	protected override void OnStart()
	{
		MusicManager.Instance.MyEventMusic += new MusicManager.MyDelegateMusic(this.MusicPlay);
		AchievementData.Instance.Init();
		ZhujiemianUI.instance = this;
		this.yingxiongNewSprite = this.mBind.getObject<GameObject>(10);
		this.zhujueNewSprite = this.mBind.getObject<GameObject>(11);
		this.dongdaijingbi = this.mBind.getUI<UISprite>(27);
		this.dongtaizhunshi = this.mBind.getUI<UISprite>(31);
		this.zhujueobj = this.mBind.getObject<GameObject>(1);
		this.jinengobj = this.mBind.getObject<GameObject>(2);
		this.heroobj = this.mBind.getObject<GameObject>(3);
		this.shangdianobj = this.mBind.getObject<GameObject>(9);
		this.wuqishengjiobj = this.mBind.getObject<GameObject>(17);
		this.jinlinobj = this.mBind.getObject<GameObject>(15);
		this.baoxiangobj = this.mBind.getObject<GameObject>(16);
		this.chengjiuSprite = this.mBind.getUI<UISprite>(30);
		this.timer = new GameTimer();
		this.all_mScorl = new List<UIScrollView>();
		this.all_items = new List<UIBase>();
		this.mScorl_zhujue = this.mBind.getUI<UIScrollView>(6);
		this.mScorl_yingxiong = this.mBind.getUI<UIScrollView>(10);
		this.mScorl_shenqi = this.mBind.getUI<UIScrollView>(11);
		this.mScorl_shangdian = this.mBind.getUI<UIScrollView>(12);
		this.mGrid_zhujue = this.mBind.getUI<UIGrid>(5);
		this.mGrid_yingxiong = this.mBind.getUI<UIGrid>(13);
		this.mGrid_shenqi = this.mBind.getUI<UIGrid>(14);
		this.mGrid_shangdian = this.mBind.getUI<UIGrid>(15);
		// TopRightContrl receives the same CheckpointProperty instance, so both see the same stage
		// changes.
		this.mTopRight = this.mBind.getObject<GameObject>(6).AddComponent<TopRightContrl>();
		this.mTopRight.setCheckPoit(this.mGuanKaPro);
		RoleControlUI roleControlUI = this.mBind.getUI<UIWidget>(28).gameObject.AddComponent<RoleControlUI>();
		roleControlUI.Init(this);
		this.makehanghai = this.mBind.getObject<GameObject>(0);
		this.guaiwu_xuetiao = this.mBind.getUI<UISlider>(1);
		this.guaiwu_name = this.mBind.getUI<UILabel>(2);
		this.guaiwu_hp = this.mBind.getUI<UILabel>(3);
		this.jinbi_label = this.mBind.getUI<UILabel>(4);
		this.dianjigongjili_lable = this.mBind.getUI<UILabel>(17);
		this.xialadianjigongjili_lable = this.mBind.getUI<UILabel>(18);
		this.xiala_jinbiSprite = this.mBind.getUI<UISprite>(19);
		this.xiala_shenqiSprite = this.mBind.getUI<UISprite>(20);
		this.xiala_zhanshiSprite = this.mBind.getUI<UISprite>(21);
		this.xiala_jinbilable = this.mBind.getUI<UILabel>(22);
		this.xial_shenqilable = this.mBind.getUI<UILabel>(23);
		this.xiala_zhuanshilable = this.mBind.getUI<UILabel>(24);
		this.mFPS = this.mBind.getUI<UILabel>(30);
		this.guanka_left = this.mBind.getUI<UITexture>(7);
		this.guanka_middle = this.mBind.getUI<UITexture>(8);
		this.guanka_right = this.mBind.getUI<UITexture>(9);
		this.panel_dianji = this.mBind.getObject<GameObject>(4);
		this.panel_Secen = this.mBind.getObject<GameObject>(8);
		this.hud_text = this.makehanghai.GetComponent<HUDText>();
		this.mbossCD = this.mBind.getUI<UILabel>(26);
		// The player model is parented to panel_dianji, the same panel as hero and monster models,
		// and Role takes its BaseController.
		GameObject zhujueModel = UnityEngine.Object.Instantiate(Resources.Load("Model/zhujue01")) as GameObject;
		zhujueModel.transform.parent = this.panel_dianji.transform;
		zhujueModel.transform.localScale = new Vector3(80f, 80f, 80f);
		zhujueModel.transform.localPosition = new Vector3(0f, 45f, 0f);
		Role.Instance.SetController(zhujueModel.GetComponentInChildren<BaseController>());
		GameObject zhujueRow = UnityEngine.Object.Instantiate(this.zhujueobj) as GameObject;
		zhujueRow.transform.parent = this.mGrid_zhujue.transform;
		zhujueRow.transform.localPosition = Vector3.one;
		zhujueRow.transform.localScale = Vector3.one;
		zhujueRow.SetActive(true);
		this.zhujueitem = zhujueRow.AddComponent<RoleItem>();
		this.zhujueitem.Init(Role.Instance);
		Role.Instance.MoneyEvent += new BaseProperty.MoneyEventHandler(this.MoneyEventHandler);
		// Reassigns Money through its setter right after MoneyEventHandler is attached, so any
		// event the setter raises reaches the new handler and fills the labels.
		Role.Instance.Money = Role.Instance.Money;
		BaseProperty.GlobalPropEvent += new BaseProperty.GlobalProEventHandler(this.globalProChange);
		// all_items keeps the RoleItem first, then HeroItem rows, then SkillItem rows. Update
		// refreshes them in this order, and TuiBian removes only the HeroItem entries.
		this.all_items.Add(this.zhujueitem);
		// Heroes loaded by Init get a row and a model here. Reassigning IsDead to itself runs its
		// setter again now that a controller is attached.
		foreach (Hero hero in Role.Instance.mHeroList)
		{
			GameObject heroRow = UnityEngine.Object.Instantiate(this.heroobj) as GameObject;
			heroRow.transform.parent = this.mGrid_yingxiong.transform;
			heroRow.transform.localPosition = Vector3.one;
			heroRow.transform.localScale = Vector3.one;
			heroRow.SetActive(true);
			HeroItem heroItem = heroRow.AddComponent<HeroItem>();
			heroItem.Init(hero, new CallBack0(new CallBack0.EventHandler(this.ShowNextHeroAndSHilihua)));
			this.all_items.Add(heroItem);
			UnityEngine.Debug.Log("小伙伴资源" + hero.getRes());
			GameObject heroModel = UnityEngine.Object.Instantiate(Resources.Load("Model/xiaohuoban/" + hero.getRes())) as GameObject;
			heroModel.transform.parent = this.panel_dianji.transform;
			heroModel.transform.localPosition = hero.getPositionVe3();
			heroModel.transform.localScale = new Vector3(60f, 60f, 60f);
			hero.setControl(heroModel.GetComponentInChildren<BaseController>());
			hero.IsDead = hero.IsDead;
		}
		// Adds one more row for the next hero that can be bought, after the owned heroes.
		this.ShowNextHero();
		this.CreateShop();
		foreach (SkillRole skillRole in Role.Instance.mSkill)
		{
			GameObject skillRow = UnityEngine.Object.Instantiate(this.jinengobj) as GameObject;
			skillRow.transform.parent = this.mGrid_zhujue.transform;
			skillRow.transform.localPosition = Vector3.one;
			skillRow.transform.localScale = Vector3.one;
			skillRow.SetActive(true);
			SkillItem skillItem = skillRow.AddComponent<SkillItem>();
			skillItem.Init(skillRole);
			this.all_items.Add(skillItem);
		}
		this.mGrid_zhujue.Reposition();
		this.dianjigongjili_lable.text = "250";
		// The first monster is built before NextMonster is subscribed to SelfPropEvent. After
		// that, checkpoint changes rebuild the monster through the event.
		this.NextMonster();
		// EventDelegate finds OnClick by name, so renaming that method silently breaks taps on
		// this panel.
		this.mBind.getObject<GameObject>(4).GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(this, "OnClick"));
		this.mGuanKaPro.SelfPropEvent += new CheckpointProperty.SelfProEventHandler(this.NextMonster);
		Role.Instance.SelfPropEvent += new BaseProperty.SelfProEventHandler(this.UpdateData);
		this.UpdateData();
		// CurDPSTimer, SaveDateTimer and GetUserID each register themselves again when they fire,
		// so every one of these timers runs once and is re-armed.
		this.timer.register(1f, new CallBack0(new CallBack0.EventHandler(this.CurDPSTimer)));
		this.SetUIScrollView();
		this.ShowJingling();
		this.OnRunFont();
		this.ShowBisai();
		this.timer.register(60f, new CallBack0(new CallBack0.EventHandler(this.SaveDateTimer)));
		this.mBind.getUI<UILabel>(33).text = string.Format("用户ID：{0}", SDK.getSDKUserID().ToString());
		this.timer.register(5f, new CallBack0(new CallBack0.EventHandler(this.GetUserID)));
		this.IsHasJiangli();
		AchievementData1.Instance.AchievementEvent += new AchievementData1.AchievementDlegate(this.IsHasJiangli);
		// The sign-in marker shows when more than 86400 s have passed since qiandaoTime, or when
		// it reads -1. For example, a stored 1000 and a current time of 90000 give 89000, which is
		// over 86400, so SetSign(true) runs.
		int serverVarInt = Role.Instance.getServerVarInt(Common.qiandaoTime);
		int time = GameTime.Instance.GetTime();
		int num = time - serverVarInt;
		int serverVarInt2 = Role.Instance.getServerVarInt(Common.qiandaoState);
		if (num > 86400 || serverVarInt == -1)
		{
			this.SetSign(true);
		}
		else
		{
			this.SetSign(false);
		}
	}

	private void GetUserID()
	{
		// The first refresh comes 5 s after OnStart; each later refresh comes 60 s after the
		// previous one.
		this.mBind.getUI<UILabel>(33).text = string.Format("用户ID：{0}", SDK.getSDKUserID().ToString());
		this.timer.register(60f, new CallBack0(new CallBack0.EventHandler(this.GetUserID)));
	}

	private void SaveDateTimer()
	{
		// Re-arms the timer before saving, so the 60 s cycle continues on its own.
		this.timer.register(60f, new CallBack0(new CallBack0.EventHandler(this.SaveDateTimer)));
		this.Save();
	}

	public void ShowBisai()
	{
		ArrayList bisai = null;
		// mData is the table passed to Init, so Init must have run before this method.
		if (this.mData.ContainsKey("bisai"))
		{
			bisai = (this.mData["bisai"] as ArrayList);
		}
		// The button shows on Wednesdays and Saturdays by GameTime, or on any day when the saved
		// "bisai" list starts with a value above 1.
		if (GameTime.Instance.Now.DayOfWeek == DayOfWeek.Wednesday || GameTime.Instance.Now.DayOfWeek == DayOfWeek.Saturday || (bisai != null && Convert.ToInt32(bisai[0]) > 1))
		{
			this.mBind.getEventTarget<UIEventTrigger>(13).gameObject.SetActive(true);
			return;
		}
		this.mBind.getEventTarget<UIEventTrigger>(13).gameObject.SetActive(false);
	}

	public void OnBisai()
	{
		ArrayList bisai = null;
		if (this.mData.ContainsKey("bisai"))
		{
			bisai = (this.mData["bisai"] as ArrayList);
		}
		// A bisai id above 1 with a three-entry list opens the reward screen, a shorter list opens
		// the in-progress screen, and anything else opens the join screen.
		if (bisai != null && Convert.ToInt32(bisai[0]) > 1)
		{
			if (bisai.Count == 3)
			{
				UnityEngine.Debug.Log("比赛已经结束");
				MainUIGameObjectManage.Instance.ShowUI<BiSaiLingJIangUI>(BiSaiLingJIangUI.uiname);
			}
			else
			{
				UnityEngine.Debug.Log("比赛ＩＤ：" + Convert.ToInt32(bisai[0]));
				MainUIGameObjectManage.Instance.ShowUI<BiSaiZhongUI>(BiSaiZhongUI.uiname);
			}
		}
		else
		{
			MainUIGameObjectManage.Instance.ShowUI<CanJiaBiSaiUI>(CanJiaBiSaiUI.uiname);
		}
	}

	public void playRoleSkill()
	{
		Role.Instance.roleController.PlaySkill(string.Empty);
	}

	private void ShowNextHero()
	{
		// When no hero is left to show, nothing changes and no row is added.
		this.currenthero = Role.Instance.getNextShowHero();
		if (this.currenthero != null)
		{
			// Detaches the reused button first, so CreateHeroYuanhun can append it after the new
			// hero row.
			this.destroybutton();
			GameObject heroRow = UnityEngine.Object.Instantiate(this.heroobj) as GameObject;
			heroRow.transform.parent = this.mGrid_yingxiong.transform;
			heroRow.transform.localPosition = Vector3.one;
			heroRow.transform.localScale = Vector3.one;
			heroRow.SetActive(true);
			HeroItem heroItem = heroRow.AddComponent<HeroItem>();
			heroItem.Init(this.currenthero, new CallBack0(new CallBack0.EventHandler(this.ShowNextHeroAndSHilihua)));
			this.all_items.Add(heroItem);
			this.mGrid_yingxiong.Reposition();
			this.CreateHeroYuanhun();
		}
	}

	private void ShowNextHeroAndSHilihua()
	{
		// HeroItem calls this method through its callback. It gives currenthero a model with a
		// summon effect, then shows the following hero.
		if (this.currenthero == null)
		{
			UnityEngine.Debug.Log("没有英雄了");
			return;
		}
		GameObject heroModel = UnityEngine.Object.Instantiate(Resources.Load("Model/xiaohuoban/" + this.currenthero.getRes())) as GameObject;
		heroModel.transform.parent = this.panel_dianji.transform;
		heroModel.transform.localPosition = this.currenthero.getPositionVe3();
		heroModel.transform.localScale = new Vector3(60f, 60f, 60f);
		heroModel.GetComponentInChildren<BaseController>().PlayEffect(Common.SkillEffect, "zhaohuan_texiao");
		this.currenthero.setControl(heroModel.GetComponentInChildren<BaseController>());
		this.ShowNextHero();
		this.UpdateData();
	}

	private void NextMonster()
	{
		// Map and thumbnail textures reload only when the big stage changes. Small-stage changes
		// just rebuild the monster.
		if (this.preBigGuan != this.mGuanKaPro.mCurBigGuanKa)
		{
			AchievementData1.Instance.Checkpoint = new BigNumber(this.mGuanKaPro.mCurBigGuanKa);
			this.preBigGuan = this.mGuanKaPro.mCurBigGuanKa;
			int mapID = this.mGuanKaPro.getMapID();
			this.mBind.getUI<UITexture>(29).mainTexture = (Resources.Load<Texture>("map/" + mapID));
			// Position of the stage within its map, from 1 to 5. For example, big stage 7 gives 2,
			// and big stage 10 gives 5, so the right thumbnail comes from the next map's stage 1.
			int stageInMap = (this.mGuanKaPro.mCurBigGuanKa - 1) % 5 + 1;
			if (this.mGuanKaPro.mCurBigGuanKa > 1)
			{
				// Stage 1 of a map takes its left thumbnail from the previous map's stage 5. For
				// example, big stage 11 shows the previous map's "_5".
				if (stageInMap == 1)
				{
					this.guanka_left.mainTexture = (Resources.Load<Texture>("smallmap/" + this.mGuanKaPro.getPreMapID() + "_5"));
				}
				else
				{
					this.guanka_left.mainTexture = (Resources.Load<Texture>("smallmap/" + mapID + "_" + (stageInMap - 1)));
				}
			}
			this.guanka_middle.mainTexture = (Resources.Load<Texture>("smallmap/" + mapID + "_" + stageInMap));
			if (stageInMap == 5)
			{
				this.guanka_right.mainTexture = (Resources.Load<Texture>("smallmap/" + this.mGuanKaPro.getNextMapID() + "_1"));
			}
			else
			{
				this.guanka_right.mainTexture = (Resources.Load<Texture>("smallmap/" + mapID + "_" + (stageInMap + 1)));
			}
			this.xiaodituAnim();
		}
		// Big stage 1 has no previous stage, so its left thumbnail stays hidden.
		if (this.mGuanKaPro.mCurBigGuanKa == 1)
		{
			this.guanka_left.gameObject.SetActive(false);
		}
		else
		{
			this.guanka_left.gameObject.SetActive(true);
		}
		// The three labels show big stage minus one, the big stage itself, and plus one.
		this.guanka_left.transform.GetChild(0).GetComponent<UILabel>().text = (this.mGuanKaPro.mCurBigGuanKa - 1).ToString();
		this.guanka_middle.transform.GetChild(0).GetComponent<UILabel>().text = this.mGuanKaPro.mCurBigGuanKa.ToString();
		this.guanka_right.transform.GetChild(0).GetComponent<UILabel>().text = (this.mGuanKaPro.mCurBigGuanKa + 1).ToString();
		// Unity's bool conversion is false for a destroyed controller too, so an enemy removed by
		// the death sequence is not destroyed a second time.
		if (this.enemy)
		{
			UnityEngine.Object.Destroy(this.enemyobj);
		}
		this.enemyobj = (UnityEngine.Object.Instantiate(this.mGuanKaPro.CreateMonster()) as GameObject);
		this.guaiwu_name.text = this.mGuanKaPro.GetGuaiwuName();
		this.enemyobj.transform.parent = this.panel_dianji.transform;
		UnityEngine.Debug.Log("NextMonster");
		// The monster starts at scale 0 and grows over 0.2 s to GetGuaiwuSize, with z fixed at 98.
		this.enemyobj.transform.localScale = new Vector3(0f, 0f, 0f);
		this.enemyobj.transform.localPosition = new Vector3(0f, 0f, 0f);
		TweenScale.Begin(this.enemyobj, 0.2f, new Vector3(this.mGuanKaPro.GetGuaiwuSize(), this.mGuanKaPro.GetGuaiwuSize(), 98f));
		this.enemy = this.enemyobj.GetComponentInChildren<BaseController>();
		if (this.mGuanKaPro.IsBoss() && this.mGuanKaPro.State == CheckpointProperty.TYPE.TYPE_CHONGGUAN)
		{
			ZhujiemianUI.Instance.SHowBossNameAnim();
		}
		this.setMonsterHP(this.mGuanKaPro.mCurMonsterHp, this.mGuanKaPro.mMaxMonsterHp);
		// A positive monster time starts the countdown. fivetime begins at the full time, so with
		// 30 s the hero-death rolls happen at 30, 25, 20 and so on.
		this.fbossCD = this.mGuanKaPro.getMonsterTime();
		if (this.fbossCD > 0f)
		{
			this.fivetime = this.fbossCD;
			this.mbossCD.gameObject.SetActive(true);
			this.mbossCD.text = string.Format("{0:F1}", this.fbossCD);
			this.mbossCD.transform.GetChild(0).GetComponent<UISprite>().fillAmount = 1f;
		}
		else
		{
			this.mbossCD.gameObject.SetActive(false);
		}
		// Offers at most one queued dead hero per new monster.
		this.isHeroDieHero();
	}

	private void isHeroDieHero()
	{
		// Dequeues only when the popup gate is open. The boss name recorded at the time of death
		// goes with the hero.
		if (Role.Instance.mDieHeroQueue.Count != 0 && this.IsShowUI)
		{
			UnityEngine.Debug.Log("来了");
			MainUIGameObjectManage.Instance.ShowUI<yingxiongfuhuoTipUI>(yingxiongfuhuoTipUI.uiname).GetComponent<yingxiongfuhuoTipUI>().Init(Role.Instance.mDieHeroQueue.Dequeue(), this.bossnametodie);
			this.IsShowUI = false;
		}
	}

	private void isHeroResHero()
	{
		// Checked every Update. Both the global flag and isShowFuhuoUI must allow the popup, and
		// one revived hero is dequeued per popup.
		if (!Common.isShowFuhuoHero)
		{
			return;
		}
		if (Role.Instance.mResHeroQueue.Count != 0 && this.isShowFuhuoUI)
		{
			MainUIGameObjectManage.Instance.ShowUI<YingxiongFuhuoJiemianUI>(YingxiongFuhuoJiemianUI.uiname).GetComponent<YingxiongFuhuoJiemianUI>().Init(Role.Instance.mResHeroQueue.Dequeue());
			this.isShowFuhuoUI = false;
		}
	}

	public void MonsterHurt(BigNumber v)
	{
		// mAllHurt feeds the one-second DPS figure. Damage is still applied after HP has reached
		// zero; mCreateMonsterTimer keeps the death sequence from starting twice.
		this.mAllHurt += v;
		this.mGuanKaPro.mCurMonsterHp -= v;
		this.setMonsterHP(this.mGuanKaPro.mCurMonsterHp, this.mGuanKaPro.mMaxMonsterHp);
	}

	public void MonsterHurt50()
	{
		// Deals half of the maximum HP in one call.
		this.MonsterHurt(this.mGuanKaPro.mMaxMonsterHp / 2f);
	}

	public void MonsterMiaoSha()
	{
		this.MonsterHurt(new BigNumber(999f, 999));
	}

	/// <summary>
	/// Rebirth reward. levelSum is the sum of all hero levels, and MaxHP_Pro_AddPower scales both parts per
	/// thousand. For example, levels summing to 500 with MaxHP_Pro_AddPower = 200 give floor(1.5 * 1.2) = 1.
	/// </summary>
	public void TuiBian()
	{
		// Hero attacks and the countdown pause in Update from here until OnTuiBianEnd.
		this.bTuibian = true;
		int levelSum = 0;
		foreach (Hero hero in Role.Instance.mHeroList)
		{
			levelSum += hero.Level;
		}
		EffectProperty allEffectProperty = Role.Instance.getAllEffectProperty();
		int levelReward = Mathf.FloorToInt((1f + levelSum / 1000f) * (1f + allEffectProperty.mPro[(int)EffectPropertyType.MaxHP_Pro_AddPower] / 1000f));
		int stageReward = 0;
		// The stage bonus counts only past stage 70, in whole steps of ten. At stage 95, stageSteps = 2,
		// giving (1+2)*2/2 = 3, then floor(3 * 1.2) = 3. The total award is 2 * (1 + 3) = 8.
		if (this.mGuanKaPro.mCurBigGuanKa > 70)
		{
			int stageSteps = (this.mGuanKaPro.mCurBigGuanKa - 70) / 10;
			stageReward = Mathf.FloorToInt((float)(1 + stageSteps) * (float)stageSteps / 2f * (1f + allEffectProperty.mPro[(int)EffectPropertyType.MaxHP_Pro_AddPower] / 1000f));
		}
		Role.Instance.ShengWuMoney += 2 * (levelReward + stageReward);
		// Walks backwards so RemoveAt does not shift entries that are still unvisited. Only
		// HeroItem rows are removed; the RoleItem and SkillItem rows stay.
		for (int i = this.all_items.Count - 1; i >= 0; i--)
		{
			if (this.all_items[i] is HeroItem)
			{
				UnityEngine.Object.DestroyImmediate(this.all_items[i].gameObject);
				this.all_items.RemoveAt(i);
			}
		}
		// The button is destroyed, and the ShowNextHero call below creates a fresh one through
		// CreateHeroYuanhun.
		UnityEngine.Object.DestroyImmediate(this.yuanhunUIbutton);
		this.yuanhunUIbutton = null;
		Role.Instance.TuiBian();
		this.ShowNextHero();
		this.mGrid_yingxiong.enabled = true;
		this.mGrid_yingxiong.Reposition();
		// Asks the next Update to refresh Role and every row after the reset.
		this.mbDateChange = true;
		this.IsShowNewSprite();
		MainUIGameObjectManage.Instance.ShowUI<QiehuanUI>(QiehuanUI.uiname).GetComponent<QiehuanUI>().Init("蜕变", string.Empty);
		// The checkpoint and money are reset 2 s later, while the QiehuanUI transition is on
		// screen.
		this.timer.register(2f, new CallBack0(new CallBack0.EventHandler(this.OnTuiBianEnd)));
	}

	private void OnTuiBianEnd()
	{
		this.bTuibian = false;
		// Drops the reference to any pending death step before the checkpoint resets.
		this.mCreateMonsterTimer = null;
		this.mGuanKaPro.Reset();
		// Destroys every object tagged Coin before Money is set to zero.
		GameObject[] coins = GameObject.FindGameObjectsWithTag(Tags.Coin);
		for (int i = 0; i < coins.Length; i++)
		{
			UnityEngine.Object.Destroy(coins[i]);
		}
		Role.Instance.Money = new BigNumber(0f, 0);
	}

	private void OnExitGame(bool b)
	{
		// Quits only when the exit dialog confirms; otherwise it just clears the dialog flag.
		if (b)
		{
			Application.Quit();
		}
		this.IsShowQut = false;
	}

	private void Update()
	{
		// Escape hands exit to the SDK and skips everything else this frame, including the timers.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.IsShowQut = true;
			SDK.Exit();
			return;
		}
		// Auto attack while the button is held. Subtracting the interval keeps the leftover time:
		// a 0.05 s frame gives one hit and leaves 0.02 s. A frame gives at most one hit even when
		// more than one interval has passed.
		if (Input.GetMouseButton(0) && Role.Instance.autoOnClick)
		{
			this.oncliktime += Time.deltaTime;
			if (this.oncliktime > this.attacktime)
			{
				this.oncliktime -= this.attacktime;
				this.FengshenAttack();
				Role.Instance.roleController.GetAnimator().Play("gongji" + this.attackAnimIndex);
				this.attackAnimIndex++;
				if (this.attackAnimIndex >= 6)
				{
					this.attackAnimIndex = 1;
				}
			}
		}
		// Game time and timers advance before the bTuibian check, so OnTuiBianEnd can still fire
		// during the pause.
		GameTime.Instance.Update(Time.deltaTime);
		this.CanClick = true;
		this.timer.update(Time.deltaTime);
		if (this.bTuibian)
		{
			return;
		}
		if (this.mbossCD.gameObject.activeSelf)
		{
			// Opens the countdown popup when 10 or fewer whole seconds remain and the HP fraction
			// is above the time fraction. For example, 8 s left of 30 gives a fill of about 0.27,
			// and an HP bar at 0.5 opens the popup. showmiaohsa allows this once per countdown.
			if (Mathf.FloorToInt(this.fbossCD) <= 10 && this.guaiwu_xuetiao.value > this.mbossCD.transform.GetChild(0).GetComponent<UISprite>().fillAmount)
			{
				if (this.miaoshiui == null)
				{
					this.miaoshiui = MainUIGameObjectManage.Instance.ShowUI<miaoshajiemianUI>(miaoshajiemianUI.uiname);
				}
				if (!this.miaoshiui.gameObject.activeSelf && this.showmiaohsa)
				{
					this.miaoshiui.gameObject.SetActive(true);
					this.showmiaohsa = false;
				}
			}
			// Both sides are whole seconds, so the roll happens in the frame where the floored
			// time reaches fivetime, and then fivetime moves 5 s lower.
			if (Mathf.FloorToInt(this.fbossCD) == this.fivetime)
			{
				this.fivetime -= 5f;
				UnityEngine.Debug.Log("计算随机死亡概率");
				float dieRoll = UnityEngine.Random.Range(0f, 1f);
				float heroDieprobability = this.mGuanKaPro.getHeroDieprobability(Mathf.FloorToInt(this.fbossCD));
				UnityEngine.Debug.Log(dieRoll);
				UnityEngine.Debug.Log(heroDieprobability);
				// With ProteceHero set by a protective prop, the roll is logged and nothing else
				// happens.
				if (!Role.Instance.ProteceHero)
				{
					if (dieRoll < heroDieprobability)
					{
						UnityEngine.Debug.Log("英雄要死亡");
						// Picks one random living hero, plays the lightning and death effects at
						// its position, marks it dead, and queues it for the popup on the next
						// NextMonster.
						List<Hero> aliveHeroes = Role.Instance.mHeroList.FindAll((Hero c) => !c.IsDead);
						if (aliveHeroes.Count != 0)
						{
							int index = UnityEngine.Random.Range(0, aliveHeroes.Count);
							Hero hero = aliveHeroes[index];
							GameObject shandianEffect = UnityEngine.Object.Instantiate(Resources.Load(Common.SkillEffect + "BOSSshandian_texiao")) as GameObject;
							shandianEffect.transform.parent = this.panel_dianji.transform;
							shandianEffect.transform.localPosition = hero.getPositionVe3();
							shandianEffect.AddComponent<EffectSpeedControl>();
							GameObject siwangEffect = UnityEngine.Object.Instantiate(Resources.Load(Common.SkillEffect + "siwang_texiao")) as GameObject;
							siwangEffect.transform.parent = this.panel_dianji.transform;
							siwangEffect.transform.localPosition = hero.getPositionVe3();
							siwangEffect.AddComponent<EffectSpeedControl>();
							hero.IsDead = true;
							Role.Instance.mDieHeroQueue.Enqueue(hero);
							this.bossnametodie = this.mGuanKaPro.GetGuaiwuName();
						}
						else
						{
							UnityEngine.Debug.Log("全都死了");
						}
					}
				}
			}
			this.fbossCD -= Time.deltaTime;
			// The timer ran out: the popup flag resets, the monster is removed, and the checkpoint
			// records the loss.
			if (this.fbossCD < 0f)
			{
				this.showmiaohsa = true;
				if (this.miaoshiui == null)
				{
					this.miaoshiui = MainUIGameObjectManage.Instance.ShowUI<miaoshajiemianUI>(miaoshajiemianUI.uiname);
				}
				this.miaoshiui.gameObject.SetActive(false);
				UnityEngine.Object.Destroy(this.enemyobj);
				this.enemy = null;
				this.mGuanKaPro.GuanKaLoss();
			}
			else
			{
				this.mbossCD.text = string.Format("{0:F1}", this.fbossCD);
				// The ring's fill is the fraction of time left; for example, 12 s of 30 gives 0.4.
				this.mbossCD.transform.GetChild(0).GetComponent<UISprite>().fillAmount = this.fbossCD / this.mGuanKaPro.getMonsterTime();
			}
		}
		if (this.mbDateChange)
		{
			this.mbDateChange = false;
			Role.Instance.DataChange();
			foreach (UIBase item in this.all_items)
			{
				item.RefreshData();
			}
			this.UpdateData();
		}
		foreach (Hero hero in Role.Instance.mHeroList)
		{
			hero.Update(Time.deltaTime);
			// Heroes hit only while an enemy exists, the bar is above zero and the hero is alive,
			// and only when canAttack allows a hit this frame. A zero bar stops hero damage during
			// the death sequence.
			if (this.enemy && this.guaiwu_xuetiao.value != 0f && !hero.IsDead && hero.canAttack(Time.deltaTime))
			{
				this.MonsterHurt(hero.getAllLevelAttack());
			}
		}
		Role.Instance.Update(Time.deltaTime);
		// Checks the revived-hero queue once per frame, after Role has updated.
		this.isHeroResHero();
	}

	private void Shake()
	{
		// Adds a shake only when neither panel is shaking, so shakes never stack.
		if (this.panel_dianji.GetComponent<Shack>() == null && this.panel_Secen.GetComponent<Shack>() == null)
		{
			Shack shack = this.panel_Secen.AddComponent<Shack>();
			shack.SetShack(2, 50f, 0f);
			shack = this.panel_dianji.AddComponent<Shack>();
			shack.SetShack(2, 50f, 0f);
		}
	}

	private void MoneyEventHandler()
	{
		this.jinbi_label.text = Role.Instance.Money.ToString();
		this.xiala_jinbilable.text = Role.Instance.Money.ToString();
		this.xial_shenqilable.text = new BigNumber(Role.Instance.ShengWuMoney).ToString();
		this.xiala_zhuanshilable.text = Role.Instance.Zhuanshi.ToString();
		// The hero marker shows when there is a next hero and Money covers its next-level cost.
		// Common.isShowNewHero set to false hides it in every case.
		if (Role.Instance.getNextShowHero() == null)
		{
			this.yingxiongNewSprite.SetActive(false);
		}
		else if (Role.Instance.Money >= Role.Instance.getNextShowHero().getNextLevelMoney())
		{
			this.yingxiongNewSprite.SetActive(true);
		}
		else
		{
			this.yingxiongNewSprite.SetActive(false);
		}
		if (!Common.isShowNewHero)
		{
			this.yingxiongNewSprite.SetActive(false);
		}
		this.IsShowNewSprite();
	}

	private void globalProChange()
	{
		// The refresh is deferred to the next Update, so several events in one frame cause one
		// refresh.
		this.mbDateChange = true;
	}

	private void setMonsterHP(BigNumber cur, BigNumber max)
	{
		this.guaiwu_hp.text = cur.ToString() + "HP";
		// Stores the HP fraction in the slider. The exact zero test below treats only a fully
		// drained bar as a kill.
		this.guaiwu_xuetiao.value = cur / max;
		if (this.guaiwu_xuetiao.value == 0f)
		{
			this.guaiwu_hp.text = "0HP";
			// Starts the death sequence only when none is pending; later hits at zero HP change
			// nothing here.
			if (this.mCreateMonsterTimer == null)
			{
				this.mbossCD.gameObject.SetActive(false);
				this.enemy.PlayerBoolAction("siwang");
				// The controller's GameObject name decides the special monster, which also doubles
				// coin count and multiplies money by ten below.
				if (this.enemy.name == "baoxiangguai")
				{
					Role.Instance.BaoxiangguaiNum--;
				}
				if (this.mGuanKaPro.IsBoss())
				{
					AchievementData1.Instance.BossCount += new BigNumber(1f, 0);
				}
				else
				{
					AchievementData1.Instance.MonsterCount += new BigNumber(1f, 0);
				}
				float fadeTime = 1f;
				// Unlock step after the last small stage of a big stage that is a multiple of 5
				// and above 1, while charging ahead. For example, big stage 10 unlocks the next
				// map.
				if (this.mGuanKaPro.mCurSmallGuanKa >= this.mGuanKaPro.GuanKaScale && this.mGuanKaPro.mCurBigGuanKa > 1 && this.mGuanKaPro.mCurBigGuanKa % 5 == 0 && this.mGuanKaPro.State == CheckpointProperty.TYPE.TYPE_CHONGGUAN)
				{
					// The cycle number uses integer division before adding 1. With maxMap 4 and
					// big stage 25, 25 / 20 = 1, so the title gets 2.
					MainUIGameObjectManage.Instance.ShowUI<QiehuanUI>(QiehuanUI.uiname).GetComponent<QiehuanUI>().Init(string.Format(this.mGuanKaPro.mapNames[this.mGuanKaPro.getNextMapID()], Mathf.FloorToInt((float)(this.mGuanKaPro.mCurBigGuanKa / (5 * this.mGuanKaPro.maxMap)) + 1f)), "解锁");
					ArrayList bisai = null;
					if (this.mData.ContainsKey("bisai"))
					{
						bisai = (this.mData["bisai"] as ArrayList);
					}
					if (bisai != null && Convert.ToInt32(bisai[0]) > 1)
					{
						// Reports the reached big stage with message 8013 while a bisai is active;
						// OnMsgBack ignores the reply.
						GNetWork.Instance.sendMsg(8013, this.mGuanKaPro.mCurBigGuanKa, new CallBack0_Arg2<object, int>(new CallBack0_Arg2<object, int>.EventHandler(this.OnMsgBack)));
					}
					// Bonus for unlocks past stage 75: (big - 70) / 10 in whole steps, so 80 and
					// 85 give 1 and 90 gives 2.
					if (this.mGuanKaPro.mCurBigGuanKa > 75)
					{
						Role.Instance.ShengWuMoney += (this.mGuanKaPro.mCurBigGuanKa - 70) / 10;
					}
				}
				TweenAlpha.Begin(this.enemy.gameObject, fadeTime, 0f);
				if (this.enemy.name == "baoxiangguai")
				{
					this.MakeCoin(null, this.mGuanKaPro.getCoinCount() * 2, this.mGuanKaPro.getMonsterMoney() * 10f * (float)Role.Instance.doubleCoin, new Vector3(0f, 233f, -100f), false);
				}
				else
				{
					this.MakeCoin(null, this.mGuanKaPro.getCoinCount(), this.mGuanKaPro.getMonsterMoney() * (float)Role.Instance.doubleCoin, new Vector3(0f, 233f, -100f), false);
				}
				// Death sequence: fadeTime seconds of fade, then the swap effect and removal, then 0.5
				// s before GuanKaWin moves on. mCreateMonsterTimer always holds the pending step.
				this.mCreateMonsterTimer = this.timer.register(fadeTime, new CallBack0(delegate
				{
					GameObject genghuanEffect = poolManger.instance.Get("guaiwugenghuan", "Effect/") as GameObject;
					genghuanEffect.transform.parent = base.transform;
					genghuanEffect.transform.localPosition = new Vector3(0f, 200f, 0f);
					genghuanEffect.transform.localScale = new Vector3(125f, 125f, 0f);
					genghuanEffect.SetActive(true);
					EffectSpeedControl effectSpeedControl = genghuanEffect.GetComponent<EffectSpeedControl>();
					if (effectSpeedControl == null)
					{
						effectSpeedControl = genghuanEffect.AddComponent<EffectSpeedControl>();
					}
					effectSpeedControl.Speed = 1.5f;
					effectSpeedControl.time = 1.5f;
					this.mCreateMonsterTimer = null;
					UnityEngine.Object.Destroy(this.enemyobj);
					this.enemy = null;
					this.mCreateMonsterTimer = this.timer.register(0.5f, new CallBack0(delegate
					{
						this.mCreateMonsterTimer = null;
						this.mGuanKaPro.GuanKaWin();
					}));
				}));
			}
		}
	}

	private void OnMsgBack(object msg, int backID)
	{
	}

	private void CurDPSTimer()
	{
		// Called every second: it publishes the damage summed since the last call and starts a new
		// sum.
		this.mCurDps = new BigNumber(this.mAllHurt);
		this.mAllHurt = new BigNumber(0f, 0);
		this.timer.register(1f, new CallBack0(new CallBack0.EventHandler(this.CurDPSTimer)));
	}

	public BigNumber getCurDPS()
	{
		// Returns the damage of the last full second, not a running average.
		return this.mCurDps;
	}

	private void CreateClickEffect()
	{
		GameObject effect = UnityEngine.Object.Instantiate(this.mBind.getObject<GameObject>(5)) as GameObject;
		EffectSpeedControl effectSpeedControl = effect.GetComponent<EffectSpeedControl>();
		if (effectSpeedControl == null)
		{
			effectSpeedControl = effect.AddComponent<EffectSpeedControl>();
		}
		effectSpeedControl.time = 1.5f;
		effect.transform.parent = base.transform;
		effect.transform.localScale = Vector3.one;
		Vector3 mousePosition = Input.mousePosition;
		// Jitters the effect by -30 to 29 pixels on each axis (the integer Random.Range excludes
		// its upper bound) before converting with the UI camera.
		mousePosition.x += (float)UnityEngine.Random.Range(-30, 30);
		mousePosition.y += (float)UnityEngine.Random.Range(-30, 30);
		effect.transform.position = UICamera.mainCamera.ScreenToWorldPoint(mousePosition);
		effect.SetActive(true);
	}

	private void Action()
	{
	}

	public void OnClick()
	{
		// Ignores taps during the role skill, a second tap in the same frame, and any tap while
		// auto attack is on.
		if (this.bRoleSkill || !this.CanClick || Role.Instance.autoOnClick)
		{
			return;
		}
		this.CanClick = false;
		this.CreateClickEffect();
		AchievementData1.Instance.OnclickCount += new BigNumber(1f, 0);
		// The gap since the last tap sets the speed. Over 1 s gives 2.5 (also the first tap, while
		// inputtime is 0); 0.5 s or less gives 1.25; in between it is 1/gap, so 0.8 s gives 1.25.
		// The enemy speed is 1/gap whenever the gap is 1 s or less; 0.25 s gives 4.
		if (Time.time - this.inputtime > 1f)
		{
			Role.Instance.roleController.UpdateSpeed(2.5f);
			this.speedtime = 2.5f;
		}
		else
		{
			if (Time.time - this.inputtime <= 0.5f)
			{
				Role.Instance.roleController.UpdateSpeed(1.25f);
				this.speedtime = 1.25f;
			}
			else
			{
				Role.Instance.roleController.UpdateSpeed(1f / (Time.time - this.inputtime));
				this.speedtime = 1f / (Time.time - this.inputtime);
			}
			if (this.enemy)
			{
				this.enemy.UpdateSpeed(1f / (Time.time - this.inputtime));
			}
		}
		this.inputtime = Time.time;
		Role.Instance.roleController.UpdateSpeed(this.speedtime);
		Role.Instance.roleController.GetAnimator().Play("gongji" + this.attackAnimIndex);
		this.attackAnimIndex++;
		if (this.attackAnimIndex >= 6)
		{
			this.attackAnimIndex = 1;
		}
		// Damage lands only on an enemy that is not playing "siwang". A critical multiplies by
		// BaoJiScale, uses the larger font and shakes both panels.
		if (this.enemy && !this.enemy.IsName("siwang"))
		{
			this.enemy.PlayerAction("beiji");
			BigNumber allLevelAttack = Role.Instance.getAllLevelAttack();
			if (Role.Instance.IsBaoJI())
			{
				AchievementData1.Instance.ThumpCount += new BigNumber(1);
				this.hud_text.fontSize = 40;
				allLevelAttack *= Role.Instance.BaoJiScale();
				this.hud_text.Add(allLevelAttack, new Color(0.9647059f, 0.654902f, 0.46666667f), -1f);
				this.Shake();
			}
			else
			{
				this.hud_text.fontSize = 20;
				this.hud_text.Add(allLevelAttack, new Color(0.84705883f, 0.32156864f, 0f), -1f);
			}
			this.MonsterHurt(allLevelAttack);
		}
		// Extra money is paid with nums 2, which MakeCoin splits into three coins.
		if (Role.Instance.getExtraMoneyScale() > 0f)
		{
			BigNumber extraMoney = this.mGuanKaPro.getMonsterMoney() * Role.Instance.getExtraMoneyScale();
			this.MakeCoin(null, 2, extraMoney, new Vector3(0f, 233f, -100f), false);
		}
	}

	/// <summary>
	/// The auto-attack hit: it uses the same click damage without critical hits, click effect or
	/// money bonus, and runs the enemy animation at speed 4.
	/// </summary>
	public void FengshenAttack()
	{
		if (this.enemy && !this.enemy.IsName("siwang"))
		{
			this.enemy.PlayerAction("beiji");
			this.enemy.GetAnimator().speed = 4f;
			BigNumber allLevelAttack = Role.Instance.getAllLevelAttack();
			this.MonsterHurt(allLevelAttack);
			this.hud_text.fontSize = 20;
			this.hud_text.Add(allLevelAttack, Color.red, -1f);
		}
	}

	public void RoleSkill(int sacle)
	{
		this.bRoleSkill = true;
		this.playRoleSkill();
		// Damage is applied 1.2 s later in RoleSillEnd. For example, an attack of 100 with sacle 5
		// deals 500.
		this.timer.register(1.2f, new CallBack1<int>(new CallBack1<int>.EventHandler(this.RoleSillEnd), sacle));
	}

	private void RoleSillEnd(int sacle)
	{
		this.bRoleSkill = false;
		this.Shake();
		BigNumber allLevelAttack = Role.Instance.getAllLevelAttack() * (float)sacle;
		this.hud_text.Add(allLevelAttack, Color.red, -1f);
		this.MonsterHurt(allLevelAttack);
	}

	private void OnZhujue()
	{
		this.ShowItem(ZhujiemianUI.ItemType.zhujue);
	}

	private void OnLixianCoin()
	{
		// Pays the offline amount as six coins of the OtherCoin kind, hides the reward banner and
		// resets the offline time.
		this.MakeCoin(null, 5, this.lixianMonerty, new Vector3(-220f, 250f, 0f), true);
		this.mBind.getObject<GameObject>(12).SetActive(false);
		this.lixianMonerty = new BigNumber(0f, 0);
		Common.SetdiffTime(true, 0);
	}

	private void OnYingxiong()
	{
		this.ShowItem(ZhujiemianUI.ItemType.yingxiong);
	}

	private void OnShenqi()
	{
		this.ShowItem(ZhujiemianUI.ItemType.shenqi);
	}

	private void OnShangdian()
	{
		this.ShowItem(ZhujiemianUI.ItemType.shangdian);
	}

	private void OnFanhui()
	{
		// Returns to the view that ShowItem swapped out, reversing its first two steps.
		this.mBind.getUI<UISprite>(0).gameObject.SetActive(false);
		this.mBind.getUI<UIWidget>(28).gameObject.SetActive(true);
	}

	private void OnTiaoZhanBoss()
	{
	}

	private void OnShezhi()
	{
		MainUIGameObjectManage.Instance.ShowUI<ShezhiUI>(ShezhiUI.uiname);
	}

	private void OnPaihangbang()
	{
		MainUIGameObjectManage.Instance.ShowUI<PaihangbangUI>(PaihangbangUI.uiname).GetComponent<PaihangbangUI>();
	}

	private void OnHuodong()
	{
		MainUIGameObjectManage.Instance.ShowUI<ActivityMianUI>(ActivityMianUI.Uiname);
	}

	private void OnVip()
	{
		MainUIGameObjectManage.Instance.ShowUI<VipChongzhiUI>(VipChongzhiUI.uiname);
	}

	/// <summary>
	/// Losing focus is going to the background, and gaining it is returning (also sent once at launch).
	/// </summary>
	private void OnApplicationFocus(bool focus)
	{
		if (!focus)
		{
			this.OnRunBack();
		}
		else
		{
			this.OnRunFont();
		}
		this.mbOnLine = focus;
	}

	private void OnApplicationQuit()
	{
		UnityEngine.Debug.Log("OnApplicationQuit");
		this.OnRunBack();
	}

	private void OnRunBack()
	{
		UnityEngine.Debug.Log("进入后台");
		// Records the save time before saving; SysTimeChange later measures the time away from it.
		Common.SetSavaeTime();
		this.Save();
	}

	private void OnRunFont()
	{
		GameTime.Instance.CheckServerTime();
	}

	private void SysTimeChange()
	{
		this.ShowBisai();
		UnityEngine.Debug.Log("进入前台");
		// Away less than a minute: the offline time is cleared only if the reward banner is hidden
		// and nothing is pending. Longer absences add the seconds away once: the save time moves on.
		if (Common.GetTimenow() - Common.GetSaveTime() < 60L)
		{
			if (!this.mBind.getObject<GameObject>(12).activeSelf)
			{
				if (Common.GetdiffTime() == 0)
				{
					Common.SetdiffTime(true, 0);
				}
			}
		}
		else
		{
			Common.SetdiffTime(false, Convert.ToInt32(Common.GetTimenow() - Common.GetSaveTime()));
			Common.SetSavaeTime();
		}
		// The offline coin amount comes from the offline seconds; a "0" result keeps the banner
		// hidden.
		this.lixianMonerty = this.mGuanKaPro.GetOfflineCoin(Common.GetdiffTime());
		if (string.Equals(this.lixianMonerty.ToString(), "0"))
		{
			this.mBind.getObject<GameObject>(12).SetActive(false);
		}
		else
		{
			this.mBind.getObject<GameObject>(12).SetActive(true);
		}
	}

	private void OnChengjiu()
	{
		MainUIGameObjectManage.Instance.ShowUI<Chenjiujiemian1UI>(Chenjiujiemian1UI.uiname).GetComponent<Chenjiujiemian1UI>().RewNew();
	}

	private void ShowItem(ZhujiemianUI.ItemType itemtype)
	{
		// Opens the lower panel over widget 28. Each case shows one scroll view, the currency that
		// tab spends, and points the shared drag area at that view.
		this.mBind.getUI<UISprite>(0).gameObject.SetActive(true);
		this.mBind.getUI<UIWidget>(28).gameObject.SetActive(false);
		this.mCurItemType = itemtype;
		switch (itemtype)
		{
		case ZhujiemianUI.ItemType.zhujue:
			this.mScorl_zhujue.gameObject.SetActive(true);
			this.mScorl_yingxiong.gameObject.SetActive(false);
			this.mScorl_shenqi.gameObject.SetActive(false);
			this.mScorl_shangdian.gameObject.SetActive(false);
			this.xialadianjigongjili_lable.enabled = true;
			this.xiala_jinbiSprite.enabled = true;
			this.xiala_zhanshiSprite.enabled = false;
			this.xiala_shenqiSprite.enabled = false;
			this.xiala_jinbilable.enabled = true;
			this.xiala_zhuanshilable.enabled = false;
			this.xial_shenqilable.enabled = false;
			this.mBind.getUI<UIDragScrollView>(25).scrollView = this.mScorl_zhujue;
			this.mBind.getObject<GameObject>(7).SetActive(true);
			this.SetAllArrow(this.ZhujueShow);
			break;
		case ZhujiemianUI.ItemType.yingxiong:
			this.mScorl_zhujue.gameObject.SetActive(false);
			this.mScorl_yingxiong.gameObject.SetActive(true);
			this.mScorl_shenqi.gameObject.SetActive(false);
			this.mScorl_shangdian.gameObject.SetActive(false);
			this.xialadianjigongjili_lable.enabled = true;
			this.xiala_jinbiSprite.enabled = true;
			this.xiala_zhanshiSprite.enabled = false;
			this.xiala_shenqiSprite.enabled = false;
			this.xiala_jinbilable.enabled = true;
			this.xiala_zhuanshilable.enabled = false;
			this.xial_shenqilable.enabled = false;
			this.mBind.getUI<UIDragScrollView>(25).scrollView = this.mScorl_yingxiong;
			this.mBind.getObject<GameObject>(7).SetActive(true);
			// With exactly two children in the hero grid, the scroll view is enabled just long
			// enough for ResetPosition and then disabled again.
			if (this.mGrid_yingxiong.transform.childCount == 2)
			{
				this.mScorl_yingxiong.enabled = true;
				this.mScorl_yingxiong.ResetPosition();
				this.mScorl_yingxiong.enabled = false;
			}
			this.SetAllArrow(this.HeroShow);
			break;
		// The shenqi and shangdian tabs hide the arrow object, so OnAll has no case for them.
		case ZhujiemianUI.ItemType.shenqi:
			this.mScorl_zhujue.gameObject.SetActive(false);
			this.mScorl_yingxiong.gameObject.SetActive(false);
			this.mScorl_shenqi.gameObject.SetActive(true);
			this.mScorl_shangdian.gameObject.SetActive(false);
			this.xialadianjigongjili_lable.enabled = true;
			this.xiala_jinbiSprite.enabled = false;
			this.xiala_zhanshiSprite.enabled = false;
			this.xiala_shenqiSprite.enabled = true;
			this.xiala_jinbilable.enabled = false;
			this.xiala_zhuanshilable.enabled = false;
			this.xial_shenqilable.enabled = true;
			this.mBind.getObject<GameObject>(7).SetActive(false);
			this.mBind.getUI<UIDragScrollView>(25).scrollView = this.mScorl_shenqi;
			break;
		case ZhujiemianUI.ItemType.shangdian:
			this.mScorl_zhujue.gameObject.SetActive(false);
			this.mScorl_yingxiong.gameObject.SetActive(false);
			this.mScorl_shenqi.gameObject.SetActive(false);
			this.mScorl_shangdian.gameObject.SetActive(true);
			this.xialadianjigongjili_lable.enabled = false;
			this.xiala_jinbiSprite.enabled = false;
			this.xiala_zhanshiSprite.enabled = true;
			this.xiala_shenqiSprite.enabled = false;
			this.xiala_jinbilable.enabled = false;
			this.xiala_zhuanshilable.enabled = true;
			this.xial_shenqilable.enabled = false;
			this.mBind.getObject<GameObject>(7).SetActive(false);
			this.mBind.getUI<UIDragScrollView>(25).scrollView = this.mScorl_shangdian;
			break;
		}
		this.mGrid_zhujue.Reposition();
		this.UpdateData();
	}

	/// <summary>
	/// Writes the summary line for the open tab. The shangdian tab, which hides the label, and Null
	/// write nothing. The yingxiong tab also reports its hero DPS to AchievementData1.
	/// </summary>
	private void UpdateData()
	{
		if (this.mCurItemType == ZhujiemianUI.ItemType.zhujue)
		{
			this.xialadianjigongjili_lable.text = string.Format("{0}[808080]点击攻击力[-]", Role.Instance.getAllLevelAttack().ToString());
			return;
		}
		if (this.mCurItemType == ZhujiemianUI.ItemType.yingxiong)
		{
			this.xialadianjigongjili_lable.text = string.Format("{0}[808080]DPS(每秒攻击力)[-]", Role.Instance.getAllHeroAttack().ToString());
			AchievementData1.Instance.AttackBySeconds = Role.Instance.getAllHeroAttack();
			return;
		}
		if (this.mCurItemType == ZhujiemianUI.ItemType.shenqi)
		{
			this.xialadianjigongjili_lable.text = string.Format("{0}[808080]%攻击力提升[-]", Role.Instance.getShenWuAttack().ToString());
		}
	}

	/// <summary>
	/// Splits allmoney into coins of value allmoney/(nums+1). For example, 100 with nums 4 gives
	/// coins of 20, and loopCoinCount = floor(100/20 - 1) = 4. The four loop coins hold 80, and the 20 left
	/// over goes to one more coin, so nums+1 coins appear in all.
	/// </summary>
	public void MakeCoin(Transform tr, int nums, BigNumber allmoney, Vector3 pos, bool isPutong)
	{
		// If rounding leaves allmoney/v just below nums+1, the floor yields one fewer loop coin,
		// and the remainder coin below grows to cover it.
		BigNumber v = allmoney / (float)(nums + 1);
		int loopCoinCount = Mathf.FloorToInt(allmoney / v - 1f);
		for (int i = 0; i < loopCoinCount; i++)
		{
			// Coins come from the pool using the dongdaijingbi template. Without tr they appear
			// 100 units below pos; with tr they appear at tr's local position.
			GameObject coin = (poolManger.instance.Get(this.dongdaijingbi.gameObject) as GameObject);
			coin.SetActive(true);
			coin.transform.parent = this.makehanghai.transform;
			if (tr == null)
			{
				coin.transform.localPosition = new Vector3(pos.x, pos.y - 100f, pos.z);
			}
			else
			{
				coin.transform.localPosition = tr.localPosition;
			}
			// With isPutong the coin gets an OtherCoin component; otherwise its CoinItem is
			// initialised and started at once.
			if (isPutong)
			{
				coin.transform.localScale = new Vector3(1f, 1f, 20f);
				coin.AddComponent<OtherCoin>().Init(v);
			}
			else
			{
				coin.transform.localScale = new Vector3(1f, 1f, 20f);
				coin.GetComponent<CoinItem>().Init(v);
				coin.GetComponent<CoinItem>().Execte();
			}
		}
		BigNumber remainder = allmoney - v * (float)loopCoinCount;
		if (remainder > 0)
		{
			GameObject remainderCoin = (poolManger.instance.Get(this.dongdaijingbi.gameObject) as GameObject);
			remainderCoin.SetActive(true);
			remainderCoin.transform.parent = this.makehanghai.transform;
			if (tr == null)
			{
				remainderCoin.transform.localPosition = new Vector3(pos.x, pos.y - 100f, pos.z);
			}
			else
			{
				remainderCoin.transform.localPosition = tr.localPosition;
			}
			if (isPutong)
			{
				remainderCoin.transform.localScale = new Vector3(1f, 1f, 20f);
				remainderCoin.AddComponent<OtherCoin>().Init(remainder);
			}
			else
			{
				remainderCoin.transform.localScale = new Vector3(1f, 1f, 20f);
				remainderCoin.GetComponent<CoinItem>().Init(remainder);
				remainderCoin.GetComponent<CoinItem>().Execte();
			}
		}
	}

	public void MakeZhuanshi(int num, Vector3 v3)
	{
		// Each gem is a fresh clone with a ZhuanShiItem; these are not pooled.
		for (int i = 0; i < num; i++)
		{
			GameObject zhuanshi = UnityEngine.Object.Instantiate(this.dongtaizhunshi.gameObject) as GameObject;
			zhuanshi.transform.parent = this.makehanghai.transform;
			zhuanshi.transform.localPosition = v3;
			zhuanshi.transform.localScale = Vector3.one;
			zhuanshi.SetActive(true);
			zhuanshi.AddComponent<ZhuanShiItem>();
		}
	}

	public void ShowJingling()
	{
		// A call while a spawn is pending does nothing. One spirit appears after getJinglinCD
		// seconds, at x 9, 10 or 11.
		if (this.jinglingtimerdata == null)
		{
			this.jinglingtimerdata = this.timer.register(Role.Instance.getJinglinCD(), new CallBack0(delegate
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.jinlinobj) as GameObject;
				gameObject.SetActive(true);
				gameObject.transform.parent = base.transform;
				gameObject.transform.localScale = new Vector3(98f, 98f, 98f);
				gameObject.transform.localPosition = new Vector3((float)UnityEngine.Random.Range(9, 12), 604f, 0f);
				gameObject.GetComponent<BitSpirit>().Init(true);
				// VIP level 7 and above spawns a second spirit, initialised with false instead of
				// true.
				if (Role.Instance.VipLevel >= 7)
				{
					GameObject gameObject2 = UnityEngine.Object.Instantiate(this.jinlinobj) as GameObject;
					gameObject2.SetActive(true);
					gameObject2.transform.parent = base.transform;
					gameObject2.transform.localScale = new Vector3(98f, 98f, 98f);
					gameObject2.transform.localPosition = new Vector3((float)UnityEngine.Random.Range(9, 12), 604f, 0f);
					gameObject2.GetComponent<BitSpirit>().Init(false);
				}
				// Clearing the handle lets the next ShowJingling call schedule another spawn.
				this.jinglingtimerdata = null;
			}));
		}
	}

	public void ShowBaoxiang(Vector3 v)
	{
		GameObject baoxiang = UnityEngine.Object.Instantiate(this.baoxiangobj) as GameObject;
		baoxiang.SetActive(true);
		baoxiang.transform.parent = base.transform;
		baoxiang.transform.localScale = Vector3.one;
		baoxiang.transform.localPosition = v;
	}

	public void SetUIScrollView()
	{
		// Scrolling is enabled only when a grid has more than three rows.
		if (this.mGrid_shenqi.gameObject.transform.childCount > 3)
		{
			this.mScorl_shenqi.enabled = true;
		}
		else
		{
			this.mScorl_shenqi.enabled = false;
		}
		if (this.mGrid_yingxiong.gameObject.transform.childCount > 3)
		{
			this.mScorl_yingxiong.enabled = true;
			return;
		}
		this.mScorl_yingxiong.enabled = false;
	}

	private void OnAll()
	{
		switch (this.mCurItemType)
		{
		// Only the first RoleItem toggles; the flag is passed before being flipped, and the arrow
		// follows the new value.
		case ZhujiemianUI.ItemType.zhujue:
			foreach (UIBase item in this.all_items)
			{
				if (item is RoleItem)
				{
					item.IsShowSecondButton(this.ZhujueShow);
					this.ZhujueShow = !this.ZhujueShow;
					this.SetAllArrow(this.ZhujueShow);
					break;
				}
			}
			break;
		// Every HeroItem gets the same value, then the flag flips once for the whole tab.
		case ZhujiemianUI.ItemType.yingxiong:
			foreach (UIBase item in this.all_items)
			{
				if (item is HeroItem)
				{
					item.IsShowSecondButton(this.HeroShow);
				}
			}
			this.HeroShow = !this.HeroShow;
			this.SetAllArrow(this.HeroShow);
			break;
		}
	}

	private void SetAllArrow(bool isshow)
	{
		if (isshow)
		{
			this.mBind.getObject<GameObject>(7).transform.eulerAngles = new Vector3(0f, 0f, 0f);
		}
		else
		{
			// A 180 degree turn about Y mirrors the arrow.
			this.mBind.getObject<GameObject>(7).transform.eulerAngles = new Vector3(0f, 180f, 0f);
		}
	}

	private void CreateShop()
	{
		foreach (Prop current in Role.Instance.mProplist)
		{
			bool flag = true;
			// Props with id 1 or 2 get no row once a server var with the same id exists.
			if (current.getId() == 1 || current.getId() == 2)
			{
				if (Role.Instance.haveServerVarValue(current.getId().ToString()))
				{
					flag = false;
				}
			}
			if (flag)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.shangdianobj) as GameObject;
				gameObject.transform.parent = this.mGrid_shangdian.transform;
				gameObject.transform.localPosition = Vector3.one;
				gameObject.transform.localScale = Vector3.one;
				gameObject.SetActive(true);
				// The row component depends on proptype; a type outside these cases gets a row
				// with no item component.
				switch (current.proptype)
				{
				case Prop.PropType.MeiriFuli:
				{
					MeiriItem meiriItem = gameObject.AddComponent<MeiriItem>();
					meiriItem.Init(current);
					break;
				}
				case Prop.PropType.Zhouka:
				{
					ZhouKaItem zhouKaItem = gameObject.AddComponent<ZhouKaItem>();
					zhouKaItem.Init(current);
					break;
				}
				case Prop.PropType.YiyuanLibao:
				case Prop.PropType.ShouChongLibao:
				{
					LibaoItem libaoItem = gameObject.AddComponent<LibaoItem>();
					libaoItem.Init(current);
					break;
				}
				case Prop.PropType.PutongProp:
				{
					ShopItem shopItem = gameObject.AddComponent<ShopItem>();
					shopItem.Init(current);
					break;
				}
				}
				flag = true;
			}
		}
		this.mGrid_shangdian.Reposition();
	}

	public void IsShowNewSprite()
	{
		SkillRole skillRole = null;
		// Finds the first unlearned skill. At least one skill must still be at level 0, since
		// skillRole stays null otherwise.
		foreach (SkillRole current in Role.Instance.mSkill)
		{
			if (current.Level == 0)
			{
				skillRole = current;
				break;
			}
		}
		// The zhujue marker shows when that skill is affordable and its level requirement is met,
		// except for the skill named "蜕变".
		if (Role.Instance.Money >= skillRole.getMoney() && Role.Instance.Level >= skillRole.getNeedLevel() && skillRole.getName() != "蜕变")
		{
			this.zhujueNewSprite.SetActive(true);
			return;
		}
		this.zhujueNewSprite.SetActive(false);
	}

	public void SHowBossNameAnim()
	{
		GameObject bossMingzi = this.mBind.getObject<GameObject>(13);
		for (int i = 0; i < bossMingzi.transform.childCount; i++)
		{
			// Integer division makes this true for big stages 1 to 4, so those get name letters at
			// 1.5 scale.
			if (this.mGuanKaPro.mCurBigGuanKa / 5 == 0)
			{
				bossMingzi.transform.GetChild(i).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			}
			else
			{
				bossMingzi.transform.GetChild(i).transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
		bossMingzi.GetComponent<BossMingziUI>().PlayForward();
	}

	public void PlayMusic(string musicname)
	{
		if (MusicManager.Instance.Isopensound)
		{
			// Plays only while sound is on; the clip is loaded from Resources under "Music/".
			AudioSource audioSource = this.mBind.getObject<GameObject>(14).GetComponent<AudioSource>();
			audioSource.clip = (Resources.Load("Music/" + musicname) as AudioClip);
			audioSource.Play();
		}
	}

	private void OnBottleSKill()
	{
		if (Role.Instance.bottleSkillrole == null)
		{
			return;
		}
		// Does nothing while a Role skill with the same ID still has run time, or while
		// BaoxiangStateItem already uses it. Otherwise a new SkillRole is built from config at the
		// same level and handed over.
		if (Role.Instance.mSkill.Find((SkillRole c) => c.ID == Role.Instance.bottleSkillrole.ID && c.getRunTime() != 0f) != null || BaoxiangStateItem.Instance.IsUserCurrentSkill(Role.Instance.bottleSkillrole))
		{
			return;
		}
		Dictionary<string, string> roleSkillbyId = GameConfig.Instance.getRoleSkillbyId(Role.Instance.bottleSkillrole.ID);
		SkillRole skillRole = new SkillRole(roleSkillbyId, Role.Instance.bottleSkillrole.Level);
		BaoxiangStateItem.Instance.CreateSkill(skillRole);
		this.mBind.getUI<TweenPosition>(32).PlayReverse();
		Role.Instance.bottleSkillrole = null;
	}

	public void BottleSKillTween()
	{
		if (Role.Instance.bottleSkillrole != null)
		{
			// Shows the bottle texture named by the skill and slides it in; OnBottleSKill slides
			// it back with PlayReverse.
			this.mBind.getUI<UITexture>(32).gameObject.SetActive(true);
			this.mBind.getUI<UITexture>(32).mainTexture = (Resources.Load("Bottle/" + Role.Instance.bottleSkillrole.getBottle()) as Texture);
			this.mBind.getUI<TweenPosition>(32).PlayForward();
		}
	}

	public void ShengjiVipEffect()
	{
		Common.CreateUIEffect(Common.SkillEffect, "VIP_UP_texiao");
	}

	public void IsHasJiangli()
	{
		bool hasJiangli = false;
		// The marker lights when any distinct achievement has reached the condition for its
		// current State and that State is not 5.
		foreach (Achievement1 chengjiu in Common.Unique<Achievement1>(Role.Instance.mChengjiu1))
		{
			BigNumber valueByAcID = AchievementData1.Instance.getValueByAcID(chengjiu.getID());
			BigNumber tiaojian = chengjiu.getTiaojian(chengjiu.State);
			if (valueByAcID >= tiaojian && chengjiu.State != 5)
			{
				hasJiangli = true;
				break;
			}
		}
		if (hasJiangli)
		{
			this.chengjiuSprite.gameObject.SetActive(true);
			return;
		}
		this.chengjiuSprite.gameObject.SetActive(false);
	}

	private void xiaodituAnim()
	{
		// Shifts left to middle and middle to right, hides right, then over 0.3 s moves the strip
		// one slot left while the centre grows to full size and the sides settle at 0.8.
		this.guanka_left.transform.localPosition = this.middle_v3;
		this.guanka_middle.transform.localPosition = this.right_v3;
		this.guanka_left.transform.localScale = new Vector3(1f, 1f, 1f);
		this.guanka_middle.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		this.guanka_right.transform.localScale = Vector3.zero;
		iTween.MoveTo(this.guanka_middle.gameObject, iTween.Hash(new object[]
		{
			"position",
			this.middle_v3,
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true
		}));
		TweenScale.Begin(this.guanka_middle.gameObject, 0.3f, new Vector3(1f, 1f, 1f));
		iTween.MoveTo(this.guanka_left.gameObject, iTween.Hash(new object[]
		{
			"position",
			this.left_v3,
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true
		}));
		TweenScale.Begin(this.guanka_left.gameObject, 0.3f, new Vector3(0.8f, 0.8f, 0.8f));
		TweenScale.Begin(this.guanka_right.gameObject, 0.3f, new Vector3(0.8f, 0.8f, 0.8f));
	}

	public void CreateHeroYuanhun()
	{
		// The button is created once and re-parented afterwards. Placing it after Reposition is
		// what keeps it at the end of the hero grid.
		if (this.yuanhunUIbutton == null)
		{
			GameObject yuanhunButton = UnityEngine.Object.Instantiate(this.wuqishengjiobj) as GameObject;
			yuanhunButton.AddComponent<WuqiShengjiItem>();
			this.yuanhunUIbutton = yuanhunButton;
		}
		this.yuanhunUIbutton.transform.parent = this.mGrid_yingxiong.transform;
		this.yuanhunUIbutton.transform.localPosition = Vector3.zero;
		this.yuanhunUIbutton.transform.localScale = Vector3.one;
		this.yuanhunUIbutton.SetActive(true);
		this.mGrid_yingxiong.Reposition();
	}

	private void destroybutton()
	{
		if (this.yuanhunUIbutton != null)
		{
			// Detaches the button from the grid so it is not laid out among the rows until
			// CreateHeroYuanhun re-parents it.
			this.yuanhunUIbutton.transform.parent = null;
			this.yuanhunUIbutton.SetActive(false);
			this.mGrid_yingxiong.enabled = true;
		}
	}

	private void MusicPlay(bool isopen)
	{
		if (isopen)
		{
			// this.audio is the legacy Component shortcut to this GameObject's AudioSource,
			// toggled with the music setting.
			this.audio.enabled = true;
		}
		else
		{
			this.audio.enabled = false;
		}
	}

	private void OnQiandao()
	{
		if (this.llui == null)
		{
			// Created on first use and reused; each opening also refreshes the sign-in time.
			this.llui = MainUIGameObjectManage.Instance.ShowUI<lianxudenglujiemianUI>(lianxudenglujiemianUI.uiname);
		}
		this.llui.gameObject.SetActive(true);
		this.llui.UpdateqiandaoTime();
	}

	private void OnZhuanpan()
	{
		if (this.zzui == null)
		{
			this.zzui = MainUIGameObjectManage.Instance.ShowUI<zhuanzhuanzhongjiangUI>(zhuanzhuanzhongjiangUI.uiname);
		}
		this.zzui.gameObject.SetActive(true);
	}

	private void OnZhaojiDalibao()
	{
		if (this.libaoUI == null)
		{
			this.libaoUI = MainUIGameObjectManage.Instance.ShowUI<libaojiemianUI>(libaojiemianUI.uiname);
		}
		this.libaoUI.gameObject.SetActive(true);
	}

	private void OnMiaoSha()
	{
		if (this.miaoshiui == null)
		{
			this.miaoshiui = MainUIGameObjectManage.Instance.ShowUI<miaoshajiemianUI>(miaoshajiemianUI.uiname);
		}
		this.miaoshiui.gameObject.SetActive(true);
	}

	public void SetSign(bool isenable)
	{
		// Widgets 34 and 35 always turn on and off together.
		this.mBind.getUI<UISprite>(34).enabled = isenable;
		this.mBind.getUI<UISprite>(35).enabled = isenable;
	}
}
