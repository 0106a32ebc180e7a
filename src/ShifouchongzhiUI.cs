/*
 * Confirmation panel: confirming opens VipChongzhiUI, and both choices hide this panel by
 * deactivating it rather than calling OnClose.
 */
using UnityEngine;


public class ShifouchongzhiUI : UIBase
{
	
	public static readonly string uiname = "shifouchongzhi";
	
	protected override void OnStart ()
	{
	}
	
	void OnGetVip()
	{
		MainUIGameObjectManage.Instance.ShowUI<VipChongzhiUI>(VipChongzhiUI.uiname);
		this.gameObject.SetActive(false);
	}
	
	void OnQuxiao()
	{
		this.gameObject.SetActive(false);
	}
}
