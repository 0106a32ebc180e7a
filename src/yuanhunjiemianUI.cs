/*
 * Lists every yuanhun in Role.mYuanhunList as a grid of cloned rows, with a detail panel for the
 * one last clicked. Rerolling costs 100 Zhuanshi. It takes one level from the selected yuanhun and
 * gives it to a random other one, then shows the result in a reused yuanfenhuodeUI popup. Too
 * little Zhuanshi brings up a message box that can open the recharge screen. Each yuanhun's
 * YuanhunEvent keeps the progress labels current, and that subscription is removed on destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class yuanhunjiemianUI : UIBase
{

    public static readonly string uiname = "yuanhunjiemian";

    //元魂内容
    UIGrid yuanhun_grid;

    GameObject yuanhunobj;

    //左面板
    UITexture hero_texture;//头像

    UILabel heroname_label;//名字

    UILabel yuanhunlevel_label;//等级

    UILabel yuanhunxiaoguo_label;//效果

    UILabel xilianzhuanshi_label;//洗炼内容

    UILabel jindu_label;//进度

    UILabel dacheng_label;//达成

    UILabel jihuode_label;//已获得

    UISprite bg;


    yuanfenhuodeUI ui;

    //当前元魂
    Yuanhun currentyuanhun;
    protected override void OnStart()
    {
        Debug.Log("进入冤魂界面");
        yuanhun_grid = mBind.getUI<UIGrid>(0);
        yuanhunobj = mBind.getObject<GameObject>(0);
        hero_texture = mBind.getUI<UITexture>(1);
        heroname_label = mBind.getUI<UILabel>(2);
        yuanhunlevel_label = mBind.getUI<UILabel>(3);
        yuanhunxiaoguo_label = mBind.getUI<UILabel>(4);
        jindu_label = mBind.getUI<UILabel>(5);
        jihuode_label = mBind.getUI<UILabel>(6);
        xilianzhuanshi_label = mBind.getUI<UILabel>(7);
        dacheng_label = mBind.getUI<UILabel>(8);
        // The detail panel stays hidden until a row is clicked and currentyuanhun is set.
        mBind.getObject<GameObject>(1).SetActive(false);
        bg = mBind.getUI<UISprite>(9);
        heroname_label.text = string.Empty;
        yuanhunlevel_label.text = string.Empty;
        yuanhunxiaoguo_label.text = string.Empty;
        foreach (Yuanhun item in Role.Instance.mYuanhunList)
        {
            // Every yuanhun gets a subscription here, and OnDestroy removes the same set. The list
            // must not change in between, or some handlers are never removed.
            item.YuanhunEvent += this.RefreshData;
            Createyuanhun(item);
        }
        yuanhun_grid.Reposition();
        RefreshData();
    }

    void OnDestroy()
    {
        // The handlers are removed so that yuanhun changes no longer call a destroyed screen.
        foreach (Yuanhun item in Role.Instance.mYuanhunList)
        {
            item.YuanhunEvent -= this.RefreshData;
        }
    }

    public override void RefreshData()
    {
        if (mBind)
        {
            // Progress counts the yuanhun with a level above 0 against a fixed total of 30.
            jindu_label.text = string.Format("当前进度：全部元魂等级为1   {0}/30",Role.Instance.mYuanhunList.FindAll(c=>c.Yuanhun_num>0).Count);
            jihuode_label.text = string.Format("已经获得奖励：{0}", "暂无");
            dacheng_label.text = string.Format("达成目标奖励：全部英雄攻击+30%", new object[0]);
            Debug.Log("调用啦");
        }
    }

    /// <summary>
    /// A selected yuanhun at level 0 has nothing to give, so the call does nothing.
    /// </summary>
    void OnXilianyuanhun()
    {
        //判断钻石是否足够
        if (currentyuanhun.Yuanhun_num == 0)
        {
            return;
        }
        if(Role.Instance.Zhuanshi>=100)
        {
            Role.Instance.Zhuanshi -= 100;
            // One level moves from the selected yuanhun to a random other one. For example, A at 2
            // and B at 0 become A at 1 and B at 1.
            currentyuanhun.Yuanhun_num--;
            List<Yuanhun> otherList = Role.Instance.mYuanhunList.FindAll(c => !(c.getId() == currentyuanhun.getId()));

            // Random.Range with int bounds excludes the upper bound, so every index of otherList
            // can be picked.
            int ran = Random.Range(0,otherList.Count);
            otherList[ran].Yuanhun_num++;
            // The popup is created once, then reactivated and refilled on later rerolls.
            if (ui == null)
            {
               ui = MainUIGameObjectManage.Instance.ShowUI<yuanfenhuodeUI>(yuanfenhuodeUI.uiname);
            }
            ui.gameObject.SetActive(true);
            ui.Init(otherList[ran]);
            Debug.Log("洗脸冤魂" + otherList[ran].getName());
        }
        else
        {
            Debug.Log("砖石不足");
            MessageBox.showMessage("充值提示", "钻石不足，是否充值",new CallBack0_Arg1<bool>(BackShow));
        }
    }

    void BackShow(bool istrue)
    {
        // If the player agrees, the recharge screen opens and this screen closes; refusing leaves
        // it as it is.
        if (istrue)
        {
            MainUIGameObjectManage.Instance.ShowUI<VipChongzhiUI>(VipChongzhiUI.uiname);
            OnClose();
        }
    }

    /// <summary>
    /// 创建元魂
    /// </summary>
    /// <param name="yuanhun"></param>
    void Createyuanhun(Yuanhun yuanhun)
    {
        GameObject yuanhunitem = (GameObject)GameObject.Instantiate(yuanhunobj);
        // The clone's local position and scale are reset after parenting, so the grid lays it out
        // at unit size.
        yuanhunitem.transform.parent = yuanhun_grid.transform;
        yuanhunitem.transform.localPosition = Vector3.zero;
        yuanhunitem.transform.localScale = Vector3.one;
        yuanhunitem.SetActive(true);
        // Clicking the row calls OnClickYuanhun with its yuanhun.
        yuanhunitem.AddComponent<YuanhunItem>().Init(yuanhun,new CallBack0_Arg1<Yuanhun>(OnClickYuanhun));
    }

    /// <summary>
    /// 点击元魂事件
    /// </summary>
    /// <param name="yuanhun"></param>
    void OnClickYuanhun(Yuanhun yuanhun)
    {
        mBind.getObject<GameObject>(1).SetActive(true);
        hero_texture.mainTexture = Resources.Load("HeroHead/" + yuanhun.getIcon()) as Texture;
        heroname_label.text = yuanhun.getName();
        yuanhunlevel_label.text = string.Format("元魂等级：{0}", yuanhun.Yuanhun_num);
        // At level 0 the reroll button gets a different sprite and no effect is listed.
        if (yuanhun.Yuanhun_num == 0)
        {
            yuanhunxiaoguo_label.text = "当前无效果";
            bg.spriteName = "shengjianniu1";
        }
        else
        {
            bg.spriteName = "shengjitongyonganniu";
            yuanhunxiaoguo_label.text = string.Format("提高自身攻击力{0}%", (yuanhun.pro.getProFromID(1) * 0.1f) * yuanhun.Yuanhun_num);
        }
        
        currentyuanhun = yuanhun;
    }
}
