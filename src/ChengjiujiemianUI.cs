/*
 * Screen that, on start, takes a scroll view, a grid and an item object from mBind by index, then
 * repositions the grid; closing hides the object without destroying it.
 */
using UnityEngine;

public class ChengjiujiemianUI : UIBase {
    private UIScrollView scrollview;
    private UIGrid grid;
    private GameObject chengjiuitemobj;
    public static readonly string uiname = "chenjiujiemian";
    protected override void OnStart() {
        Debug.Log("进入成就界面");
        scrollview = mBind.getUI<UIScrollView>(0);
        grid = mBind.getUI<UIGrid>(1);
        chengjiuitemobj = mBind.getObject<GameObject>(0);
        // Must run after the lookups above, because RefreshData uses grid.
        RefreshData();
    }
    void OnClose() {
        gameObject.SetActive(false);
    }
    public override void RefreshData() {
        if (mBind) {
            grid.Reposition();
        }
    }
}
