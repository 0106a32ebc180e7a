/*
 * Draws one stage reward of an achievement and handles claiming it. Init stores the reward and its
 * stage, registers this slot with the reward, and redraws. OnStart binds the widgets and redraws.
 * RefreshData picks one of three looks by comparing ac1.State with stage: claimed, claimable, or
 * locked. OnHuoqu uses the claimable frame as its gate, pays out, then increments State.
 */
using UnityEngine;

public class JiangliItem : UIBase {

	//背景
	UITexture sprite_texutre;
	//数量
	UILabel shuju_lable;
	//大器的数目
	UISprite shumu_sprite;
	//可领取的时候外框
	UISprite waikuang_sprite;
	//已领取的对号
	UISprite yilingqu_sprite;


	Achievement1.Jiangli jiangli;
	/// <summary>
	/// Stage s counts as claimed once State &gt;= s and is claimable when State == s-1 and progress
	/// meets getTiaojian(s-1); for example, stage 3 lights up at State 2.
	/// </summary>
	int stage;
	protected override void  OnStart()
	{
		// Bind indices must match the prefab order; index 2 is the same frame sprite that later
		// code reads as mBind.getUI<UISprite>(2).
		sprite_texutre = mBind.getUI<UITexture>(0);
		shumu_sprite = mBind.getUI<UISprite>(1);
		waikuang_sprite = mBind.getUI<UISprite>(2);
		yilingqu_sprite = mBind.getUI<UISprite>(3);
		shuju_lable = mBind.getUI<UILabel>(4);
		RefreshData();
	}

	public void Init(Achievement1.Jiangli jiangli,int stage)
	{
		this.jiangli = jiangli;
		this.stage = stage;
		this.jiangli.Setjiangliitem(this);
		RefreshData();
	}

    public override void RefreshData()
    {
		// Before OnStart binds the widgets nothing is drawn, so an early Init only stores data and
		// OnStart redraws afterwards.
		if(mBind)
		{
			shumu_sprite.gameObject.SetActive(true);
			BigNumber target = jiangli.ac1.getTiaojian(jiangli.ac1.State);
			BigNumber current = AchievementData1.Instance.getValueByAcID(jiangli.ac1.getID());
			if(current >= target)
			{
				yilingqu_sprite.gameObject.SetActive(true);
			}
			sprite_texutre.mainTexture = Resources.Load("Jiangli/"+jiangli.getIcon()) as Texture;
			// Type 0 shows the diamond amount and type 1 hides the count sprite; any other type
			// changes neither.
			switch(jiangli.type)
			{
			case 0:
				shuju_lable.text = jiangli.award.ToString();
				break;
			case 1:
				shumu_sprite.gameObject.SetActive(false);
				break;
			}
			//已经领取了这些
			if(jiangli.ac1.State >=stage)
			{
				sprite_texutre.color = new Color(0.3f,0.3f,0.3f);
				yilingqu_sprite.gameObject.SetActive(true);
				shumu_sprite.gameObject.SetActive(false);
				mBind.getUI<UISprite>(2).enabled = false;	
			}
			else
			{
				sprite_texutre.color = new Color(1f,1f,1f);
				yilingqu_sprite.gameObject.SetActive(false);
				BigNumber need = jiangli.ac1.getTiaojian(stage-1);
				BigNumber have = AchievementData1.Instance.getValueByAcID(jiangli.ac1.getID());
				// Requiring State == stage-1 lights only the next unclaimed stage, even when
				// progress already covers later ones.
				if(have >= need && jiangli.ac1.State == stage-1)
				{
					mBind.getUI<UISprite>(2).enabled = true;
				}
				else
				{
					mBind.getUI<UISprite>(2).enabled = false;
				}
			}
		}
    }

	void OnHuoqu()
	{
		//条件
		if(jiangli.ac1.State < stage && mBind.getUI<UISprite>(2).enabled)
		{
			BigNumber target = jiangli.ac1.getTiaojian(stage-1);
			BigNumber current = AchievementData1.Instance.getValueByAcID(jiangli.ac1.getID());
			if(current >= target)
			{
				switch(jiangli.type)
				{
				case 0:
					Role.Instance.Zhuanshi+= jiangli.award;
				break;
			case 1:
				MainUIGameObjectManage.Instance.ShowUI<JianglihuodeUI>(JianglihuodeUI.uiname).GetComponent<JianglihuodeUI>().Init(jiangli,stage,1);
				break;
			}
			// Raising State marks this stage claimed and makes stage+1 the next claimable one.
			jiangli.ac1.State ++;
			RefreshData();
			}
		}
		else
		{

			Debug.Log("该奖励以领取了，不能再领取");
			MainUIGameObjectManage.Instance.ShowUI<JianglihuodeUI>(JianglihuodeUI.uiname).GetComponent<JianglihuodeUI>().Init(jiangli,stage,0);
		}
	}

}
