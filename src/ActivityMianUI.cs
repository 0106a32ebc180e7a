/*
 * Builds the activity list: for each activity config line, a copy of a template object is parented
 * under a grid, given an ActivityItem and activated, and then the grid is laid out once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityMianUI : UIBase
{
    public static readonly string Uiname = "huodongzhujiemian";

    UIGrid grid;
    GameObject huodongobj;

    protected override void OnStart()
    {
        grid = mBind.getUI<UIGrid>(0);
        huodongobj = mBind.getObject<GameObject>(0);
        for(int i = 0;i < GameConfig.Instance.mHuodong.getLines().Count;i++)
        {
            GameObject go = GameObject.Instantiate(huodongobj) as GameObject;
            go.transform.parent = grid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            // Config rows are looked up by 1-based ID, so loop index 0 reads activity 1.
            Dictionary<string, string> line = GameConfig.Instance.getHuodongByID(i + 1);
            Activity activity = new Activity(line);
            go.AddComponent<ActivityItem>().Init(activity);
            go.SetActive(true);
        }
        // Reposition runs once after all children are added, so all items are laid out in a single
        // pass.
        grid.Reposition();
    }

    public override void RefreshData()
    {
    }

    void OnIntegralShop()
    {
        MainUIGameObjectManage.Instance.ShowUI<IntegralShopUI>(IntegralShopUI.uiname);
    }
}
