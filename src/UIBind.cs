/*
 * Holds lists of UI objects, assets and click targets that UIBase subclasses fetch by index,
 * returning null past the end, and ChangeDepth shifts every UIPanel depth in the hierarchy by
 * level times 100.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// UI绑定
/// </summary>
public class UIBind : MonoBehaviour {
    public List<GameObject> mList;
    public List<Object> mListobj;
    public List<UIEventTrigger> mEventTarget;
    public List<string> mEventFun;
    public int mlevel;
    public UICamera uiCamera;
    public bool bCloseDestroy;
    // Use this for initialization
    void Start () {
        // Takes the first UICamera found on this object or its children.
        uiCamera = gameObject.GetComponentInChildren<UICamera> ();
    }
    
    public T getUI<T>(int index)where T:Component
    {
        if (mList.Count > index)
        {
            return mList[index].GetComponent<T>();
        }else
        {
            return null;
        }
    }

	public T getObject<T>(int index)where T:Object
	{
		if (mListobj.Count > index) {
			return mListobj [index] as T;
		} else {
			Debug.Log ("getObject index is over");
			return null;
		}
	}

    public void ChangeDepth()
    {
        // Example: with mlevel 2, a panel at depth 5 ends at 205.
        ChangeDepth(gameObject, mlevel * 100);
    }

    static void ChangeDepth(GameObject ui, int dath)
    {
        UIPanel panel = ui.GetComponent<UIPanel>();
        if (panel != null)
        {
            // Adds to the current depth instead of replacing it, so each call offsets the panels
            // again.
            panel.depth = dath + panel.depth;
        }
        // Recurses through every descendant, so nested panels all receive the same offset.
        for (int i = 0; i < ui.transform.childCount; i++)
        {
            ChangeDepth(ui.transform.GetChild(i).gameObject, dath);
        }
    }

    public T getEventTarget<T>(int index) where T : Component
    {
        if (mEventTarget.Count > index)
        {
            return mEventTarget[index].GetComponent<T>();
        }
        else
        {
            return null;
        }
    }

    //点击立即充值
    public void Chongzhi()
    {
        MainUIGameObjectManage.Instance.ShowUI<VipChongzhiUI>( VipChongzhiUI.uiname );
    }

}
