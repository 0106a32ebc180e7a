/*
 * Reward popup whose contents depend on the fuliType set through Init. For Vip, it decodes the VIP
 * level's reward string into up to three icon and amount entries. For onyuan and shouchong, it
 * lists the items in the Prop's package string. Entries are pooled LittleSprite objects placed in
 * the grid. OnClick grants the same rewards to Role.Instance, closes the popup and returns the
 * grid's children to the pool.
 */
using UnityEngine;
using System;

public class FuliUI : UIBase {

    private fuliType type;
    /// <summary>
    /// Icons for VipProperty IDs 1 to 3, indexed by ID minus one.
    /// </summary>
    private string[] iconstrs = new string[]{
            "tianjianghengcai","hongzhang","zidongdianji"
        };
	private UIGrid grid;
	private GameObject itemobj;
	private Prop prop;
	public static readonly string uiname = "fulijiemian";
	protected override void OnStart()
	{
		grid = mBind.getUI<UIGrid>(2);
		itemobj = mBind.getObject<GameObject>(0);
		RefreshData();
	}

    /// <summary>
    /// Both Init overloads redraw at once; RefreshData does nothing while mBind tests false, and
    /// OnStart calls it again.
    /// </summary>
    public void Init(fuliType type)
    {
        this.type = type;
        RefreshData();
    }
    public void Init(fuliType type, Prop prop)
    {
        this.type = type;
        this.prop = prop;
        RefreshData();
    }

	private void CreateObj()
	{

	}

	/// <summary>
	/// The package string holds '-'-separated entries of the form 'id:num:icon', so '5:3:x-7:1:y'
	/// gives two cells, icon x with 3 and icon y with 1. The id is parsed but not shown, and an
	/// entry with fewer than three fields throws.
	/// </summary>
	private void CreateProp(Prop prop)
	{
        string propstr = prop.getlibaostr();
        string[] strs = propstr.Split('-');

        for (int i = 0; i < strs.Length; i++)
        {
            string[] pstrs = strs[i].Split(':');
            int id = Convert.ToInt32(pstrs[0]);
            int num = Convert.ToInt32(pstrs[1]);
            string icon = pstrs[2];
            GameObject g = poolManger.instance.Get(itemobj) as GameObject;
            g.transform.parent = grid.transform;
            g.transform.localPosition = Vector3.one;
            g.transform.localScale = Vector3.one;
            g.SetActive(true);
            LittleSprite littlesp = g.GetComponent<LittleSprite>();
            if (littlesp == null)
            {
                littlesp = g.AddComponent<LittleSprite>();
            }
            littlesp.Init(icon, num);
        }
        grid.Reposition();
	}

    private void CreateVipFuli()
    {
        VipProperty vipPro = new VipProperty();
        vipPro.Parse(Common.getVipfuliStr(Role.Instance.VipLevel));

        // Only IDs 1 to 3 are checked and zero amounts are skipped, so the grid gets between zero
        // and three entries.
        for (int i = 1; i < 4; i++)
        {
            int pronum = vipPro.getProFromID(i);
            if (pronum != 0)
            {
                GameObject g = poolManger.instance.Get(itemobj) as GameObject;
                g.transform.parent = grid.transform;
                g.transform.localPosition = Vector3.one;
                g.transform.localScale = Vector3.one;
                g.SetActive(true);
                LittleSprite littlesp = g.GetComponent<LittleSprite>();
                if (littlesp == null)
                {
                    littlesp = g.AddComponent<LittleSprite>();
                }
                littlesp.Init(iconstrs[i - 1], pronum);
            }
        }
        grid.Reposition();
    }

	public override void RefreshData()
	{
		if(mBind)
		{
            // Zhouka and any other type set no title and create no entries.
            switch (type)
            {
                case fuliType.Vip:
                    mBind.getUI<UILabel>(0).text = "[ff9000]今日福利！[-]";
                    mBind.getUI<UILabel>(1).enabled = true;
                    CreateVipFuli();
                    break;
                case fuliType.onyuan:
                    mBind.getUI<UILabel>(0).text = "[ff9000]1元大礼包[-]";
                    mBind.getUI<UILabel>(1).enabled = false;
                    CreateProp(prop);
                    break;
                case fuliType.shouchong:
                    mBind.getUI<UILabel>(0).text = "[ff9000]首冲礼包[-]";
                    mBind.getUI<UILabel>(1).enabled = false;
                    CreateProp(prop);
                    break;
                default:
                    break;
            }
		}
	}
	private void OnClick()
	{
        Debug.Log("领取成功");
        // Granting repeats the parsing RefreshData used for display, so a change to either reward
        // format must be made in both places.
        switch (type)
        {
            case fuliType.Zhouka:
                break;
            case fuliType.Vip:
                VipProperty vipPro = new VipProperty();
                vipPro.Parse(Common.getVipfuliStr(Role.Instance.VipLevel));
                for (int i = 1; i < 4; i++)
                {
                    int pronum = vipPro.getProFromID(i);
                    if (pronum != 0)
                    {
                        int prodaojuID = vipPro.getDaojuID(i);
                        if (prodaojuID != 0)
                        {
                            // A count of -1 from getmProVarInt is treated as zero, so the new
                            // count is the reward plus any existing amount: -1 with a reward of 5
                            // gives 5, and 2 with 5 gives 7.
                            int shuliang = Role.Instance.getmProVarInt(prodaojuID);
                            if(shuliang==-1)
                            {
                                shuliang = 0;
                            }
                            Role.Instance.setmPropVarInt(prodaojuID, pronum + shuliang);
                        }

                    }

                }

                break;
            case fuliType.onyuan:
            case fuliType.shouchong:

                // Only the id and num of each 'id:num:icon' entry are used here, passed to
                // AddmPropByNum.
                string propstr = prop.getlibaostr();
                string[] strs = propstr.Split('-');
                
                for (int i = 0; i < strs.Length; i++)
                {
                    string[] pstrs = strs[i].Split(':');
                    int id = Convert.ToInt32(pstrs[0]);
                    int num = Convert.ToInt32(pstrs[1]);
                    Role.Instance.AddmPropByNum(id,num);
                    Debug.Log("ok礼包");
                    
                }

                break;
            default:
                break;
        }
        // The popup is closed before the grid's children are handed back to the pool.
        base.OnClose();
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            poolManger.instance.Reture(grid.GetChild(i).gameObject);
        }
	}
    

}
