/*
 * Shows the result screen of a competition from the "bisai" entry shared through ZhujiemianUI,
 * whose third element is a list of player rows of database ID, name and stage. Eight rank labels
 * and a summary sprite are hidden first, then refilled with the top five, up to three more rows,
 * and the player's own rank and reward. OnYes sends message 8014, and the reply adds the reward
 * found during display to Zhuanshi, stores the new list under "bisai" and closes the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BiSaiLingJIangUI : UIBase
{
    public static readonly string uiname = "bisailingjiangjiemian";

    protected override void OnStart()
    {
        base.OnStart();
        for (int i = 0; i < 8; i++)
        {
            UILabel label = mBind.getUI<UILabel>(i);
            label.gameObject.SetActive(false); ;
        }
        mBind.getUI<UISprite>(8).gameObject.SetActive(false);
        ArrayList arr = null;
        if (ZhujiemianUI.Instance.mData.ContainsKey("bisai"))
        {
            arr = ZhujiemianUI.Instance.mData["bisai"] as ArrayList;
        }
        OnMsgBack(arr);
    }

    /// <summary>
    /// Does the same reset and refill as OnStart, but only once the bind exists.
    /// </summary>
    public void RefreshData()
    {
        if (mBind)
        {
            for (int i = 0; i < 8; i++)
            {
                UILabel label = mBind.getUI<UILabel>(i);
                label.gameObject.SetActive(false); ;
            }
            mBind.getUI<UISprite>(8).gameObject.SetActive(false);
            ArrayList arr = null;
            if (ZhujiemianUI.Instance.mData.ContainsKey("bisai"))
            {
                arr = ZhujiemianUI.Instance.mData["bisai"] as ArrayList;
            }
            OnMsgBack(arr);
        }
    }

    void OnMsgBack(ArrayList arr)
    {
        int paiming = 0;
        // Rows are in rank order, so row k is rank k+1; this index drives both the labels and
        // paiming.
        ArrayList playerRank = arr[2] as ArrayList;
        int counts = 0;
        for(;counts < 5;counts++)
        {
            if (counts < playerRank.Count)
            {
                ArrayList player = playerRank[counts] as ArrayList;
				UILabel label = mBind.getUI<UILabel> (counts);
				label.gameObject.SetActive (true);
				label.text = "第" + (counts + 1) + "名";
				Transform labelTf = label.transform;
				labelTf.GetChild (0).GetComponent<UILabel> ().text = player [1] as string;
				labelTf.GetChild (1).GetComponent<UILabel> ().text = "第" + System.Convert.ToInt32 (player [2]).ToString() + "关";

                if (Role.Instance.DBID == System.Convert.ToInt32(player[0]))
                {
                    paiming = counts + 1;
                }
            }
        }

        // If the player is in the top five, slots 5 to 7 stay hidden from the earlier reset.
        if (paiming != 0)
        { 
            
        }
        else
        {
            counts = 5;
            for (; counts < playerRank.Count; counts++)
            {
                ArrayList player = playerRank[counts] as ArrayList;
                if (Role.Instance.DBID == System.Convert.ToInt32(player[0]))
                {
                    paiming = counts + 1;
                }
            }
            if (paiming == 0)  // 不在排行中 则显示前8名
            {
                counts = 5;
                // With 7 rows, end is 7 and only slots 5 and 6 are filled.
                int end = playerRank.Count > 8 ? 8 : playerRank.Count;
                for (; counts < end; counts++)
                {
                    ArrayList player = playerRank[counts] as ArrayList;
                    UILabel label = mBind.getUI<UILabel>(counts);
                    label.gameObject.SetActive(true);
                    label.text = "第" + (counts + 1) + "名";
                    Transform labelTf = label.transform;
                    labelTf.GetChild(0).GetComponent<UILabel>().text = player[1] as string;
                    labelTf.GetChild(1).GetComponent<UILabel>().text = "第" + System.Convert.ToInt32(player[2]).ToString() + "关";
                }
            }
            else
            {
                // Shows the player's row and the next two rows. For paiming 12, rows 11 to 13
                // (ranks 12 to 14) go to slots 5, 6 and 7; with only 12 rows, just slot 5 is
                // filled.
                counts = paiming - 1;
                int end = playerRank.Count > (counts + 3) ? (counts + 3) : playerRank.Count;
                for (; counts < end; counts++)
                {
                    ArrayList player = playerRank[counts] as ArrayList;
                    UILabel label = mBind.getUI<UILabel>(counts - paiming + 6);  // 第6到8个名次栏
                    label.gameObject.SetActive(true);
                    label.text = "第" + (counts + 1) + "名";
                    Transform labelTf = label.transform;
                    labelTf.GetChild(0).GetComponent<UILabel>().text = player[1] as string;
                    labelTf.GetChild(1).GetComponent<UILabel>().text = "第" + System.Convert.ToInt32(player[2]).ToString() + "关";
                }
            }
        }

        UISprite sprite = mBind.getUI<UISprite>(8);
        sprite.gameObject.SetActive(true);
        sprite.transform.GetChild(0).GetComponent<UILabel>().text = "本次比赛排名：[6ec9f7]" + paiming + "[-]";
        List<Dictionary<string, string>> data = GameConfig.Instance.getBiSaiData();
        // Each of the 11 reward rows has a "rang" value "low,high". When paiming falls inside that
        // range, jiangLi becomes the number after the colon in the row's "get" value. If no range
        // matches, jiangLi keeps its earlier value.
        counts = 0;
        for (; counts < 11; counts++)
        {
            string[] rangAry = data[counts]["rang"].Split(',');
            if (int.Parse(rangAry[0]) <= paiming && int.Parse(rangAry[1]) >= paiming)
            {
                sprite.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
                jiangLi = getJianLi(data[counts]["get"]);
                sprite.transform.GetChild(2).GetComponent<UILabel>().text = jiangLi.ToString();
              
            }
        }
    }

    int getJianLi(string str)
    {
        // For "a:30" this returns 30; the text must have an integer after the first colon.
        string[] sh = str.Split(':');
        return int.Parse(sh[1]);
    }

    public void OnYes()
    {
        GNetWork.Instance.sendMsg(8014,0, new CallBack0_Arg2<object, int>(OnMsgBack));
    }


    /// <summary>
    /// Set while the ranking is displayed and read in the reply handler, so a display pass must run
    /// before OnYes.
    /// </summary>
    int jiangLi;
    void OnMsgBack(object msg, int backID)
    {
        // The reward is added whenever the reply arrives, before the reply is checked to be a
        // list.
        Role.Instance.Zhuanshi += jiangLi;
        ArrayList arr = msg as ArrayList;
        if (arr != null)
        {
            ZhujiemianUI.Instance.mData["bisai"] = arr;
            ZhujiemianUI.Instance.ShowBisai();
            OnClose();
        }
    }
}
