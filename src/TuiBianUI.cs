/*
 * Confirmation panel that shows the rewards of the TuiBian action and, on OK, sends message 8010
 * with the current big stage number. A timer of 5, advanced in Update, guards the request:
 * TuiBianBack or OnTuiBianTimeOut clears timerData, and only a reply calls
 * ZhujiemianUI.Instance.TuiBian and closes the panel.
 */
using UnityEngine;

public class TuiBianUI : UIBase {

	public static readonly string uiname = "tuibianTIPS";
	
	protected override void OnStart ()
	{
		base.OnStart ();
		mBind.getUI<UILabel>(0).text = "主角";
		mBind.getUI<UILabel>(1).text = "LV:[3fd5fb]"+Role.Instance.Level.ToString()+"[-]";
		int heros_level = 0;
		foreach(Hero hero in Role.Instance.mHeroList){
			heros_level += hero.Level;
		}
		EffectProperty effect = Role.Instance.getAllEffectProperty();
		// Hero levels summing to 500 with an mPro value of 200 give floor(1.5 * 1.2) = 1.
		int jinbi = Mathf.FloorToInt((1f + (heros_level/1000f))*(1f+(effect.mPro[(int)EffectPropertyType.MaxHP_Pro_AddPower]/1000f)));
		int shenqi = 0;
		if( ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa > 75 )
		{
			// Integer division: stage 105 gives ii = 2, so the base is (1+2)*2/2 = 3 before the
			// same multiplier.
			int ii = (ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa - 75)/15;
			shenqi = Mathf.FloorToInt((1+ii)*ii/2*(1f+(effect.mPro[(int)EffectPropertyType.MaxHP_Pro_AddPower]/1000f)));
		}
		mBind.getUI<UILabel>(3).text = shenqi.ToString();
		mBind.getUI<UILabel>(4).text = (shenqi + jinbi).ToString();
		mBind.getUI<UILabel>(5).text = jinbi.ToString();
		// The last label shows the sum doubled.
		mBind.getUI<UILabel>(6).text = (shenqi+jinbi+(shenqi+jinbi)).ToString();
	}
	
	private GameTimerData timerData;
	
	private GameTimer mTimer = new GameTimer();
	
	public void OnOK()
	{
		if(timerData == null)
		{
			GNetWork.Instance.sendMsg(8010,ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa,new CallBack0_Arg2 <object, int>(TuiBianBack));
			timerData = mTimer.register(5, new CallBack0(OnTuiBianTimeOut));
			// The counter is raised when the request is sent, not when the reply arrives.
			AchievementData1.Instance.ZhuanshenCount += new BigNumber(1f, 0);
		}
	}
	
	private void OnTuiBianTimeOut()
	{
		GNetWork.Instance.DisConnect();
		timerData = null;
	}
	
	void Update()
	{
		mTimer.update(Time.deltaTime);
	}
	
	private void TuiBianBack(object msg ,int backID)
	{
		if(timerData != null)
		{
			timerData.setEnable(false);
		}
		timerData = null;
		ZhujiemianUI.Instance.TuiBian();
		OnClose();
	}
	
	public void OnNo()
	{
		OnClose();
	}
}
