/// <summary>
/// Screen identifiers, one per UI panel.
/// </summary>
public enum UINameEnum {

	Bossjianglijimian,//Boss奖励界面
	
	Bossjianglijiemiao1,//Boss奖励界面秒杀
	
	Chengjiujiemian,//成就界面
	
	Jinlingjianglijiemian,//金铃奖励界面
	
	ShezhiUI,//设置界面
	
	Shujujiemian,//数据界面
	
	YingxiongTIPS,//英雄TIPS
	
	JinengTIPS,//技能说明TIPS
	
	ZhujueTIPS,//主角说明TIPS
	
	ShenqiTIPS,//拥有神器TIPS
	
	QiehuanUI,//战斗界面切换主角界面
	
	TuiBianUI,//主角转变对面
	
	gongsijiemianUI,//公司界面
	
	PaihangbangjiemianUI,//排行榜界面
	
	canjiaBiSai,//参加对应比赛界面
	
	bisaiTuiBian,//转变对应主角界面
	
	bisaizhongUI,//等待比赛时间界面

	bisailingjian,//领取比赛对应奖励界面
	
	VipchongzhiUI,//Vip充值界面
	
	ViptequanUI,//Vip特权界面
	
	
	LingqufuliUI,//领取福利界面
	
	chengweiVipUI,//成为Vip界面
	
	shenfuUI,//神符界面
	
	yingxiongsiwangUI,//英雄死亡界面
	
	/// <summary>
	/// Hero revive screen.
	/// </summary>
	yingxiongfuhuoUI,
	
	/// <summary>
	/// Asks whether to recharge.
	/// </summary>
	shifouchongzhiUI,
	
	Chengjiujiemian1,
	
	jianglihuodeUI, 
	
	/// <summary>
	/// Events main screen.
	/// </summary>
	HuodongMainUI,
}
