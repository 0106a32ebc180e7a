/*
 * Yes/no dialog. showMessage opens it and sets the title, body and callback. The setters store
 * text and write the labels only once bound, and OnStart copies the stored text so values set
 * earlier still show. OnYes and OnNo close the dialog, then pass true or false to mFun when it is
 * set.
 */
using System;
using UnityEngine;

public class MessageBox : UIBase
{
    public static readonly String uiname = "MessageBox";
    public String mTile;
    public String mContex;
    public CallBackBase_Arg1<bool> mFun;

    protected override void OnStart()
    {
        base.OnStart();
        mBind.getUI<UILabel>(0).text = mTile;
        mBind.getUI<UILabel>(1).text = mContex;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnNo()
    {
        this.OnClose();
        if (mFun != null)
            mFun.excute(false);
    }

    public void OnYes()
    {
        this.OnClose();
        if (mFun != null)
            mFun.excute(true);
    }

    public String Title
    {
        set
        {
            mTile = value;
            // Unbound until OnStart, which then copies mTile onto the label.
            if (mBind)
                mBind.getUI<UILabel>(0).text = value;
        }
    }

    public String Contex
    {
        set
        {
            mContex = value;
            if (mBind)
                mBind.getUI<UILabel>(1).text = value;
        }
    }
    public static void showMessage(String tile, String contex, CallBackBase_Arg1<bool> fun)
    {
        MessageBox mb = MainUIGameObjectManage.Instance.ShowUI<MessageBox>(uiname);
        mb.Title = tile;
        mb.Contex = contex;
        // The callback can be set after opening because it is only read when a button is pressed.
        mb.mFun = fun;
    }
}
