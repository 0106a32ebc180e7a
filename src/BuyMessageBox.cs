/*
 * A yes/no dialog with a title and text that calls back with the player's choice. showMessage
 * opens it; the setters write into the labels if the bind already exists, and otherwise OnStart
 * applies the stored text.
 */
using UnityEngine;

public class BuyMessageBox : UIBase
{
    public static readonly string uiname = "BuyMessageBox";

    public string mTile;
    public string mContex;
    public CallBackBase_Arg1<bool> mFun;

    protected override void OnStart()
    {
        base.OnStart();
        mBind.getUI<UILabel>(0).text = mTile;
        mBind.getUI<UILabel>(1).text = mContex;
    }

    void Update()
    {
        
    }

    public void OnNo()
    {
        // Closes before calling mFun, which must be set; this handler passes false and OnYes
        // passes true.
        OnClose();
        mFun.excute(false);
    }

    public void OnYes()
    {
        OnClose();
        mFun.excute(true);
    }

    public string Title
    {
        set
        {
            mTile = value;
            if (mBind)
            {
                mBind.getUI<UILabel>(0).text = value;
            }
        }
    }

    public string Contex
    {
        set
        {
            mContex = value;
            if (mBind)
            {
                mBind.getUI<UILabel>(1).text = value;
            }
        }
    }

    public static void showMessage(string tile,string contex,CallBackBase_Arg1<bool> fun)
    { 
        BuyMessageBox messageBox = MainUIGameObjectManage.Instance.ShowUI<BuyMessageBox>(uiname);
        messageBox.Title = tile;
        messageBox.Contex = contex;
        // mFun is assigned after the window is shown, and it is read only when a button is
        // pressed.
        messageBox.mFun = fun;
    }
}
