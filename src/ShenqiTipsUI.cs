/*
 * Shows a ShengWu tooltip with its level, current and next-level effects, description, break yield
 * and diamond cost, and sends a break request to the server. HeatShengwu posts message 8016 and
 * registers a timer of 20 on mTimer, which Update advances by Time.deltaTime. Either OnBuyBack or
 * OnBuyTimeOut clears timerData, and while it is set no second request is sent. Only a true reply
 * changes local state: it charges Zhuanshi, credits ShengWuMoney, returns the item's config row to
 * mRemaindShengWu, removes the item, destroys the list object passed to Init and closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ShenqiTipsUI : UIBase {

	public static readonly string uiname = "shengqiTIPS";
	
	private UITexture shenqi_texture;
	private UILabel shenqi_name;
	private UILabel shenqi_level;
	
	private UILabel shenqi_xiaoguo1;
	private UILabel shenqi_xiaoguo2;
	
	private UILabel shenqi_nextxiaoguo1;
	private UILabel shenqi_nextxiaoguo2;
	
	private UILabel shenqi_miaosu;
	private UILabel shenqi_ronglian;
	private UILabel shenqi_zhuanshi;
	
	private ShengWu shengwu;
	
	private GameObject itemobj;
	
	/// <summary>
	/// Cost computed in RefreshData and reused by HeatShengwu and OnBuyBack, so the charged amount
	/// is the one last shown.
	/// </summary>
	private int currentbig;
	
	public void Init(ShengWu shengwu,GameObject itemobj)
	{
		this.shengwu = shengwu;
		this.itemobj = itemobj;
		RefreshData();
	}
	
	protected override void OnStart ()
	{
		shenqi_texture = mBind.getUI<UITexture>(0);
		shenqi_name = mBind.getUI<UILabel>(1);
		shenqi_level = mBind.getUI<UILabel>(2);
		shenqi_xiaoguo1 = mBind.getUI<UILabel>(3);
		shenqi_xiaoguo2 = mBind.getUI<UILabel>(4);
		
		shenqi_nextxiaoguo1 = mBind.getUI<UILabel>(5);
		shenqi_nextxiaoguo2 = mBind.getUI<UILabel>(6);	
		
		shenqi_miaosu = mBind.getUI<UILabel>(7);
		
		shenqi_ronglian = mBind.getUI<UILabel>(8);
		shenqi_zhuanshi = mBind.getUI<UILabel>(9);
		
		RefreshData();
	}
	
	public override void RefreshData ()
	{
		if(mBind)
		{
			shenqi_texture.mainTexture = Resources.Load("Artifact/"+shengwu.getIcon()) as Texture;
			shenqi_name.text = shengwu.getName();
			// A getmaxLevel of 0 drops the maximum-level suffix from the level text.
			if(shengwu.getmaxLevel()== 0)
			{
				shenqi_level.text = string.Format("LV.[3fd5fb]{0}[-]",shengwu.Level.ToString());
			}else{
				shenqi_level.text = string.Format("LV.[3fd5fb]{0}[-](最高等级{1})",shengwu.Level.ToString(),shengwu.getmaxLevel());
			}
			shenqi_xiaoguo1.text = shengwu.getProDec1();
			shenqi_xiaoguo2.text = shengwu.getProDec2();
			// At max level the next-level labels are disabled; otherwise they are re-enabled and
			// refilled, since the same panel can show different items.
			if(shengwu.IsLevelMax())
			{
				mBind.getUI<UILabel>(10).text = "已达到最高等级";
				shenqi_nextxiaoguo1.enabled = false;
				shenqi_nextxiaoguo2.enabled = false;
			}else{
				mBind.getUI<UILabel>(10).text = "[3fd5fb]下个等级：[-]";
				shenqi_nextxiaoguo1.enabled = true;
				shenqi_nextxiaoguo2.enabled = true;
				shenqi_nextxiaoguo1.text = shengwu.getNextProDec1();
				shenqi_nextxiaoguo2.text = shengwu.getNextProDec2();
			}
			
			shenqi_miaosu.text = shengwu.getDec();
			shenqi_ronglian.text = string.Format("打破神器以获得{0}个",shengwu.CurrentShengwu.ToString());
			// The cost grows with the number of owned ShengWu: CurrentShengwu 30 with 4 owned
			// gives 30 + 50 + 4*10 = 120.
			currentbig = shengwu.CurrentShengwu + 50 + Role.Instance.mShengWu.Count*10;
			shenqi_zhuanshi.text = currentbig.ToString();
		}
	}
	
	
	private void HeatShengwu() {
		// Nothing is sent when Role.Instance.Zhuanshi is below the shown cost; the final log line
		// runs in every case.
		if (Role.Instance.Zhuanshi >= currentbig) {
			// A non-null timerData means an earlier request is still waiting for its reply or
			// timeout.
			if (timerData == null) {
				// Payload order is owned count, item ID, CurrentShengwu yield, then the cost.
				ArrayList a = new ArrayList();
				a.Add(Role.Instance.mShengWu.Count);
				a.Add(shengwu.ID);
				a.Add(shengwu.CurrentShengwu);
				a.Add(currentbig);
				GNetWork.Instance.sendMsg(8016 , a , new CallBack0_Arg2 <object, int>(OnBuyBack));
				timerData = mTimer.register(20, new CallBack0(OnBuyTimeOut));
			}else{
				Debug.Log("数据没有返回，不能熔炼");
			}
		}
		Debug.Log("熔炼圣物");
	}
	
	private void OnBuyTimeOut()
	{
		// On timeout the connection is dropped and the guard cleared, so a later tap can send
		// again.
		GNetWork.Instance.DisConnect();
		timerData = null;
	}
	
	private GameTimer mTimer = new GameTimer();
	
	private GameTimerData timerData;
	
	private void OnBuyBack(object msg ,int backID)
	{
		// The reply is read with Convert.ToBoolean; a true reply arriving after the timeout finds
		// timerData null and changes nothing.
		if(Convert.ToBoolean(msg))
		{
			if(timerData != null)
			{
				timerData.setEnable(false);
				timerData = null;
				Role.Instance.Zhuanshi -= currentbig;
				Role.Instance.ShengWuMoney += shengwu.CurrentShengwu;
				Dictionary<string, string> a = GameConfig.Instance.getShengWu(shengwu.ID);
				Role.Instance.mRemaindShengWu.Add(a);
				// The list refresh and destroying itemobj follow the removal so the list no longer
				// holds this item.
				Role.Instance.mShengWu.Remove(shengwu);
				ShenqiMainItem.Instance.RefreshData();
				AchievementData1.Instance.ShenqiCount -= new BigNumber(1);
				GameObject.Destroy(itemobj);
				ZhujiemianUI.Instance.mGrid_shenqi.enabled = true;
				Debug.Log("消失");
				OnClose();
			}
		}else{
			if(timerData != null)
			{
				timerData.setEnable(false);
				timerData = null;
			}
			Debug.Log("熔炼失败");
		}
	}
	
	void Update()
	{
		// Without this per-frame tick the registered timeout never fires.
		mTimer.update(Time.deltaTime);
	}
}
