/*
 * Statistics panel that fills ten bound labels with the role level, money and AchievementData1
 * counters each time RefreshData runs; slots 1 and 7 are always set to "0".
 */
using UnityEngine;

public class ShujujiemianUI : UIBase {
	
	public static readonly string uiname = "shujujiemian";
	
	protected override void OnStart ()
	{	
		RefreshData();
	}
	
	public override void RefreshData ()
	{
		// mBind is checked so a call before binding leaves the labels untouched.
		if(mBind)
		{
			mBind.getUI<UILabel>(0).text = Role.Instance.Level.ToString();
			mBind.getUI<UILabel>(1).text = "0";
			mBind.getUI<UILabel>(2).text = Role.Instance.Money.ToString();
			mBind.getUI<UILabel>(3).text = AchievementData1.Instance.OnclickCount.ToString(); 
			mBind.getUI<UILabel>(4).text = AchievementData1.Instance.MonsterCount.ToString(); 
			mBind.getUI<UILabel>(5).text = AchievementData1.Instance.BossCount.ToString(); 
			mBind.getUI<UILabel>(6).text = AchievementData1.Instance.OpenBiaoxiangCount.ToString(); 
			mBind.getUI<UILabel>(7).text = "0"; 
			mBind.getUI<UILabel>(8).text = AchievementData1.Instance.ZhuanshenCount.ToString(); 
			mBind.getUI<UILabel>(9).text = AchievementData1.Instance.ShengwuCount.ToString();
		}
	}
}
