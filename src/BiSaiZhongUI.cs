/*
 * Shows a live competition ranking panel. OnStart and RefreshData hide rank labels 1 to 8 and
 * reward sprite 9, then request the ranking with message 8012. OnMsgBack fills the rank labels and
 * picks a reward row from the config table for the player's rank. OnTimer keeps a countdown in
 * label 0 by registering itself again on mTimer every second, and Update advances mTimer, so both
 * the reply timeout and the countdown move only while the panel updates. Declining sends message
 * 8015, stores the reply as the main screen's "bisai" data and closes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BiSaiZhongUI : UIBase {
    public static readonly string uiname = "zhengzaibisaijiemian";

    /// <summary>
    /// Holds both the reply timeout and the one-second countdown; nothing advances it except
    /// Update.
    /// </summary>
    GameTimer mTimer = new GameTimer();
    /// <summary>
    /// Handle of the timeout registered in OnStart; OnMsgBack disables it as soon as any reply
    /// arrives.
    /// </summary>
    GameTimerData mTimeOut;
    
    public BiSaiZhongUI() : base() { }

    protected override void OnStart() {
        base.OnStart();
        // Labels 1 to 8 hold ranks; hiding them first keeps the ranks a short reply never reaches
        // hidden.
        for ( int i = 1; i < 9; i++) {
            UILabel label = mBind.getUI<UILabel>(i);
            label.gameObject.SetActive(false);
        }
        mBind.getUI<UISprite>(9).gameObject.SetActive(false);
        GNetWork.Instance.sendMsg(8012, ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa, new CallBack0_Arg2<object, int>(OnMsgBack));
        // Registers a 5-second callback that disconnects the network unless the reply cancels it;
        // RefreshData sends the same request without registering it again.
        mTimeOut = mTimer.register(5.0f, new CallBack0(OnMsgTimeOut));
        OnTimer();
    }

    /// <summary>
    /// Repeats the request from OnStart without a new timeout or countdown, and only when mBind
    /// tests true.
    /// </summary>
    public void RefreshData() {
        if (mBind) {
            for (int i = 1; i < 9; i++) {
                UILabel label = mBind.getUI<UILabel>(i);
                label.gameObject.SetActive(false);
            }
            mBind.getUI<UISprite>(9).gameObject.SetActive(false);
            GNetWork.Instance.sendMsg(8012, ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa, new CallBack0_Arg2<object, int>(OnMsgBack));
        }
    }

    //收到回应列表
    void OnMsgBack(object msg, int backID) {
        // Stops the disconnect for every reply, including one whose first element is false, which
        // leaves all rank labels hidden.
        mTimeOut.setEnable(false);
        ArrayList ret = msg as ArrayList;
        int mySelfMingci = 0;
        if (Convert.ToBoolean(ret[0])) {
            // Each entry is read as three values: the first is compared with Role.Instance.DBID,
            // the second goes to the first child label and the third is shown in the second child
            // label.
            ArrayList list = ret[1] as ArrayList;
            Debug.Log("比赛人数:" +list.Count);
            int curType = 1;
            // Fills labels 1 to 5 with the first five entries, stopping early on shorter lists,
            // and records the player's rank if found there.
            for (; curType<6;curType++) { //显示
                if (curType < list.Count + 1) {
                    ArrayList item = list[curType - 1] as ArrayList;
                    UILabel label = mBind.getUI<UILabel>(curType);
                    label.gameObject.SetActive(true);
                    label.text = "第" + curType + "名";
                    label.transform.GetChild(0).GetComponent<UILabel>().text = item[1] as string;
                    label.transform.GetChild(1).GetComponent<UILabel>().text = "第" + Convert.ToInt32(item[2]).ToString() + "关";
                    if (Role.Instance.DBID == Convert.ToInt32(item[0])) {
                        mySelfMingci = curType;
                    }
                }
            }
            if (mySelfMingci != 0) { //自己在前5名
                curType = 6;
                // iRang caps the loop at rank 8 or at the list length; with 7 entries it shows
                // ranks 6 and 7 and leaves label 8 hidden.
                for (int iRang = list.Count > 8 ? 9 : list.Count + 1; curType < iRang; curType++) {
                    ArrayList item = list[curType - 1] as ArrayList;
                    UILabel label = mBind.getUI<UILabel>(curType);
                    label.gameObject.SetActive(true);
                    label.text = "第" + curType + "名";
                    label.transform.GetChild(0).GetComponent<UILabel>().text = item[1] as string;
                    label.transform.GetChild(1).GetComponent<UILabel>().text = "第" + Convert.ToInt32(item[2]).ToString() + "关";
                }
            }
            else {
                curType = 6;
                // Searches ranks 6 and up only; mySelfMingci stays 0 when the player's id is
                // absent.
                for (; curType < list.Count + 1; curType++) { //第6名后显示
                    ArrayList item = list[curType - 1] as ArrayList;
                    if (Role.Instance.DBID == Convert.ToInt32(item[0])) {
                        mySelfMingci = curType;
                    }
                }
                // At rank 6 the fixed ranks 6 to 8 already contain the player; a player not in the
                // list sees them too.
                if (mySelfMingci == 6 || mySelfMingci == 0) {
                    curType = 6;
                    for (int iRang = list.Count > 8 ? 9 : list.Count + 1; curType < iRang; curType++) {
                        ArrayList item = list[curType - 1] as ArrayList;
                        UILabel label = mBind.getUI<UILabel>(curType);
                        label.gameObject.SetActive(true);
                        label.text = "第" + curType + "名";
                        label.transform.GetChild(0).GetComponent<UILabel>().text = item[1] as string;
                        label.transform.GetChild(1).GetComponent<UILabel>().text = "第" + Convert.ToInt32(item[2]).ToString() + "关";
                    }
                } else {
                    // Shows the rank just above the player through the rank just below, cut short
                    // at the end of the list, in the rank labels 6 to 8.
                    curType = mySelfMingci - 1;
                    // Example: the player at rank 10 of 20 gives curType 9 and iRang 12, so ranks
                    // 9, 10 and 11 go to labels 6, 7 and 8; with exactly 10 entries iRang is 11
                    // and label 8 stays hidden.
                    for (int iRang = list.Count > curType + 2 ? curType + 3 : list.Count + 1; curType < iRang; curType++) {
                        ArrayList item = list[curType - 1] as ArrayList;
                        UILabel label = mBind.getUI<UILabel>(curType - mySelfMingci + 7);
                        label.gameObject.SetActive(true);
                        label.text = "第" + curType + "名";
                        label.transform.GetChild(0).GetComponent<UILabel>().text = item[1] as string;
                        label.transform.GetChild(1).GetComponent<UILabel>().text = "第" + Convert.ToInt32(item[2]).ToString() + "关";
                    }
                }
            }
            //自己的名次显示

            List<Dictionary<string, string>> dataList = GameConfig.Instance.getBiSaiData();
            // Checks the 11 config rows in order and uses the first whose "rang" pair a,b contains
            // the player's rank; if none matches, sprite 9 stays hidden.
            curType = 0;
            for (; curType < 11; curType++) {
                string[] rangAry = dataList[curType]["rang"].Split(',');
                if (int.Parse(rangAry[0]) <= mySelfMingci && int.Parse(rangAry[1]) >= mySelfMingci) {
                    UISprite sprite = mBind.getUI<UISprite>(9);
                    sprite.gameObject.SetActive(true);
                    // A row such as "3,3" shows a single rank, any other row shows the span.
                    if (rangAry[0] == rangAry[1]) {
                        sprite.transform.FindChild("Label5").GetComponent<UILabel>().text = "第" + rangAry[0] + "名";
                    }
                    else {
                        sprite.transform.FindChild("Label5").GetComponent<UILabel>().text = "第" + rangAry[0] + "-" + rangAry[1] + "名";
                    }
                    sprite.transform.FindChild("Label1").GetComponent<UILabel>().text = string.Empty;
                    sprite.transform.FindChild("Label2").GetComponent<UILabel>().text = getJianLi(dataList[curType]["get"]).ToString();
                    // The second reward shown comes from the next row when the match is row 0 and
                    // from the previous row otherwise, filling Label6 and Label4.
                    if (curType == 0) {
                        string[] nextRang = dataList[curType + 1]["rang"].Split(',');
                        if (nextRang[0] == nextRang[1]) {
                            sprite.transform.FindChild("Label6").GetComponent<UILabel>().text = "第" + nextRang[0] + "名";
                        }
                        else {
                            sprite.transform.FindChild("Label6").GetComponent<UILabel>().text = "第" + nextRang[0] + "-" + nextRang[1] + "名";
                        }
                        sprite.transform.FindChild("Label3").GetComponent<UILabel>().text = string.Empty;
                        sprite.transform.FindChild("Label4").GetComponent<UILabel>().text = getJianLi(dataList[curType + 1]["get"]).ToString();
                    }
                    else {
                        string[] nextRang = dataList[curType - 1]["rang"].Split(',');
                        if (nextRang[0] == nextRang[1]) {
                            sprite.transform.FindChild("Label6").GetComponent<UILabel>().text = "第" + nextRang[0] + "名";
                        }
                        else {
                            sprite.transform.FindChild("Label6").GetComponent<UILabel>().text = "第" + nextRang[0] + "-" + nextRang[1] + "名";
                        }
                        sprite.transform.FindChild("Label3").GetComponent<UILabel>().text = string.Empty;
                        sprite.transform.FindChild("Label4").GetComponent<UILabel>().text = getJianLi(dataList[curType - 1]["get"]).ToString();
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the index of the last of the 11 rows whose "rang" value, split on ':', contains
    /// migci, or 0 when none does.
    /// </summary>
    private int getMingCiIndex(int migci) {
        int returnIndex = 0;
        List<Dictionary<string,string>> dataList=GameConfig.Instance.getBiSaiData();
        for (int i = 0; i < 11; i++) {
            string[] str = dataList[i]["rang"].Split(':');
            if (int.Parse(str[0]) <= migci && int.Parse(str[1]) >= migci) {
                returnIndex = i;
            }
        }
        return returnIndex;
    }

    /// <summary>
    /// Runs when no reply to the 8012 request arrived within the 5 seconds registered in OnStart.
    /// </summary>
    private void OnMsgTimeOut() {
        GNetWork.Instance.DisConnect();
    }

    private void OnTimer() {
        ArrayList arys = null;
        if (ZhujiemianUI.Instance.mData.ContainsKey("bisai")) {
            arys = ZhujiemianUI.Instance.mData["bisai"] as ArrayList;
        }
        // arys[1] is read as an end time in seconds; the countdown shows 24 hours plus the seconds
        // left until it.
        int iEnd = Convert.ToInt32(arys[1]);
        GameTime.Instance.GetTime();
        DateTime dEnd = Common.ToLocalTime(iEnd);
        // Example: an end time 3600 seconds in the past gives iSpan 82800, shown as 23:00:00; one
        // 30 seconds ahead gives 86430, shown as 24:00:30.
        int iSpan = 24 * 60 * 60+(iEnd - GameTime.Instance.GetTime());
        mBind.getUI<UILabel>(0).text = string.Format("{0:D2}:{1:D2}:{2:D2}", iSpan / 3600, (iSpan % 3600) / 60, iSpan % 60);

        // Registers itself again every second until the span reaches 0 or below, which ends the
        // countdown.
        if (iSpan > 0) {
            mTimer.register(1.0f, new CallBack0(OnTimer));
        }
    }

    /// <summary>
    /// Returns the integer after the first colon, so "1:30" gives 30; a string without a colon
    /// throws.
    /// </summary>
    int getJianLi(string str) {
        string[] strAry = str.Split(':');
        return int.Parse(strAry[1]);
    }

    public void OnJiXu() {
        OnClose();
    }

    //推辞，
    public void OnTuiCu() {
        // The reply goes to ExitGameback, and no timeout guards this request.
        GNetWork.Instance.sendMsg(8015, 0, new CallBack0_Arg2<object, int>(ExitGameback));
    }

    /// <summary>
    /// Only a non-null ArrayList reply replaces the main screen's "bisai" data, refreshes that
    /// screen and closes; otherwise the panel stays open.
    /// </summary>
    void ExitGameback(object msg, int backID) {
        ArrayList ret = msg as ArrayList;
        if (ret != null) {
            ZhujiemianUI.Instance.mData["bisai"] = ret;
            ZhujiemianUI.Instance.ShowBisai();
            OnClose();
        }       
    }

    /// <summary>
    /// Both the timeout and the countdown advance only here, so they pause while the game object is
    /// inactive.
    /// </summary>
    void Update() {
        mTimer.update(Time.deltaTime);
    }

    /// <summary>
    /// Only hides the game object; OnJiXu closes through here as well, and mTimer pauses along with
    /// it.
    /// </summary>
    public void OnClose() {
        this.gameObject.SetActive(false);
    }
}
