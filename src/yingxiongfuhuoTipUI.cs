/*
 * Shows the revive dialog for one dead hero. It displays a countdown, the hero's portrait, the
 * revive cost and who killed it, plus pooled rows listing the lost DPS and up to two lost effects.
 * A GameTimer, advanced in Update, ticks the countdown once a second. When the time runs out, or
 * the player leaves or pays, the rows go back to the pool. The next hero in Role's dead queue is
 * then shown, and the dialog closes once that queue is empty.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class yingxiongfuhuoTipUI : UIBase
{
    public static readonly string uiname = "yingxiongfuhuoTIPS";

    UILabel time_label;

    UITexture touxiang_texutre;

    UILabel shuoming_label;

    UILabel zhuanshi_label;

    GameTimer timer;

    Hero hero;

    UIGrid grid;

    GameObject lossSkillobj;

    string bossname;
    protected override void OnStart()
    {
        // The timer is created here, so RefreshData can only register on it after OnStart.
        timer = new GameTimer();
        time_label = mBind.getUI<UILabel>(0);
        touxiang_texutre = mBind.getUI<UITexture>(1);
        zhuanshi_label = mBind.getUI<UILabel>(2);
        shuoming_label = mBind.getUI<UILabel>(3);
        lossSkillobj = mBind.getObject<GameObject>(0);
        grid = mBind.getUI<UIGrid>(4);
        RefreshData();
    }

    public void Init(Hero hero,string bossname)
    {
        this.hero = hero;
        this.bossname = bossname;
        RefreshData();
        //复活时间倒计时
    }

    void OnTimer()
    {
        if (hero.Runtimediff() <= hero.Resurgencetime)
        {
            // The remaining seconds are split into H:M:S without zero padding. With 3725 seconds
            // left this shows 1:2:5.
            TimeSpan time = new TimeSpan(0, 0, Convert.ToInt32(hero.Resurgencetime-hero.Runtimediff()));
            time_label.text = string.Format("{0}:{1}:{2}",time.Hours,time.Minutes,time.Seconds);
            // Each tick registers the next one, a second later, for as long as time remains.
            timer.register(1f, new CallBack0(OnTimer));
        }
        else
        {
            // When time runs out the hero is not revived, and the dialog moves on as if the player
            // had left.
            DestoryItem();
            JudgeIsDieHero();
        }
    }


    public override void RefreshData()
    {
        if (mBind)
        {
            if (hero.Runtimediff() <= hero.Resurgencetime)
            {
                // A zero delay makes the first countdown tick run on the next timer update.
                timer.register(0, new CallBack0(OnTimer));             
            }
            touxiang_texutre.mainTexture = Resources.Load("HeroHead/" + hero.getIcon()) as Texture;
            zhuanshi_label.text = hero.GetFuhuoHerozuanshi().ToString();
            shuoming_label.text = string.Format("[3fd5fb]{0}[-]被[ee3e3e]{1}[-]杀死了！", hero.getName(),bossname);
            // The first pooled row always shows the hero's total lost DPS.
            GameObject allattackobj = poolManger.instance.Get(lossSkillobj) as GameObject;
            allattackobj.transform.parent = grid.transform;
            allattackobj.transform.localPosition = Vector3.zero;
            allattackobj.transform.localScale = Vector3.one;
            allattackobj.SetActive(true);
            allattackobj.GetComponent<UILabel>().text = string.Format("英雄DPS：-{0}", hero.dieAllAttack);
            EffectProperty pro = hero.dieEffectPro;
            List<Dictionary<string, string>> lossSkillList = GameConfig.Instance.getLossSkillData();
            int listcount = 0;
            foreach (Dictionary<string, string> item in lossSkillList)
            {
                // A loss-skill entry counts only when the hero's effect value for that ID is
                // non-zero. Its Dec text is a format string, and the value is divided by 10 in
                // integer arithmetic, so 125 shows as 12.
                int litterlossnum = pro.getProFromID(int.Parse(item["ID"]));
                if (litterlossnum != 0)
                {
                    listcount++;
                    GameObject litterobj = poolManger.instance.Get(lossSkillobj) as GameObject;
                    litterobj.transform.parent = grid.transform;
                    litterobj.transform.localPosition = Vector3.zero;
                    litterobj.transform.localScale = Vector3.one;
                    litterobj.SetActive(true);
                    litterobj.GetComponent<UILabel>().text = string.Format(item["Dec"], litterlossnum / 10);
                }
                // The loop stops after two shown entries, so at most three rows appear in all.
                if (listcount == 2)
                {
                    break;
                }
            }
            grid.Reposition();
        }
    }


    void Update()
    {
        timer.update(Time.deltaTime);
    }

    void OnTuiChu()
    {
        //清空
        DestoryItem();
        JudgeIsDieHero();
    }

    void OnFuhuo()
    {
        //复活花钱
        if (Role.Instance.Zhuanshi >= hero.GetFuhuoHerozuanshi())
        {
            // The cost is paid, the dead flag and run time are reset, and the hero is queued in
            // mResHeroQueue.
            Role.Instance.Zhuanshi -= hero.GetFuhuoHerozuanshi();
            hero.IsDead = false;
            hero.RunRetime = 0L;
            Role.Instance.mResHeroQueue.Enqueue(hero);
        }
        else
        {
            // Too few diamonds: the dialog stays, as a dead hero's own row does nothing then.
            return;
        }
        //清空
        DestoryItem();
        JudgeIsDieHero();
    }

    void JudgeIsDieHero()
    {
        // The same boss name is reused for every hero taken from the queue.
        if (Role.Instance.mDieHeroQueue.Count != 0)
        {
            Init(Role.Instance.mDieHeroQueue.Dequeue(), bossname);
        }
        else
        {
            //繼續打怪
            ZhujiemianUI.Instance.IsShowUI = true;
            base.OnClose();
        }
    }

    void DestoryItem()
    {
        // Each child of the grid goes back to the pool through Reture.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            poolManger.instance.Reture(grid.GetChild(i).gameObject);
        }
    }
}
