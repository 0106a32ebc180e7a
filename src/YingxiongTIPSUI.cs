/*
 * Hero tooltip showing head image, level, damage figure, description and skills of the Hero passed
 * to Init. Skill slots are the bound objects 0 to n-1, each given a LittleHeroSkillItem on first
 * use and re-initialised later.
 */
using UnityEngine;

public class YingxiongTIPSUI : UIBase {

	public static readonly string uiname = "yingxiongTIPS";
	
	private Hero hero;
	
	private UITexture herotexture;
	
	private UILabel label_level;
	
	private UILabel heroname;
	
	private UILabel dps;
	
	private UILabel shuoming;
	
	private UIGrid skill_grid;
	
	private GameObject skillitem;
	
	protected override void OnStart ()
	{
		herotexture = mBind.getUI<UITexture>(0);
		label_level = mBind.getUI<UILabel>(1);
		heroname = mBind.getUI<UILabel>(2);
		dps = mBind.getUI<UILabel>(3);
		shuoming = mBind.getUI<UILabel>(4);
		skill_grid = mBind.getUI<UIGrid>(5);
		skillitem = mBind.getObject<GameObject>(0);
		RefreshData();
	}
	
	public void Init(Hero hero)
	{
		this.hero = hero;
		RefreshData();
	}
	
	public override void RefreshData ()
	{
		if(mBind)
		{
			herotexture.mainTexture = Resources.Load("HeroHead/"+hero.getIcon()) as Texture;
			heroname.text = hero.getName();
			label_level.text = string.Format("LV.[3fd5fb]{0}[-]", hero.Level.ToString());
			// A dead hero shows the stored dieAllAttack instead of the live getAllLevelAttack.
			if(hero.IsDead == true)
			{
				dps.text =string.Format("DPS:[f8fb06]{0}[-]",hero.dieAllAttack);
			}else{
				dps.text = string.Format("DPS:[f8fb06]{0}[-]", hero.getAllLevelAttack());
			}

			// Level 0 overrides either value with a red 0.
			if(hero.Level == 0)
			{
				dps.text =string.Format("DPS:[ff5555]{0}[-]",0);
			}
			shuoming.text = hero.getDec();
			for(int i=0;i<hero.mSkill.Count;i++)
			{
				// The component is added only when missing, so reopening the tooltip reuses the
				// same one.
				if(mBind.getObject<GameObject>(i).GetComponent<LittleHeroSkillItem>()== null)
				{
					mBind.getObject<GameObject>(i).AddComponent<LittleHeroSkillItem>().Init(hero.mSkill[i]);
				}else{
					mBind.getObject<GameObject>(i).GetComponent<LittleHeroSkillItem>().Init(hero.mSkill[i]);
				}
			}
			// Bound object 7 is shown only when the hero has a skill count other than seven.
			if(hero.mSkill.Count == 7){
				mBind.getObject<GameObject>(7).SetActive(false);
			}else{
				mBind.getObject<GameObject>(7).SetActive(true);
			}
		}
	}
}
