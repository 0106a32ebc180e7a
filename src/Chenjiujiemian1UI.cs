/*
 * Lists every Achievement1 in Role.Instance.mChengjiu1 as a Chengjiu1Item in the first grid and
 * shows the selected achievement's rewards in the second. Each item gets Cretejiangli as its
 * callback. Selecting one returns the second grid's children to poolManger and fills it with
 * pooled JiangliItem objects. RewNew redraws the existing items without creating new ones.
 */
using UnityEngine;
using System.Collections.Generic;
public class Chenjiujiemian1UI : UIBase {

	private GameObject chegjiuobj;
    private GameObject jiangliobj;
    private UIGrid grid;
    private UIGrid grid2;
    private List<Chengjiu1Item> chengjiuItemList;

    public static readonly string uiname = "chenjiujiemian1";
    protected override void OnStart()
    {
        chegjiuobj = mBind.getObject<GameObject>(0);
        jiangliobj = mBind.getObject<GameObject>(1);
        grid = mBind.getUI<UIGrid>(0);
        grid2 = mBind.getUI<UIGrid>(1);
        chengjiuItemList = new List<Chengjiu1Item>();
        RefreshData();
    }
    
    public override void RefreshData()
    {
        if(mBind)
        {
            // Each call clones a fresh item per achievement and appends it to chengjiuItemList,
            // without clearing the list or the grid first.
            foreach (Achievement1 ac1 in Role.Instance.mChengjiu1)
            {
                GameObject obj = Instantiate(chegjiuobj) as GameObject;
                obj.transform.parent = grid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.SetActive(true);
                obj.transform.localScale = Vector3.one;

                Chengjiu1Item itme = obj.AddComponent<Chengjiu1Item>();
                itme.Init(ac1,new CallBack0_Arg1<Achievement1>(Cretejiangli));
                chengjiuItemList.Add(itme);
               
            }

            grid.Reposition();

        }
    }
    public  void RewNew()
    {
        if(mBind)
        {
            if(chengjiuItemList.Count == 0)
                return;
            foreach(Chengjiu1Item item in chengjiuItemList)
            {
                item.RefreshData();
            }
        }
    }

    public void Cretejiangli(Achievement1 ac1)
    {
        DestroyGrid2();
        for (int i = 0; i < ac1.jianglilist.Count; i++)
        {
            GameObject obj =   poolManger.instance.Get(jiangliobj) as GameObject;
            obj.transform.parent = grid2.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = new Vector3(0.8f,0.8f,0);
            obj.SetActive(true);

            // Pooled objects may already carry a JiangliItem, so an existing one is reused and one
            // is added only when missing.
            JiangliItem item = obj.GetComponent<JiangliItem>();
            if(item == null)
            {
                item = obj.AddComponent<JiangliItem>();   
            }
            // The second argument is the 1-based position, so the third reward gets 3.
            item.Init(ac1.jianglilist[i],i+1);

        }
        grid2.Reposition();
    }

    /// <summary>
    /// 销毁二号grid
    /// </summary>
    public void DestroyGrid2()
    {
        // Called first in Cretejiangli, so the previous selection's entries are handed back to the
        // pool before new ones are fetched.
        for (int i = 0; i < grid2.transform.childCount; i++)
        {
            poolManger.instance.Reture(grid2.transform.GetChild(i).gameObject);
        }
    }

}
