/*
 * A tappable sprite loops along a four-point path until it is tapped or 12 seconds pass, then
 * slides out and destroys itself. OnStart reads isleft, so Init must be called first. OnStart
 * picks the waypoint order from isleft and starts an iTween path whose oncomplete calls Move,
 * which restarts the same path. A tap (OnClick) or the countdown in Update clears isEnable and
 * calls MoveOut. MoveOut tweens to basepoint and schedules ShowJingling and the destroy on the
 * GameTimer, which only advances while Update runs.
 */
using UnityEngine;
using System;

public class BitSpirit : UIBase
{
    GameObject paths;//路径
    /// <summary>
    /// Waypoints in travel order; only the first three are reversed for the right-hand side, so
    /// child 3 is always the last point.
    /// </summary>
    Transform[] trpahts;
    GameTimer timer;
    Vector3 basepoint;
    bool isleft;
    /// <summary>
    /// Seconds left before the sprite leaves on its own.
    /// </summary>
    float myTimer = 12f;
    /// <summary>
    /// Set false by the first tap or the timeout, so MoveOut runs at most once per sprite.
    /// </summary>
    bool isEnable = true;


    protected override void OnStart()
    {
        timer = new GameTimer();
        basepoint = new Vector3(6, 550, -5);
        this.GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(this,"OnClick"));
        trpahts = new Transform[4];
        // The object in bind slot 0 must have at least four children, read as waypoints.
        paths = mBind.getObject<GameObject>(0);

        if (isleft)
        {
            trpahts[0] = paths.transform.GetChild(0).transform;
            trpahts[1] = paths.transform.GetChild(1).transform;
            trpahts[2] = paths.transform.GetChild(2).transform;
            trpahts[3] = paths.transform.GetChild(3).transform;
        }
        else
        {
            // Facing the other way mirrors the sprite, and the path runs children 2, 1, 0, then 3.
            this.gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
            trpahts[0] = paths.transform.GetChild(2).transform;
            trpahts[1] = paths.transform.GetChild(1).transform;
            trpahts[2] = paths.transform.GetChild(0).transform;
            trpahts[3] = paths.transform.GetChild(3).transform;
        }
        // iTween calls Move by name on this object when the 5-second path ends, so the path
        // repeats without end.
        iTween.MoveTo(this.gameObject, iTween.Hash("path", trpahts, "time", 5, "easetype", iTween.EaseType.linear, "oncomplete", "Move"));
    }

    public void Init(bool isLeft)
    {
        isleft = isLeft;
    }

    void Update()
    {
        // Ticked every frame, even after isEnable is cleared, because MoveOut's one-second
        // callback depends on it.
        timer.update(Time.deltaTime);
        if (this.gameObject.activeSelf == true && isEnable)
        {
            myTimer -= Time.deltaTime;
            if (myTimer <= 0)
            {
                myTimer = 12;
                // Cleared as a tap clears it, so the exit runs once and a tap during it opens no chest.
                isEnable = false;
                MoveOut();
            }
        }
        // 判断是不是超过12s的处理
    }

    //循环
    public void Move()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("path", trpahts, "time", 5, "easetype", iTween.EaseType.linear, "oncomplete", "Move"));
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    void OnClick()
    {
        if (!isEnable)
        {
            return;
        }
        if (MusicManager.Instance.Isopensound)
        {
            this.audio.Play();
        }
        isEnable = false;
        Debug.Log("dianji精灵");
        // Passes the sprite's current local position, read before the exit tween moves it.
        ZhujiemianUI.Instance.ShowBaoxiang(transform.localPosition);
        ZhujiemianUI.Instance.OnClick();
        MoveOut();
    }

    void MoveOut()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", basepoint, "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
        // The one-second delay matches the exit tween's duration, so the object is destroyed when
        // it reaches basepoint.
        timer.register(1f, new CallBack0((() =>
        {
            ZhujiemianUI.Instance.ShowJingling();
            UnityEngine.Object.Destroy(this.gameObject);
        })));
    }
}
