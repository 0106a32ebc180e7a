/*
 * Shows one SkillRole's icon, name and description, and lets the player either use it through
 * BaoxiangStateItem or store it as Role.Instance.bottleSkillrole; either choice hides the panel by
 * deactivating its GameObject. RefreshData reads skillrole, so Init must supply it before the
 * widgets can be filled.
 */
using UnityEngine;

public class ShenfuUI : UIBase{

	public static readonly string uiname = "shenfujiemian";
	
	private SkillRole skillrole;
	
	protected override void OnStart ()
	{
		RefreshData();
	}
	
	public override void RefreshData ()
	{
		if(mBind)
		{
			mBind.getUI<UITexture>(0).mainTexture = Resources.Load("RoleSkill/"+skillrole.getIcon()) as Texture;
			mBind.getUI<UILabel>(1).text = skillrole.getName();
			mBind.getUI<UILabel>(2).text = skillrole.getDec();
		}
	}
	
	public void Init(SkillRole skillrole)
	{
		this.skillrole = skillrole;
		RefreshData();
	}
	
	private void OnUse()
	{
		Debug.Log("使用");
		BaoxiangStateItem.Instance.CreateSkill(skillrole);
		this.gameObject.SetActive(false);
	}
	
	private void OnZhuangjingMoping()
	{
		Debug.Log("装进磨平");
		Role.Instance.bottleSkillrole = skillrole;
		ZhujiemianUI.Instance.BottleSKillTween();
		this.gameObject.SetActive(false);
	}
	
}
