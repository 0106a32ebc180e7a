/*
 * Role skill row. A skill at level 0 is shown locked, with the unlock level on the index 3 label
 * and a dimmed icon. The duration and cooldown line is filled for every skill except ID 11007.
 */
using UnityEngine;

public class LittleRoleSkillItem : UIBase {
	UITexture skilltexture;
	UILabel skillname;
	UILabel skillshuoming1;
	UILabel skillshuoming2;
	SkillRole skillrole;
	protected override void OnStart()
	{
		skilltexture = mBind.getUI<UITexture>(0);
		skillname = mBind.getUI<UILabel>(1);
		skillshuoming1 = mBind.getUI<UILabel>(2);
		skillshuoming2 = mBind.getUI<UILabel>(4);
		RefreshData();
	}
	
	public void Init(SkillRole skillrole)
	{
		this.skillrole = skillrole;
		RefreshData();
	}

	public override void RefreshData()
	{
		if(mBind )
		{
			//判断是否激活
			if(skillrole.Level == 0)
			{
				mBind.getUI<UILabel>(3).text = string.Format("解锁\nLv.[0094ff]{0}[-]", skillrole.getNeedLevel());
				mBind.getUI<UILabel>(3).enabled = true;
				skilltexture.color = new Color(0.3f,0.3f,0.3f);
			}
			else
			{
				mBind.getUI<UILabel>(3).enabled = false;
				skilltexture.color = new Color(1f,1f,1f);

			}
			skillname.text = skillrole.getName();

			skillshuoming1.text = skillrole.getDec();

			skilltexture.mainTexture =Resources.Load("RoleSkill/"+ skillrole.getIcon()) as Texture;
			// For ID 11007 the duration line is disabled and the method returns before the text is
			// set.
			if(skillrole.ID == 11007)
			{
				skillshuoming2.enabled = false;
				return;
			}
			skillshuoming2.text = string.Format("持续时间：{0}秒|冷却：{1}秒钟", skillrole.getTime(),skillrole.getCD());
		}
	}

}
