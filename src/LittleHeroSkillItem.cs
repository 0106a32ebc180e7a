/*
 * Hero skill row. A skill at level 0 is shown locked: the index 3 label shows the unlock level and
 * the icon is dimmed. When getStart() is 0, the star sprite is tinted to match; otherwise the
 * sprite is hidden.
 */
using UnityEngine;

public class LittleHeroSkillItem : UIBase {
	UITexture skilltexture;
	UILabel skillname;
	UILabel skillshuoming;
	SkillHero skillhero;
	UISprite startsprite;
	protected override void OnStart()
	{
		skilltexture = mBind.getUI<UITexture>(0);
		skillname = mBind.getUI<UILabel>(1);
		skillshuoming = mBind.getUI<UILabel>(2);
		// Index 3 is not cached and is fetched from mBind wherever it is used.
		startsprite = mBind.getUI<UISprite>(4);
		RefreshData();
	}
	
	public void Init(SkillHero skillhero)
	{
		this.skillhero = skillhero;
		RefreshData();
	}

	public override void RefreshData()
	{
		if(mBind )
		{
			//判断是否激活
			if(skillhero.Level==0)
			{
                mBind.getUI<UILabel>(3).text = string.Format("解锁\nLv.[0094ff]{0}[-]", skillhero.getNeedLevel());
				mBind.getUI<UILabel>(3).enabled=true;
				skilltexture.color = new Color(0.3f,0.3f,0.3f);
				// The star follows the lock tint only when getStart() returns 0.
				if(skillhero.getStart() ==0)
				{
				startsprite.color = new Color(0.3f,0.3f,0.3f);
				}
				else
				{
					startsprite.enabled=false;
				}
			}
			else
			{
				mBind.getUI<UILabel>(3).enabled=false;
				skilltexture.color = new Color(1,1,1);
				if(skillhero.getStart() ==0)
				{
					startsprite.color = new Color(1,1,1);
				}
				else
				{
					startsprite.enabled=false;
				}
			}
			skilltexture.mainTexture =Resources.Load("Skill/"+ skillhero.getIcon()) as Texture;
			skillname.text =skillhero.getName();
			
			skillshuoming.text = skillhero.getDec();
		}
	}

}
