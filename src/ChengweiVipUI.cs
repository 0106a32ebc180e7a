/*
 * Confirm opens the VipChongzhiUI panel and then closes this dialog; cancel only closes it through
 * the base OnClose.
 */
using UnityEngine;

public class ChengweiVipUI : UIBase {
    
    public static readonly string uiname = "chengweiVIPjiemian";
    protected override void OnStart()
    {
        base.OnStart();  
    }

    private void OnQueding()
    {
        MainUIGameObjectManage.Instance.ShowUI<VipChongzhiUI>(VipChongzhiUI.uiname);
        OnQuxiao();
    }

    private void OnQuxiao()
    {
        base.OnClose();    
    }
    
}
