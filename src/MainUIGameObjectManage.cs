/*
 * Holds the parent for pooled UI windows and exposes itself as a singleton once Start has run;
 * before that, Instance is null.
 */
using UnityEngine;

public class MainUIGameObjectManage : MonoBehaviour {

    private static MainUIGameObjectManage instance = null;

    public static MainUIGameObjectManage Instance
    {
        get { return instance; }
    }

	void Start () {



        instance = this;
	}

    /// <summary>
    /// Takes the named prefab from the pool under UIPrefabs/, places it under this object at zero
    /// position and unit scale, activates it, and returns its T, adding one when missing.
    /// </summary>
    public T ShowUI<T>(string uiname) where T :Component
    {
        GameObject uigameobj = (GameObject)poolManger.instance.Get(uiname, "UIPrefabs/");
        uigameobj.transform.parent = transform;
        uigameobj.transform.localPosition=Vector3.zero;
        uigameobj.transform.localScale=Vector3.one;
        uigameobj.SetActive(true);
        T t= uigameobj.GetComponent<T>();
        if (t==null) {
            t = uigameobj.AddComponent<T>();
        }
        return t;
        
    }

    GameObject AddComponent(System.Type type,GameObject objui) {
        Component com= objui.GetComponent(type);
        if (com == null) {
            com = objui.AddComponent(type);
        }
        UIBase ub = com as UIBase;
        ub.RefreshData();
        objui.SetActive(true);
        return objui;
    }

}
