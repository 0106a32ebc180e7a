/*
 * Clicking opens the yuanhunjiemianUI panel through MainUIGameObjectManage on first use, caches
 * it, and reactivates the cached panel on later clicks.
 */
using UnityEngine;

public class WuqiShengjiItem : UIBase {
	
    private yuanhunjiemianUI ui;
	// Use this for initialization
	protected override void OnStart () {
	}

	public override void RefreshData(){
    }

    void OnClick()
    {
        if (ui == null)
        {
            ui = MainUIGameObjectManage.Instance.ShowUI<yuanhunjiemianUI>(yuanhunjiemianUI.uiname);
        }
        ui.gameObject.SetActive(true);
    }

    
}
