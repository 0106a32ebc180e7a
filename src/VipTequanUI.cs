/*
 * VIP privileges panel that builds one label page per line of the privilege config inside a grid
 * and slides that grid sideways, 500 units per page, to show one VIP level at a time. RefreshData
 * shows charge progress and jumps to the player's current level, and OnLeft and OnRight step pages
 * while keeping level in step with the offset. Closing through OnClose reopens VipChongzhiUI.
 */
using UnityEngine;

public class VipTequanUI : UIBase {
	
	public static readonly string uiname = "viptequanjiemian";
	private GameObject vipobj;
	private GameObject vipshuomingobj;
	private int level;
	private Vector3 currenve3;
	protected override void OnStart ()
	{
		vipobj = mBind.getObject<GameObject>(0);
		vipshuomingobj = mBind.getObject<GameObject>(1);
		System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> list = GameConfig.Instance.mVipprivilege.getLines();
		foreach(System.Collections.Generic.Dictionary<string, string> dic in list)
		{
			GameObject notice = GameObject.Instantiate(vipshuomingobj) as GameObject;
			string s=dic["Dec"];
			// '@' in the config text is turned into a line break.
			string s2=s.Replace('@', '\n');
		    notice.GetComponent<UILabel>().text = s2;
			notice.transform.parent = vipobj.transform;
		    notice.transform.localScale = new Vector3(1f,1f,1f);
		    notice.transform.localPosition = Vector3.zero;
		    notice.SetActive(true);
		}
		vipobj.GetComponent<UIGrid>().Reposition();
		currenve3 = new Vector3();
		RefreshData();
	}
	
	public override void RefreshData ()
	{
		if(mBind)
		{
			this.gameObject.SetActive(true);
			level = Role.Instance.VipLevel;
			mBind.getUI<UILabel>(0).text = string.Format("[ffd800]VIP{0}[-]",Role.Instance.VipLevel);
			if(Role.Instance.VipLevel == 10)
			{
				mBind.getUI<UILabel>(1).text = string.Format("满级了");
				mBind.getUI<UILabel>(3).text = string.Format("{0}/{1}",Role.Instance.Chongzhi,"max");
				mBind.getUI<UISprite>(4).fillAmount = 1.0f;
			}else{
				mBind.getUI<UILabel>(0).text = string.Format("[ffd800]VIP{0}[-]",Role.Instance.VipLevel);
				int cha = Common.getVipMonery((Role.Instance.VipLevel+1)) - Role.Instance.Chongzhi;
				mBind.getUI<UILabel>(1).text = string.Format("再充值{0}元即可成为VIP{1}",cha,(Role.Instance.VipLevel+1));
				mBind.getUI<UILabel>(3).text = string.Format("{0}/{1}",Role.Instance.Chongzhi,Common.getVipMonery((Role.Instance.VipLevel+1)));
				mBind.getUI<UISprite>(4).fillAmount = (float)Role.Instance.Chongzhi/(float)Common.getVipMonery((Role.Instance.VipLevel+1));
			}
			currenve3 = vipobj.transform.localPosition;
			// VIP 0 has no page of its own, so it opens the first page and labels it VIP1.
			if(level == 0)
			{
				level+=1;
				currenve3.x = 0f;
				mBind.getUI<UILabel>(2).text = string.Format("[ffd800]VIP{0}[-]",level);
			}else{
				// The page for level n sits at x = -(n-1)*500, so VIP4 moves the grid to -1500.
				currenve3.x = (level-1)*-500;
				mBind.getUI<UILabel>(2).text = string.Format("[ffd800]VIP{0}[-]",Role.Instance.VipLevel);
			}
			// A duration of 0 places the grid at once instead of animating.
			TweenPosition.Begin(vipobj, 0, currenve3);
		}
	}
	
	void OnChongzhi()
	{
		Debug.Log("丛植");
		MainUIGameObjectManage.Instance.ShowUI<VipChongzhiUI>(VipChongzhiUI.uiname);
		base.OnClose();
	}
	
	void OnRight()
	{
		// -4500 is the offset of the tenth page, so stepping right stops at VIP10; exact
		// comparison holds because offsets only change in whole steps of 500.
		if(currenve3.x == -4500f)
			return;
		currenve3.x -= 500f;
		level+=1;
		mBind.getUI<UILabel>(2).text = string.Format("[ffd800]VIP{0}[-]",level);
		TweenPosition.Begin(vipobj, 0.5f, currenve3);
		Debug.Log("做移动");
	}
	
	void OnLeft()
	{
		// Offset 0 is the first page, VIP1.
		if(currenve3.x == 0f)
			return;
		level-=1;
		mBind.getUI<UILabel>(2).text = string.Format("[ffd800]VIP{0}[-]",level);
		currenve3.x += 500f;
		TweenPosition.Begin(vipobj, 0.5f, currenve3);
		Debug.Log("右移动");
	}
	
	/// <summary>
	/// OnChongzhi opens VipChongzhiUI itself and calls base.OnClose directly, so it skips this
	/// override.
	/// </summary>
	public override void OnClose ()
	{
		MainUIGameObjectManage.Instance.ShowUI<VipChongzhiUI>(VipChongzhiUI.uiname);
		base.OnClose ();
	}
}
