/*
 * Gives the game one shared, lazily created set of configuration tables. The constructor loads
 * each text table from Resources under config/ and parses it into a GameConfigData. It also turns
 * the role table's first-row shenwu column into a list of integers. Most lookups build a one-entry
 * filter on the ID column and return the first matching row from findOne; the list getters hand
 * back a whole table. Rows map column names to strings, so callers parse the values they need.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GameConfig
{
    /// <summary>
    /// Created on the first read of Instance and reused by every later read.
    /// </summary>
    static private GameConfig instance = null;
    /// <summary>
    /// Each table is set once by the constructor. The second constructor argument only names the
    /// table in GameConfigData's error logs.
    /// </summary>
    public GameConfigData mHero = null;
    public GameConfigData mRoleSkill = null;
    public GameConfigData mHeroSkill = null;
    public GameConfigData mShengWU = null;
    public GameConfigData mRole = null;
    public GameConfigData mGuaiwu = null;
    public GameConfigData mShop = null;
    public GameConfigData mChengjiu = null;
    public GameConfigData mBiSai = null;
    public GameConfigData mVip = null;
    public GameConfigData mLossSKill = null;
    public GameConfigData mJiangli = null;
    public GameConfigData mHuodong = null;
    public GameConfigData mSpecialProp = null;
	public GameConfigData mIntegralShop = null;
    public GameConfigData mCongzhi = null;
    public GameConfigData mVipprivilege = null;
    public GameConfigData mYuanhun = null;
    public GameConfigData mQiandao = null;
    public GameConfigData mChoujiang = null;
    /// <summary>
    /// Filled from the comma-separated shenwu value of role row 0 and read by position through
    /// getShuwuMoney.
    /// </summary>
    public List<int> mShenwuMoney = new List<int>();

    public GameConfig()
    {
        // Resources.Load returns null for a missing asset, so the as-cast yields null and reading
        // .text throws, which aborts the whole constructor.
        TextAsset textasset = Resources.Load("config/hero") as TextAsset;
        mHero = new GameConfigData(textasset.text, "hero.txt");

        textasset = Resources.Load("config/roleSkill") as TextAsset;
        mRoleSkill = new GameConfigData(textasset.text, "roleSkill.txt");

        textasset = Resources.Load("config/heroSkill") as TextAsset;
        mHeroSkill = new GameConfigData(textasset.text, "heroSkill.txt");

        textasset = Resources.Load("config/shengwu") as TextAsset;
        mShengWU = new GameConfigData(textasset.text, "shengwu.txt");

        textasset = Resources.Load("config/role") as TextAsset;
        mRole = new GameConfigData(textasset.text, "role.txt");
        // Must come after mRole is parsed. getLine(0) returns null when the role table has no data
        // rows. A value such as "10,20,40" gives the list 10, 20, 40, while any non-numeric part
        // makes int.Parse throw.
        string[] moneystr = mRole.getLine(0)["shenwu"].Split(',');
        foreach (string st in moneystr)
        {
            mShenwuMoney.Add(int.Parse(st));
        }

        textasset = Resources.Load("config/guaiwu") as TextAsset;
        mGuaiwu = new GameConfigData(textasset.text, "guaiwu.txt");

        textasset = Resources.Load("config/shop") as TextAsset;
        mShop = new GameConfigData(textasset.text, "shop.txt");

        textasset = Resources.Load("config/chengjiu") as TextAsset;
        mChengjiu = new GameConfigData(textasset.text, "chengjiu.txt");

        textasset = Resources.Load("config/bisai") as TextAsset;
        mBiSai = new GameConfigData(textasset.text, "bisai.txt");

        textasset = Resources.Load("config/Vip") as TextAsset;
        mVip = new GameConfigData(textasset.text, "Vip.txt");

        textasset = Resources.Load("config/lossSkill") as TextAsset;
        mLossSKill = new GameConfigData(textasset.text, "lossSkill.txt");

        textasset = Resources.Load("config/Jiangli") as TextAsset;
        mJiangli = new GameConfigData(textasset.text, "Jiangli.txt");


        // From here the log names are given without the .txt suffix; this only changes error
        // messages.
        textasset = Resources.Load("config/activity") as TextAsset;
        mHuodong = new GameConfigData(textasset.text, "activity");

        textasset = Resources.Load("config/specialprop") as TextAsset;
        mSpecialProp = new GameConfigData(textasset.text, "specialprop");

		textasset = Resources.Load("config/integralshop") as TextAsset;
		mIntegralShop = new GameConfigData (textasset.text, "integralshop");

        textasset = Resources.Load("config/chongzhi") as TextAsset;
        mCongzhi = new GameConfigData(textasset.text, "chongzhi");

        textasset = Resources.Load("config/vipTequan") as TextAsset;
        mVipprivilege = new GameConfigData(textasset.text, "vipTequan");


        textasset = Resources.Load("config/yuanhun") as TextAsset;
        mYuanhun = new GameConfigData(textasset.text, "yuanhun");

        textasset = Resources.Load("config/qiandao") as TextAsset;
        mQiandao = new GameConfigData(textasset.text, "qiandao");


        textasset = Resources.Load("config/choujiang") as TextAsset;
        mChoujiang = new GameConfigData(textasset.text, "choujiang");
    }

    /// <summary>
    /// The first read runs the constructor, which loads every table at once, so the first caller
    /// pays the whole load cost.
    /// </summary>
    static public GameConfig Instance
    {
        get {
            if (instance == null)
            {
                instance = new GameConfig();
            }
            return instance;
        }
    }

	/// <summary>
	/// Has an empty body; all loading is done by the constructor reached through Instance.
	/// </summary>
	public void Init(){

		
	}

    /// <summary>
    /// Returns the dec column of the chongzhi row with this ID text. If no row matches, findOne
    /// returns null and the indexer throws.
    /// </summary>
    public string getChongZhiTxt(string id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mCongzhi.findOne(dict)["dec"];
    }

    /// <summary>
    /// Matches the ID column by exact string equality after ToString, so 7 matches "7" but not
    /// "07", and the result is null when nothing matches. A table without an ID column skips the
    /// filter and yields its first row.
    /// </summary>
    public Dictionary<string, string> getHero(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mHero.findOne(dict);
    }

    public Dictionary<string, string> getHeroSkill(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();

        dict.Add("ID", id.ToString());
        return mHeroSkill.findOne(dict);
    }

    /// <summary>
    /// Returns the table's own row list rather than a copy, so any change a caller makes is seen by
    /// every later lookup.
    /// </summary>
    public List<Dictionary<string, string>> getShengWu()
    {
        return mShengWU.getLines();
    }

    /// <summary>
    /// Picks one row from the same shengwu data that the overload above returns whole.
    /// </summary>
    public Dictionary<string, string> getShengWu(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mShengWU.findOne(dict);
    }

    /// <summary>
    /// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException.
    /// </summary>
    public int getShuwuMoney(int index)
    {
        return mShenwuMoney[index];
    }

    public Dictionary<string, string> getGuaiwu(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mGuaiwu.findOne(dict);
    }

    public Dictionary<string, string> getProp(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mShop.findOne(dict);
    }

    public Dictionary<string, string> getChengjiu(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mChengjiu.findOne(dict);
    }


    /// <summary>
    /// Also returns the live row list rather than a copy.
    /// </summary>
    public List<Dictionary<string, string>> getBiSaiData()
    {
        return mBiSai.getLines();
    }

    public Dictionary<string, string> getVip(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mVip.findOne(dict);
    }

    public Dictionary<string, string> getRoleSkillbyId(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mRoleSkill.findOne(dict);
    }

    public Dictionary<string, string> getLossSkill(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mLossSKill.findOne(dict);
    }

    /// <summary>
    /// Returns the whole lossSkill table; getLossSkill picks single rows from the same data.
    /// </summary>
    public List<Dictionary<string, string>> getLossSkillData()
    {
        return mLossSKill.getLines();
    }


    public Dictionary<string, string> getJianglibyId(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mJiangli.findOne(dict);
    }

    public Dictionary<string, string> getHuodongByID(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mHuodong.findOne(dict);
    }

    public Dictionary<string, string> getSpecialPropById(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mSpecialProp.findOne(dict);
    }

	public Dictionary<string, string> getIntegralShopById(int id){
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("ID", id.ToString());
		return mIntegralShop.findOne(dict);
	}


    public Dictionary<string, string> getTequanVipByID(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mVipprivilege.findOne(dict);
    }

    public Dictionary<string, string> getYuanhunbyId(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mYuanhun.findOne(dict);
    }

    public Dictionary<string, string> getQiandaoById(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mQiandao.findOne(dict);
    }

    public Dictionary<string, string> getChoujiangbyId(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("ID", id.ToString());
        return mChoujiang.findOne(dict);
    }

}
