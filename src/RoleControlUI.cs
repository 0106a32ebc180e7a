/*
 * Shows the DPS figures on the main screen and sets up the six role skill slots. Init must supply
 * the ZhujiemianUI before Update starts calling RefreshData each frame.
 */
using UnityEngine;

/// <summary>
/// 主界面主角控制
/// </summary>
public class RoleControlUI : UIBase {

    ZhujiemianUI mUI;
    public void Init(ZhujiemianUI mainUI)
    {
        mUI = mainUI;
    }

    UILabel mCurDPS;
    UILabel mHeroDPS;
    UILabel mRoleDps;
	protected override void OnStart () {

        mCurDPS = mBind.getUI<UILabel>(0);
        mHeroDPS = mBind.getUI<UILabel>(1);
        mRoleDps = mBind.getUI<UILabel>(2);

       
        // Slots 0 to 5 each get a RoleSkillItem bound to the matching entry of
        // Role.Instance.mSkill.
        for (int i = 0; i < 6; i++)
        {
            RoleSkillItem skillItem = mBind.getObject<GameObject>(i).AddComponent<RoleSkillItem>();
            skillItem.Init(Role.Instance.mSkill[i]);
            mSkillList.Add(skillItem);
        }

		
	}

    void Update() { 
        RefreshData();
    }

    public override void RefreshData()
    {
        if(mBind)
        {
            BigNumber curDPS = mUI.getCurDPS();
            BigNumber herodps = Role.Instance.getAllHeroAttack() * Role.Instance.getHeroSpeed();
            // The current DPS shows the larger of the live value and hero attack times speed; for
            // example, live 50 and hero 80 shows 80.
            if (curDPS < herodps)
                mCurDPS.text = herodps.ToString();
            else
                mCurDPS.text = curDPS.ToString();
            mHeroDPS.text = herodps.ToString();
            mRoleDps.text=Role.Instance.getAllLevelAttack().ToString();
        }

    }


    System.Collections.Generic.List<RoleSkillItem> mSkillList=new System.Collections.Generic.List<RoleSkillItem>();
}
