using System.Collections.Generic;
using UnityEngine;
public class VipTequanMgr
{
    static VipTequanMgr instance;
	public VipProperty VipProp;
	Dictionary<string, string> mdic;


    private VipTequanMgr()
    {
		VipProp = new VipProperty ();
    }
    public static VipTequanMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new VipTequanMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 由vip等级获取权限内容
    /// </summary>
	public void GetVipTequan( int Level){
		mdic = GameConfig.Instance.getTequanVipByID (Level);
	}

    /// <summary>
    /// 下一级vip需要充值的数目，如果当前充值金额大于该数目，则提示领取vip下一级礼包
    /// </summary>
	public int needNextMonery(int Level){
		// This overwrites the cached row with Level + 1, so later getters read that row.
		GetVipTequan (Level + 1);
		int monery = getMonery ();
		return monery;
	}

    /// <summary>
    /// 当前vip权限属性附加
    /// </summary>
	public VipProperty HuodeFuliProperty(){
       
		GetVipTequan (Role.Instance.VipLevel);
		string strPro = getPropStr();

		// Parses into a fresh VipProp, so no slot keeps a value from an earlier level, and returns it.
		VipProp = new VipProperty ();
		VipProp.Parse (strPro);
		return VipProp;
	}

    /// <summary>
    /// 获得福利
    /// </summary>
	public void getWelfare(){

	}

    /// <summary>
    /// 获得ID
    /// </summary>
	public int getId(){
		// GetVipTequan must have loaded a row first.
		return int.Parse (mdic ["ID"]);
	}

    /// <summary>
    /// 获得等级
    /// </summary>
	public int getLevel(){
		return int.Parse (mdic ["Level"]);
	}

    /// <summary>
    /// 获得需求金额
    /// </summary>
	public int getMonery(){
		return int.Parse (mdic ["monery"]);
	}

    /// <summary>
    /// 获得属性
    /// </summary>
	public string getPropStr(){
		return mdic ["mProStr"];
	}

    /// <summary>
    /// 获得当前VIP等级
    /// </summary>
    public int getCurrentLevel()
    {
        List<Dictionary<string, string>> list = GameConfig.Instance.mVipprivilege.getLines();
        // Assumes rows ascend by "monery": the first threshold above the recharge total gives that
        // row's Level minus one. For example, 150 against 100 then 500 (Level 3) gives 2.
        foreach (var dic in Common.Unique(list))
        {
            int limitMoneny = int.Parse(dic["monery"]);
            if (Role.Instance.Chongzhi < limitMoneny)
            {
                return int.Parse(dic["Level"]) - 1;
            }
        }
        // A recharge total at or above every threshold gives 10.
        return 10;
    }
	

}
