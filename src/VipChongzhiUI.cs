/*
 * Top-up panel that lists one VipItem per line of the VIP config and shows progress of
 * Role.Instance.Chongzhi toward the next VIP level. RefreshData runs on start and on each
 * VipMoneryEvent, and ends with VipLevelUp, which raises VipLevel when the total reaches the next
 * threshold and then refreshes again.
 */
using UnityEngine;

public class VipChongzhiUI : UIBase {
	
	private GameObject vipitemobj ;
	private UIGrid grid;
	private int currentLevel;
	VipTequanUI vipteqiuanUI;
	
	public static readonly string uiname = "vipchongzhijiemian";
	
	protected override void OnStart ()
	{
		// Subscribed here and removed in OnDestroy so a destroyed panel is not refreshed by the
		// event.
		Role.Instance.VipMoneryEvent+=RefreshData;
		currentLevel = Role.Instance.VipLevel;
		vipitemobj = mBind.getObject<GameObject>(0);
		grid = mBind.getUI<UIGrid>(5);
		// VipData ids run from 1 up to the config line count, one list entry each.
		for(int i =1;i<=GameConfig.Instance.mVip.getLines().Count;i++)
		{
			VipData vipdata = new VipData(i);
			Createobj(vipdata);
		}
		grid.Reposition();
		RefreshData();
	}
	
	void OnDestroy()
	{
		Role.Instance.VipMoneryEvent-=RefreshData;
	}
	
	public override void RefreshData ()
	{
		if(mBind)
		{
			mBind.getUI<UILabel>(0).text = string.Format("[ffd800]VIP{0}[-]",Role.Instance.VipLevel);
			// Level 10 is treated as the top: the bar is full and no next threshold is looked up.
			if(Role.Instance.VipLevel == 10)
			{
				mBind.getUI<UILabel>(1).text = string.Format("满级了");
				mBind.getUI<UILabel>(2).text = string.Format("{0}/{1}",Role.Instance.Chongzhi,"max");
				mBind.getUI<UISprite>(3).fillAmount = 1.0f;
			}else{
				mBind.getUI<UILabel>(0).text = string.Format("[ffd800]VIP{0}[-]",Role.Instance.VipLevel);
				int cha = Common.getVipMonery((Role.Instance.VipLevel+1)) - Role.Instance.Chongzhi;
				mBind.getUI<UILabel>(1).text = string.Format("再充值{0}元即可成为VIP{1}",cha,(Role.Instance.VipLevel+1));
				mBind.getUI<UILabel>(2).text = string.Format("{0}/{1}",Role.Instance.Chongzhi,Common.getVipMonery((Role.Instance.VipLevel+1)));
				// Chongzhi 30 toward a threshold of 100 fills the sprite to 0.3.
				mBind.getUI<UISprite>(3).fillAmount = (float)Role.Instance.Chongzhi/(float)Common.getVipMonery((Role.Instance.VipLevel+1));
			}
			VipLevelUp();
		}
	}
	
	private void VipLevelUp()
	{
		// Each call raises the level by at most one, but RefreshData calls back here, so a large
		// total climbs several levels in one pass and stops at 10.
		if(Role.Instance.VipLevel != 10)
		{
			if(Role.Instance.Chongzhi >= Common.getVipMonery(Role.Instance.VipLevel+1))
			{
				Role.Instance.VipLevel += 1;
				ZhujiemianUI.Instance.ShengjiVipEffect();
				RefreshData();
			}
		}
	}
	
	void OnTequanVip()
	{
		if(vipteqiuanUI == null)
		{
			// The panel is looked up once and reused on later taps.
			vipteqiuanUI = MainUIGameObjectManage.Instance.ShowUI<VipTequanUI>(VipTequanUI.uiname).GetComponent<VipTequanUI>();
		}
		vipteqiuanUI.RefreshData();
		OnClose();
	}
	
	private void Createobj(VipData vipdata)
	{
		GameObject notice = GameObject.Instantiate(vipitemobj) as GameObject;
		notice.SetActive(true);
		notice.transform.parent = grid.transform;
		notice.transform.localPosition = Vector3.zero;
		notice.transform.localScale = Vector3.one;
		VipItem item = notice.AddComponent<VipItem>();
		item.Init(vipdata);
	}
}
