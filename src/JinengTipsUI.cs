/*
 * Tooltip for a role skill. Init stores the SkillRole and redraws, and OnStart binds five widgets
 * by index and redraws. The icon, name, level, description, duration and cooldown are all read
 * from the skill.
 */
using UnityEngine;

public class JinengTipsUI : UIBase {
	public static readonly string uiname = "jinengTIPS";
	UITexture skill_texture;
	UILabel skill_name;
	UILabel skill_level;
	UILabel skill_xiaoguo;
	UILabel skill_cd;
	SkillRole skillrole;
	protected override void OnStart()
	{

		skill_texture = mBind.getUI<UITexture>(0);
		skill_name = mBind.getUI<UILabel>(1);
		skill_level = mBind.getUI<UILabel>(2);
		skill_xiaoguo = mBind.getUI<UILabel>(3);
		skill_cd = mBind.getUI<UILabel>(4);
		RefreshData();
	}
	
	public void Init(SkillRole skillrole)
	{
		this.skillrole = skillrole;
		RefreshData();
	}

	public override void RefreshData()
	{
		// An Init before binding draws nothing; OnStart fills it in.
		if(mBind)
		{
			// Resources.Load returns null for a missing path, which leaves no texture.
			skill_texture.mainTexture =Resources.Load("RoleSkill/"+ skillrole.getIcon()) as Texture;
            skill_name.text = skillrole.getName();
            skill_level.text = string.Format("LV.[3fd5fb]{0}[-]", skillrole.Level.ToString());
			//CD
            skill_xiaoguo.text = skillrole.getDec();
            skill_cd.text = string.Format("持续时间：{0}秒钟 冷却：{1}秒种", skillrole.getTime(), skillrole.getCD());
		}
	}

}
