/*
 * One entry in the VIP top-up list, built from a VipData that Init must set before OnStart runs.
 * The entry with id 1 also listens to ZhoukaEvent and shows bought or remaining-days state from
 * Role.Instance.VipGifDays; OnBuy hands the billing id to SDK.SDKPay.
 */
using UnityEngine;

public class VipItem : UIBase {
	
	private VipData vipdata;
	
	private UISprite texture;
	
	private UILabel viptype_label; 
	private UILabel vipdec_label;
	private UILabel vipMonery_label;
	
	private UILabel button_text; 
	private UISprite button_sprite;
	
	protected override void OnStart ()
	{
		 texture = mBind.getUI<UISprite>(0);
		 viptype_label = mBind.getUI<UILabel>(2);
		 vipdec_label = mBind.getUI<UILabel>(3);
		 vipMonery_label = mBind.getUI<UILabel>(4);
		 button_text = mBind.getUI<UILabel>(6);
		 button_sprite = mBind.getUI<UISprite>(5);
		
		// Only the id-1 entry depends on VipGifDays, so only it subscribes to ZhoukaEvent.
		if(vipdata.getId() ==1)
		{
			Role.Instance.ZhoukaEvent+=RefreshData;
		}
		
		// The billing id string is parsed as an int to enable one of four extra sprites; any other
		// value enables none.
		setDazeSprite(int.Parse(vipdata.getbillingId()));
		
		RefreshData();
	}
	
	private void setDazeSprite(int b_id)
	{
		switch(b_id)
		{
		    case 1:
				mBind.getUI<UISprite>(7).enabled = true;
				break;
			case 2:
				mBind.getUI<UISprite>(8).enabled = true;
				break;
			case 3:
			 	mBind.getUI<UISprite>(9).enabled = true;
				break;
			case 4:
				mBind.getUI<UISprite>(10).enabled = true;
				break;
			default:
				break;
		}
	}
	
	public void Init(VipData vipdata)
	{
		this.vipdata = vipdata;
	}
	
	public override void RefreshData ()
	{
		if(mBind)
		{			
			texture.spriteName = vipdata.getIcon();
			viptype_label.text = vipdata.getType();
			vipdec_label.text = vipdata.getDec();
			vipMonery_label.text = vipdata.getMonery();
			button_text.text = "确定";
			// For id 1, VipGifDays 0 means not yet bought; any other value shows the remaining
			// days and the bought button.
			if(vipdata.getId() ==1)
			{
				if(Role.Instance.VipGifDays == 0)
				{
					button_sprite.spriteName = "shangdiananniu";
					vipdec_label.text = "立刻获得70钻石，连续7天每天可领取20钻石";
				}else{
					button_text.text = "已购买";
					button_sprite.spriteName = "shengjianniu1";
					vipdec_label.text = string.Format("周卡生效中，剩余{0}天。",Role.Instance.VipGifDays);
				}
			}
		}	
	}
	
	void OnBuy()
	{
		// While the id-1 entry is active, a second purchase is not started.
		if(vipdata.getId() == 1 && (Role.Instance.VipGifDays !=0))
			return;
		SDK.SDKPay(vipdata.getbillingId(), null);
	}
}
