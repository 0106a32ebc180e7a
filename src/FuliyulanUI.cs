/*
 * Previews a Prop's package: each '-'-separated entry of its package string becomes an
 * instantiated FuliyulanItem in the grid, and confirming destroys those items and closes the
 * panel.
 */
using UnityEngine;
using System;

public class FuliyulanUI : UIBase {
    
    private Prop prop;
    private UIGrid grid;
    private GameObject itemobj;
    public static readonly string uiname = "fuliyulanjiemian";
    protected override void OnStart()
    {
        grid = mBind.getUI<UIGrid>(0);
        itemobj = mBind.getObject<GameObject>(0);
        RefreshData();

    }
    
    public void Init(Prop prop)
    {
        // Activating here lets a hidden panel be shown again just by calling Init.
        this.gameObject.SetActive(true);
        this.prop = prop;
        RefreshData();
    }

    /// <summary>
    /// Before Init, prop is null; this then throws if mBind is already set.
    /// </summary>
    public override void RefreshData()
    {
        if(mBind)
        {
            string[] strs = prop.getlibaostr().Split('-');

            // Items are appended on every call without removing earlier ones; they are cleared
            // only in OnQueding.
            foreach (string str in strs)
            {
                GameObject obj = Instantiate(itemobj) as GameObject;
                obj.transform.parent = grid.transform;
                obj.SetActive(true);
                obj.transform.localScale = Vector3.one;
                FuliyulanItem fyItem = obj.GetComponent<FuliyulanItem>();
                if(fyItem == null)
                {
                    fyItem = obj.AddComponent<FuliyulanItem>();
                }
                fyItem.Init(str);
                fyItem.RefreshData();
            }
            grid.Reposition();
        }
    }
    private void OnQueding()
    {
        while (grid.transform.childCount!=0)
        {
            // DestroyImmediate removes the child at once, so childCount drops on each pass and the
            // loop ends when the grid is empty.
            DestroyImmediate(grid.GetChild(0).gameObject);
        }
        base.OnClose();
    }
}
