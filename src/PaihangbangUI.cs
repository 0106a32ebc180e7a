/*
 * Leaderboard with three tabs. OnStart binds the row template, the three tab panels, scroll views
 * and grids, opens the first tab and requests data with message 8009. PaihangePang splits the
 * reply into three lists. CreateItem fills grid1 to grid3 with pooled row copies, each given its
 * zero-based rank. The tab handlers set the enum, point the shared drag area at that tab's scroll
 * view and toggle the panels. OnClose returns every row to the pool before closing.
 */
using UnityEngine;
using System.Collections;

public class PaihangbangUI : UIBase {
	public static readonly string uiname = "paihangbangjiemian";

	GameObject zhigaoguankashu;
	GameObject zhuanshencishu;
	GameObject shengwuyiwushu;
	/// <summary>
	/// OnStart replaces this initial value with the first tab.
	/// </summary>
	PaihangbangEnum paihangbangenum =PaihangbangEnum.zhuansengcishu;
	/// <summary>
	/// 项目相关
	/// </summary>
	GameObject itemobj;
	/// <summary>
	/// 指标的三个Scr
	/// </summary>
	UIScrollView scr1;
	UIScrollView scr2;
	UIScrollView scr3;
	/// <summary>
	/// 排序的分组
	/// </summary>
	UIGrid grid1;
	UIGrid grid2;
	UIGrid grid3;
	protected override void OnStart()
	{
		
		itemobj = mBind.getObject<GameObject>(0);
		zhigaoguankashu = mBind.getObject<GameObject>(1);
		zhuanshencishu = mBind.getObject<GameObject>(2);
		shengwuyiwushu = mBind.getObject<GameObject>(3);
		// Bind indices run in reverse order: scroll view 0 is scr3 and 2 is scr1, and grid 3 is
		// grid3 and 5 is grid1.
		scr3 = mBind.getUI<UIScrollView>(0);
		scr2 = mBind.getUI<UIScrollView>(1);
		scr1 = mBind.getUI<UIScrollView>(2);
		grid3 = mBind.getUI<UIGrid>(3);
		grid2 = mBind.getUI<UIGrid>(4);
		grid1 = mBind.getUI<UIGrid>(5);
		OnZhuigaoguankaShu();
		RefreshData();

	}

	void PaihangePang(object msg,int backID)
	{
		ArrayList list = msg as ArrayList;
		// The reply holds three lists of row ArrayLists; list[0] fills grid1, list[1] grid2 and
		// list[2] grid3.
		ArrayList list1 = list[0] as ArrayList;
		ArrayList list2 = list[1] as ArrayList;
		ArrayList list3 = list[2] as ArrayList;
		CreateItem(list1,0);
		CreateItem(list2,1);
		CreateItem(list3,2);
		// Repositioning once after every row is added lays out each grid a single time.
		grid2.Reposition();
		grid1.Reposition();
		grid3.Reposition();
		Debug.Log((list[0] as ArrayList).Count+"个排行");
	}
	void OnZhuigaoguankaShu()
	{
		paihangbangenum = PaihangbangEnum.zuigaoguankashu;

		// Redirecting the shared drag area makes dragging scroll the list of the visible tab.
		mBind.getUI<UIDragScrollView>(6).scrollView =scr1;
		SelectItem(paihangbangenum);
	}
	void OnZhuanshenciShu()
	{
		paihangbangenum = PaihangbangEnum.zhuansengcishu;
		mBind.getUI<UIDragScrollView>(6).scrollView =scr2;
		SelectItem(paihangbangenum);
	}
	void OnShengwuShu()
	{
		paihangbangenum = PaihangbangEnum.shengwuyiwushu;
		mBind.getUI<UIDragScrollView>(6).scrollView =scr3;
		SelectItem(paihangbangenum);
	}

	void OnClose()
	{
		// Rows come from poolManger, so they are returned to it instead of being destroyed.
		for(int i = 0;i < grid1.transform.childCount;i ++)
		{
			//回收
			poolManger.instance.Reture(grid1.transform.GetChild(i).gameObject);
		}
		for(int i = 0;i < grid2.transform.childCount;i ++)
		{
			//回收
			poolManger.instance.Reture(grid2.transform.GetChild(i).gameObject);
		}
		for(int i = 0;i < grid3.transform.childCount;i ++)
		{
			//回收
			poolManger.instance.Reture(grid3.transform.GetChild(i).gameObject);
		}
		base.OnClose();
	}

	void SelectItem(PaihangbangEnum p_enum)
	{
		switch(p_enum)
		{
		case PaihangbangEnum.zuigaoguankashu:
			zhigaoguankashu.SetActive(true);
			zhuanshencishu.SetActive(false);
			shengwuyiwushu.SetActive(false);
			break;
		case PaihangbangEnum.zhuansengcishu:
			zhigaoguankashu.SetActive(false);
			zhuanshencishu.SetActive(true);
			shengwuyiwushu.SetActive(false);
			break;
		case PaihangbangEnum.shengwuyiwushu:
			zhigaoguankashu.SetActive(false);
			zhuanshencishu.SetActive(false);
			shengwuyiwushu.SetActive(true);
			break;
		}
	}

	
	public override void RefreshData()
	{
		if(mBind)
		{
			// The reply arrives asynchronously in PaihangePang.
			GNetWork.Instance.sendMsg(8009,1,new CallBack0_Arg2<object,int>(PaihangePang));
		}
    }
	enum PaihangbangEnum
	{
		zuigaoguankashu,
		zhuansengcishu,
		shengwuyiwushu
	}

	void CreateItem(ArrayList list,int id)
	{
		for(int i =0 ;i<list.Count;i++)
		{
			ArrayList row = list[i] as ArrayList;
			//生成item
			GameObject obj = poolManger.instance.Get(itemobj) as GameObject;
			switch(id)
			{
			case 0:
				obj.transform.parent = grid1.transform;
				break;
			case 1:
				obj.transform.parent = grid2.transform;
				break;
			case 2:
				obj.transform.parent = grid3.transform;
				break;
			}
			// The grid's Reposition later sets the final position.
			obj.transform.localPosition = Vector3.one;
			obj.transform.localScale= Vector3.one;
			obj.SetActive(true);
			PaihangbangItem item = obj.GetComponent<PaihangbangItem>();
			if(item==null)
			{
				item = obj.AddComponent<PaihangbangItem>();
			}
			// i is the zero-based rank, so the first row shows 1.
			item.Init(row,i);
		}
	}
}
