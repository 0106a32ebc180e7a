/*
 * Popup whose only button calls ZhujiemianUI.Instance.MonsterMiaoSha and then closes the popup.
 */
using UnityEngine;

public class miaoshajiemianUI : UIBase
{
    public static readonly string uiname = "miaoshajiemian";

    protected override void OnStart()
    {

    }

    void OnMiaosha()
    {
        ZhujiemianUI.Instance.MonsterMiaoSha();
        OnClose();
    }
}
