/*
 * Tooltip for the main character, showing name, level, total attack, a description and seven skill
 * slots. All values come from Role.Instance each time RefreshData runs, through OnStart or Init.
 */
using UnityEngine;

public class ZhujueTipsUI : UIBase
{
    public static readonly string uiname = "zhujueTIPS";

    UISprite zhujueSprite;

    UILabel zhujuename;

    UILabel level;

    UILabel dps;

    UILabel shuoming;

    protected override void OnStart()
    {
        zhujueSprite = mBind.getUI<UISprite>(0);
        zhujuename = mBind.getUI<UILabel>(1);
        level = mBind.getUI<UILabel>(2);
        dps = mBind.getUI<UILabel>(3);
        shuoming = mBind.getUI<UILabel>(4);
        RefreshData();
    }

    public void Init()
    {
        RefreshData();
    }

    public override void RefreshData()
    {
        if (mBind)
        {
            zhujuename.text = Role.Instance.getName();
            // Colour tags of the form [3fd5fb]...[-] tint only the number.
            level.text = string.Format("LV.[3fd5fb]{0}[-]", Role.Instance.Level);
            dps.text = string.Format("DMG:[f8fb06]{0}[-]", Role.Instance.getAllLevelAttack().ToString());
            // getDec is used as a format string, so any {0} in it becomes the character's name.
            shuoming.text = string.Format(Role.Instance.getDec(), Role.Instance.getName());
            //技能
            for (int i = 0; i < 7; i++)
            {
                // Bound objects 0 to 6 pair with mSkill[0] to mSkill[6]. The LittleRoleSkillItem
                // is added only once and then reused, so repeated refreshes do not stack
                // components.
                if (mBind.getObject<GameObject>(i).GetComponent<LittleRoleSkillItem>() == null)
                {
                    mBind.getObject<GameObject>(i).AddComponent<LittleRoleSkillItem>().Init(Role.Instance.mSkill[i]);
                }
                else
                {
                    mBind.getObject<GameObject>(i).GetComponent<LittleRoleSkillItem>().Init(Role.Instance.mSkill[i]);
                }
            }
        }
    }
}
