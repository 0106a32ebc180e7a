/*
 * Toggles a panel between two heights with a half-second TweenPosition. isshow records which way
 * the next click moves it. The first click slides the panel to y 375 and the second slides it back
 * to y 145. The button sprite swaps to match each time.
 */
using UnityEngine;

public class fuliControl : UIBase {
    GameObject sprite;
    UISprite bg;
    bool isshow=true;
    protected override void OnStart()
    {
        bg = mBind.getUI<UISprite>(0);
        sprite = mBind.getObject<GameObject>(4);
    }

    void OnZhuandong()
    {
        if (isshow)
        {
            //伸展
            isshow = false;
            bg.spriteName = "xialaanniu";
            TweenPosition.Begin(sprite, 0.5f, new Vector3(218, 375, 8));
        }
        else
        {
            //收缩
            isshow = true;
            bg.spriteName = "shousuoanniu";
            TweenPosition.Begin(sprite, 0.5f, new Vector3(218, 145, 8));
        }
    }
}
