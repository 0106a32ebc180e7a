/*
 * Base for UI panels: Start fetches the UIBind, wires each event trigger's click to the method
 * named at the same index, then calls the subclass OnStart hook.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    protected UIBind mBind;
    private void Start()
    {
        mBind = GetComponent<UIBind>();

        // mEventFun needs at least as many entries as mEventTarget.
        for (int i = 0, count = mBind.mEventTarget.Count; i < count; i++)
        {
            mBind.mEventTarget[i].onClick.Add(new EventDelegate(this, mBind.mEventFun[i]));
        }
        
        OnStart();
    }

    protected virtual void OnStart()
    {

    }

    public virtual void RefreshData()
    {

    }

    public virtual void IsShowSecondButton(bool isshow)
    {

    }

    public virtual void OnClose()
    {
        poolManger.instance.Reture(gameObject);
    }

}
