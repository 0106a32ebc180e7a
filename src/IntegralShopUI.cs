/*
 * Integral shop panel. On start, it builds JifenPropItem entries from integral-shop config IDs 1
 * to 5 and lays them out in the grid. RefreshData and OnShuaXin change nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntegralShopUI : UIBase {

    private UILabel label_jifen;
    private UILabel label_shuaxin;
    private UIGrid grid;
    private GameObject propobj;
    public static readonly string uiname = "huodongjifenshangdian";
    protected override void OnStart()
    {
        label_jifen = mBind.getUI<UILabel>(0);
        label_shuaxin = mBind.getUI<UILabel>(1);
        propobj = mBind.getObject<GameObject>(0);
        grid = mBind.getUI<UIGrid>(2);
        getRandomProp();
    }
    
    private void getRandomProp()
    {
        // The loop covers IDs 1 to 5, wrapping each config dictionary in a JifenProp for one
        // cloned entry.
        for (int i = 1; i < 6; i++)
        {
            Dictionary<string, string> dic = GameConfig.Instance.getIntegralShopById(i);
            JifenProp prop = new JifenProp(dic);
            GameObject obj =  Instantiate(propobj) as GameObject;
            obj.AddComponent<JifenPropItem>().Init(prop);
            obj.transform.parent = grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
        }
        grid.Reposition();
    }

    public override void RefreshData()
    {
        if(mBind)
        {
        }
    }

    /// <summary>
    /// 刷新集市
    /// </summary>
    private void OnShuaXin()
    { }

}
