/*
 * List entry for one Yuanhun: it shows the count, greys the image at zero and reports the Yuanhun
 * through the callback given to Init, which must run before OnStart. It refreshes on YuanhunEvent,
 * subscribing in OnStart and unsubscribing in OnDestroy.
 */
using UnityEngine;

public class YuanhunItem : UIBase {
	
	private CallBack0_Arg1<Yuanhun> callback;
	
	private UITexture yuanhun_texture;
	private UILabel yuanhun_num;
	
	private UIToggle toggle;
	
	private Yuanhun yuanhun;
	
	protected override void OnStart ()
	{
		yuanhun_texture = mBind.getUI<UITexture>(0);
		toggle = mBind.getUI<UIToggle>(0);
		yuanhun_num = mBind.getUI<UILabel>(1);
		yuanhun_texture.mainTexture = Resources.Load("HeroHead/"+yuanhun.getIcon()) as Texture;
		yuanhun.YuanhunEvent +=RefreshData;
		RefreshData();
	}
	
	void OnDestroy()
	{
		yuanhun.YuanhunEvent -=RefreshData;
	}
	
	public void Init(Yuanhun yuanhun , CallBack0_Arg1<Yuanhun> fun)
	{
		callback = fun;
		this.yuanhun = yuanhun;
	}
	
	public override void RefreshData()
	{
		yuanhun_num.text = yuanhun.Yuanhun_num.ToString();
		if(yuanhun.Yuanhun_num == 0)
		{
			// A count of 0 dims the image to 30% brightness; any other count restores full colour.
			yuanhun_texture.color = new Color(0.3f,0.3f,0.3f);
		}else{
			yuanhun_texture.color = new Color(1f,1f,1f);
		}
		// While the toggle is on, each refresh passes the Yuanhun to the callback again, as a
		// click does.
		if(toggle.value)
		{
			callback.excute(yuanhun);
		}
	}
	
	void OnClick()
	{
		Debug.Log(yuanhun.getName());
		callback.excute(yuanhun);
	}
}
