/*
 * Dialog with one text input. Confirm accepts only input equal to a single fixed code; on a match
 * it clears the input, opens the success screen and closes itself. Any other input leaves the
 * dialog unchanged. Cancel clears the input and closes.
 */
using UnityEngine;

public class duihuanlibaoUI : UIBase
{

    public static readonly string uiname = "duihuanlibao";
    protected override void OnStart()
    {
        
    }

    void OnQueding()
    {
        Debug.Log(mBind.getUI<UIInput>(1).value);
        if (mBind.getUI<UIInput>(1).value == "411")
        {
            mBind.getUI<UIInput>(1).value = null;
            MainUIGameObjectManage.Instance.ShowUI<libaoduihuanchenggongjiemianUI>(libaoduihuanchenggongjiemianUI.uiname);
            OnClose();
        }
        else 
        { 
            //礼包兑换码无效
        }
    }

    void OnQuxiao()
    {
        mBind.getUI<UIInput>(1).value = null;
        OnClose();
    }

}
