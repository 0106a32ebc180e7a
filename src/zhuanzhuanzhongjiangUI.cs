/*
 * Runs a three-reel slot draw. Each reel holds one item for every config line and scrolls upward
 * in Update. OnZhuandong draws a winning entry with an id from 1 to 30, and the entry's getNum
 * sets how many reels, counted from the left, must stop on it. The remaining reels get other
 * random ids. Each reel stops on its own target after 1, 2.5 or 4 seconds, but only once the reel
 * to its left has stopped. When the right reel stops, the result popup opens a second later.
 * Closing is refused while a spin is running.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class zhuanzhuanzhongjiangUI : UIBase
{
    public static readonly string uiname = "zhuanzhuanzhongjiang";


    GameObject choujiangobj;

    UIGrid grid;
    UIGrid grid2;
    UIGrid grid3;


    List<ChoujiangItem> left_list;
    List<ChoujiangItem> middle_list;
    List<ChoujiangItem> right_list;

    /// <summary>
    /// Seconds each reel has been spinning. The time is reset only when that reel stops.
    /// </summary>
    float time_Left;
    float time_Right;
    float time_Middle;

    bool isMove_Left = false;
    bool isMove_Middle = false;
    bool isMove_Right = false;

    /// <summary>
    /// These are the ids each reel must stop on, set by OnZhuandong.
    /// </summary>
    int id1 = 0;
    int id2 = 0;
    int id3 = 0;

    /// <summary>
    /// Upward distance per second passed to Translate.
    /// </summary>
    float speed = 2f;

    zhuanzhuanzhongjiangjiesuanUI ui;

    Choujiang zhongjiang;

    protected override void OnStart()
    {
        left_list = new List<ChoujiangItem>();
        middle_list = new List<ChoujiangItem>();
        right_list = new List<ChoujiangItem>();

        choujiangobj = mBind.getObject<GameObject>(0);
        grid = mBind.getUI<UIGrid>(0);
        grid2 = mBind.getUI<UIGrid>(1);
        grid3 = mBind.getUI<UIGrid>(2);

        CreateLine(left_list, grid.transform);
        CreateLine(middle_list, grid2.transform);
        CreateLine(right_list, grid3.transform);

        grid.Reposition();
        grid2.Reposition();
        grid3.Reposition();

    }

    void CreateLine(List<ChoujiangItem> list, Transform tr)
    {
        // Every reel gets one item per config line, in the same order, so the list index and id
        // layout match across the three reels.
        List<Dictionary<string, string>> lines = GameConfig.Instance.mChoujiang.getLines();
        foreach (Dictionary<string, string> item in lines)
        {
            Choujiang choujiang = new Choujiang(item);
            GameObject itemobj = Common.CreateObjByUItem<ChoujiangItem, Choujiang>(tr, choujiangobj, choujiang);
            list.Add(itemobj.GetComponent<ChoujiangItem>());
        }
    }

    /// <summary>
    /// 滚动
    /// </summary>
    /// <param name="list"></param>
    /// <param name="time"></param>
    /// <param name="ismove"></param>
    /// <param name="id"></param>
    void Move(List<ChoujiangItem> list, ref float time, ref bool ismove, int id, float timelong, bool lastbool, CallBackBase callbacke)
    {
        // Items that pass local y 100 jump back to y -2900. That keeps a 3000-unit loop, which at
        // 100 units per item fits 30 items.
        if (!ismove)
        {
            return;
        }
        foreach (ChoujiangItem item in list)
        {
            item.gameObject.transform.Translate(Vector3.up * Time.deltaTime * speed);

            if (item.gameObject.transform.localPosition.y >= 100)
            {
                item.gameObject.transform.localPosition = new Vector3(0, -2900, 0);
            }
        }
        time += Time.deltaTime;
        // After timelong, the reel stops only once lastbool holds and its target item is inside
        // the window from -100 to 0. Until then it keeps scrolling, so the actual stop comes later
        // than timelong.
        if (time >= timelong)
        {

            if (lastbool)
            {
                foreach (ChoujiangItem targetItem in list)
                {
                    if (targetItem.choujiang.getID() == id)
                    {
                        if (targetItem.transform.localPosition.y > -100)//在中间向下浮动
                        {
                            if (targetItem.transform.localPosition.y < 0)//在中间向下浮动
                            {
                                // The target is snapped to y -100, and higher ids are laid out
                                // below it 100 apart. With target 5, id 7 goes to -300 and id 4
                                // goes to 0.
                                targetItem.gameObject.transform.localPosition = new Vector3(0f, -100f, 0f);
                                List<ChoujiangItem> otherItemList = list.FindAll(c => !(c.choujiang.getID() == id));
                                foreach (ChoujiangItem otherItem in otherItemList)
                                {
                                    if (otherItem.choujiang.getID() > targetItem.choujiang.getID())
                                    {
                                        otherItem.gameObject.transform.localPosition = new Vector3(0, (otherItem.choujiang.getID() - targetItem.choujiang.getID()) * -100 + (-100), 0);
                                    }
                                    else if (targetItem.choujiang.getID() - otherItem.choujiang.getID() == 1)
                                    {
                                        otherItem.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    }
                                    else
                                    {
                                        otherItem.gameObject.transform.localPosition = new Vector3(0, -2900 + (targetItem.choujiang.getID() - otherItem.choujiang.getID() - 2) * 100, 0);
                                    }
                                }

                                // Target 1 has no id below it, so the last item in the list fills
                                // the slot at 0.
                                if (targetItem.choujiang.getID() == 1)
                                {
                                    list[list.Count - 1].gameObject.transform.localPosition = new Vector3(0, 0, 0);//原来数据的错乱
                                }
                                time = 0;
                                ismove = false;
                                if (callbacke != null)
                                {
                                    callbacke.excute();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    void Update()
    {
        //积累时间
        Move(left_list, ref time_Left, ref isMove_Left, id1, 1f, true, null);
        Move(middle_list, ref time_Middle, ref isMove_Middle, id2, 2.5f, !isMove_Left, null);
        Move(right_list, ref time_Right, ref isMove_Right, id3, 4f, !isMove_Middle, new CallBack0(Showhuode));//right结束
    }

    public override void RefreshData()
    {

    }

    void Showhuode()
    {
        // StartCoroutine by name needs the string to match the Show method.
        StartCoroutine("Show");
    }

    IEnumerator Show()
    {
        // The one-second wait leaves the final reel position on screen before the popup covers it.
        yield return new WaitForSeconds(1);
        if (ui == null)
        {
            ui = MainUIGameObjectManage.Instance.ShowUI<zhuanzhuanzhongjiangjiesuanUI>(zhuanzhuanzhongjiangjiesuanUI.uiname);
        }
        ui.gameObject.SetActive(true);
        ui.Init(zhongjiang);
    }

    void OnZhuandong()
    {
        // A new spin starts only when all three reels are idle, so clicks during a spin are
        // ignored.
        if (!isMove_Left && !isMove_Middle && !isMove_Right)
        {
            //生成随机数
            int randomId = UnityEngine.Random.Range(1, 31);
            Dictionary<string, string> item = GameConfig.Instance.getChoujiangbyId(randomId);
            zhongjiang = new Choujiang(item);
            Debug.Log("连续的图片数" + zhongjiang.getNum() + "获取id：" + zhongjiang.getID());
            int tupianNum = zhongjiang.getNum();//图片个数
            // With getNum 2, left and middle get the winning id and right gets a different random
            // id. With getNum 1 all three ids differ.
            if (tupianNum == 1)
            {
                id1 = zhongjiang.getID();
                id2 = GetRandomNum(id1);
                id3 = GetRandomNum(id1, id2);
            }
            else if (tupianNum == 2)
            {
                id1 = zhongjiang.getID();
                id2 = zhongjiang.getID();
                id3 = GetRandomNum(id1);
            }
            else if (tupianNum == 3)
            {
                id1 = zhongjiang.getID();
                id2 = zhongjiang.getID();
                id3 = zhongjiang.getID();
            }
            isMove_Left = true;
            isMove_Middle = true;
            isMove_Right = true;
           
        }
    }

    public override void OnClose()
    {
        // Only the right reel is checked, because it is always the last to stop.
        if(isMove_Right)
        {
            Debug.Log("转动中 不能关闭");
            return;
        }
        base.OnClose();
    }

    /// <summary>
    /// 得到随机数
    /// </summary>
    /// <returns></returns>
    int GetRandomNum(int excludeId)
    {
        // The draw repeats by recursion until it differs from the excluded id. With 30 values a
        // repeat happens once in 30 draws on average.
        int ran = UnityEngine.Random.Range(1, 31);
        if (ran == excludeId)
        {
            return GetRandomNum(excludeId);
        }
        else
        {
            return ran;
        }
    }

    /// <summary>
    /// 得到随机数
    /// </summary>
    /// <returns></returns>
    int GetRandomNum(int excludeId1, int excludeId2)
    {
        int ran = UnityEngine.Random.Range(1, 31);
        if (ran == excludeId1 || ran == excludeId2)
        {
            // The draw repeats until it differs from both excluded ids, so the three reels show
            // three different ids.
            return GetRandomNum(excludeId1, excludeId2);
        }
        else
        {
            return ran;
        }
    }

    void HuodeBack(object obj, int id)
    {

    }
}
