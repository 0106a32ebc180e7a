/*
 * Popup for a stage reward, run in one of two modes chosen by Init's type. Mode 0 says which star
 * unlocks the reward and previews diamonds or an artifact loaded from GameConfig by the award id.
 * Mode 1 asks the server through message 8021 which artifact to grant. OnBuyBack then shows that
 * artifact and moves its row from Role.mRemaindShengWu into Role.mShengWu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class JianglihuodeUI : UIBase {
	public static readonly string uiname = "jianglihuodeUI";

	UILabel huoqu_label;
	UILabel shenqi_label;
	UILabel zuanshi_label;
	GameObject shenqi_obj;
	Achievement1.Jiangli jiangli;
	/// <summary>
	/// 0 previews the reward and 1 grants an artifact.
	/// </summary>
	int type;
	int stage;
	protected override void OnStart()
	{
		huoqu_label = mBind.getUI<UILabel>(0);
		shenqi_label = mBind.getUI<UILabel>(1);
		zuanshi_label = mBind.getUI<UILabel>(2);
		shenqi_obj = mBind.getObject<GameObject>(0);
		RefreshData();
	}
	public void Init(Achievement1.Jiangli jiangli,int stage,int type)
	{
		this.jiangli = jiangli;
		this.type = type;
		this.stage = stage;
		RefreshData();
	}
	
	public override void RefreshData()
	{
		if(mBind)
		{
			switch(type)
			{
			case 0:
				shenqi_label.gameObject.SetActive(false);
				huoqu_label.gameObject.SetActive(true);
				// Only the NGUI color tag around the star number differs between a reached stage
				// and an unreached one.
				if(jiangli.ac1.State >= stage)
				{
					huoqu_label.text =string.Format("获得第[76da00]{0}[-]星后即可领取",stage);
				}
				else
				{
					huoqu_label.text =string.Format("获得第[ff5555]{0}[-]星后即可领取",stage);
				}
				switch(jiangli.type)
				{
				case 0:
					
					shenqi_obj.SetActive(false);
						zuanshi_label.gameObject.SetActive(true);
						zuanshi_label.text = string.Format("钻石 x{0}",jiangli.award);
						// Bind object 1 is hidden for diamonds and shown for an artifact preview;
						// OnBuyBack hides it again.
						mBind.getObject<GameObject>(1).SetActive(false);
						break;
				case 1:
					//神器
					
					shenqi_obj.SetActive(true);
						zuanshi_label.gameObject.SetActive(false);
						// For artifact rewards, award is the artifact id used for the config
						// lookup.
						Dictionary<string,string> dic =GameConfig.Instance.getShengWu(jiangli.award);
						
						ShengWu shengwu = new ShengWu(dic);
						shenqi_obj.GetComponent<UITexture>().mainTexture =Resources.Load("Artifact/"+ shengwu.getIcon()) as Texture;
						shenqi_obj.transform.GetChild(0).GetComponent<UILabel>().text = shengwu.getName();
						shenqi_obj.transform.GetChild(1).GetComponent<UILabel>().text = shengwu.getNextProDec1();
						shenqi_obj.transform.GetChild(2).GetComponent<UILabel>().text = shengwu.getNextProDec2();
						mBind.getObject<GameObject>(1).SetActive(true);
						break;
					}
					break;
					case 1:

				shenqi_label.gameObject.SetActive(true);
				huoqu_label.gameObject.SetActive(false);
				shenqi_obj.SetActive(true);
				zuanshi_label.gameObject.SetActive(false);
					// The reply arrives later in OnBuyBack, so the artifact panel fills in
					// asynchronously.
					GNetWork.Instance.sendMsg(8021,0,new CallBack0_Arg2<object,int>(OnBuyBack));
				break;
			}
		}
    }

	void OnQueding()
	{
		OnClose();
	}
	void OnBuyBack(object obj,int id)
	{
		// The reply is read as an artifact id; 0 leaves the panel unchanged.
		int yaosong = System.Convert.ToInt32(obj);
		if(yaosong == 0)
		{
			//都拥有了没办法
			return;
		}
		Dictionary<string,string> dic =GameConfig.Instance.getShengWu(yaosong);
		ShengWu shengwu = new ShengWu(dic);
		shenqi_obj.GetComponent<UITexture>().mainTexture =Resources.Load("Artifact/"+ shengwu.getIcon()) as Texture;
		shenqi_obj.transform.GetChild(0).GetComponent<UILabel>().text = shengwu.getName();
		shenqi_obj.transform.GetChild(1).GetComponent<UILabel>().text = shengwu.getNextProDec1();
		shenqi_obj.transform.GetChild(2).GetComponent<UILabel>().text = shengwu.getNextProDec2();
		mBind.getObject<GameObject>(1).SetActive(false);
		
		// The loop stops right after Remove, so the modified collection is never enumerated
		// further.
		foreach(Dictionary<string, string> shengwuRow in Role.Instance.mRemaindShengWu)
		{
			if(int.Parse(shengwuRow["ID"])== yaosong)
			{
				ShengWu ownShengwu = new ShengWu(shengwuRow);
				// Each granted artifact gets its CurrentShengwu from Role.getNextShengWuMoney
				// before being stored.
				ownShengwu.CurrentShengwu = Role.Instance.getNextShengWuMoney();
				Role.Instance.mShengWu.Add(ownShengwu);
				Role.Instance.mRemaindShengWu.Remove(shengwuRow);
				ShenqiMainItem shenqiItem =ShenqiMainItem.Instance;
				// The artifact list view is updated only when it currently exists.
				if(shenqiItem != null)
				{
					ShenqiMainItem.Instance.AddShengwuobj(ownShengwu);
				}
				//拿到这个神物去修改添加到神器的1里面去
				break;
			}
		}
		Debug.Log("获得奖励神器");
	}
}
