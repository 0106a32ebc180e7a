/*
 * Opens every panel in Resources/UIPrefabs through ShowUI with the arguments its game caller
 * passes, one after another on the main screen, collecting failures as strings instead of stopping
 * at the first. For each panel it waits a frame and a server round trip, checks that the newest
 * child of MainUIGameObjectManage is the panel's active clone, records start errors, taps the
 * close button and checks the panel went back to poolManger's pool. State changed on the way
 * (contest data, contest entry, hero death, pooled objects) is put back, and the last asserts tie
 * the panel list to the prefab folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every UIPrefabs panel the code names, opened through MainUIGameObjectManage.ShowUI the way its
/// caller opens it, starts without error on the main screen, and a tap on its close button puts it
/// back in poolManger's pool.
/// </summary>
[Collection("Game")]
public class PanelTests
{
    readonly GameFixture game;
    public PanelTests(GameFixture game) { this.game = game; }

    /// <summary>
    /// Opens a panel by name through the manager, as game code does.
    /// </summary>
    static T Show<T>(string uiname) where T : Component { return MainUIGameObjectManage.Instance.ShowUI<T>(uiname); }

    /// <summary>
    /// Depth-first search in child order, returning the first match, or null when none has the
    /// name.
    /// </summary>
    static GameObject Find(Transform t, string name)
    {
        if (t.name == name) return t.gameObject;
        foreach (Transform c in t) { GameObject g = Find(c, name); if (g != null) return g; }
        return null;
    }

    /// <summary>Runs frames until a server-time round trip is back, so earlier requests are answered.</summary>
    void Flush()
    {
        bool back = false;
        // The callback only flips the flag that the wait below polls.
        GNetWork.Instance.sendMsg(8017, 0, new CallBack0_Arg2<object, int>((m, id) => back = true));
        game.Until(() => back);
    }

    [Fact]
    public void EveryPanel_OpensThroughShowUI_StartsWithoutError_AndItsCloseTapReturnsItToThePool()
    {
        Role role = Role.Instance;
        Hashtable data = ZhujiemianUI.Instance.mData;
        // Saved so the contest entry can be restored after the panels overwrite it.
        object bisai = data["bisai"];
        if (role.mHeroList.Count == 0)
        {
            // Recruit the first hero with its row's button, so it has a model and can die.
            BigNumber money = role.Money;
            role.Money = new BigNumber(1f, 12);
            game.Player.Do("tap btn_yingxiong");
            game.Player.Do("tap hero_btn");
            game.Player.Do("tap xiala_fanhui");
            role.Money = money;
        }
        Hero hero = role.mHeroList[0];
        // Null when the role has no YiyuanLibao prop; passed to the welfare panels as is.
        Prop libao = role.mProplist.Find(p => p.proptype == Prop.PropType.YiyuanLibao);
        // Stays null unless BuyMessageBox calls back; its no button must call back with false.
        bool? answer = null;
        // Current game time in seconds, used to date fake contest data one day back.
        int now = GameTime.Instance.GetTime();
        // Join today's contest as BiSaiTuiBianUI.OnOK does, so the running-contest screen's 8012 gets rows.
        ArrayList joined = null;
        // Keeps the 8011 reply as a list for the running-contest panel to read.
        GNetWork.Instance.sendMsg(8011, ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa, new CallBack0_Arg2<object, int>((m, id) => joined = m as ArrayList));
        Flush();

        // Prefab name, how its caller opens it, and the close button's name; null means the panel
        // hides on its own.
        var panels = new (string ui, Action open, string close)[]
        {
            ("huodongzhujiemian", () => Show<ActivityMianUI>(ActivityMianUI.Uiname), "huodongzhujiemian_close"),
            ("huodongjifenshangdian", () => Show<IntegralShopUI>(IntegralShopUI.uiname), "huodongjifenshangdian_close"),
            ("chenjiujiemian1", () => Show<Chenjiujiemian1UI>(Chenjiujiemian1UI.uiname).RewNew(), "chenjiujiemian1_close"),
            ("jianglihuodeUI", () => Show<JianglihuodeUI>(JianglihuodeUI.uiname).Init(role.mChengjiu1[0].jianglilist[0], 1, 0), "jianglihuodeUI_queding"),
            ("fulijiemian", () => Show<FuliUI>(FuliUI.uiname).Init(fuliType.onyuan, libao), "fulijiemian_lingqu"),
            ("fuliyulanjiemian", () => Show<FuliyulanUI>(FuliyulanUI.uiname).Init(libao), "fuliyulanjiemian_queding"),
            ("chengweiVIPjiemian", () => Show<ChengweiVipUI>(ChengweiVipUI.uiname), "chengweiVIPjiemian_quxiao"),
            ("vipchongzhijiemian", () => Show<VipChongzhiUI>(VipChongzhiUI.uiname), "vipchongzhijiemian_close"),
            ("viptequanjiemian", () => Show<VipTequanUI>(VipTequanUI.uiname).RefreshData(), "viptequanjiemian_close"),
            ("shezhiUI", () => Show<ShezhiUI>(ShezhiUI.uiname), "shezhiUI_close"),
            ("shujujiemian", () => Show<ShujujiemianUI>(ShujujiemianUI.uiname), "shujujiemian_close"),
            ("duihuanlibao", () => Show<duihuanlibaoUI>(duihuanlibaoUI.uiname), "duihuanlibao_quxiao"),
            ("libaoduihuanchenggongjiemian", () => Show<libaoduihuanchenggongjiemianUI>(libaoduihuanchenggongjiemianUI.uiname), "libaoduihuanchenggongjiemian_close"),
            ("paihangbangjiemian", () => Show<PaihangbangUI>(PaihangbangUI.uiname), "paihangbangjiemian_close"),
            ("canjiabisaibisaijiemian", () => Show<CanJiaBiSaiUI>(CanJiaBiSaiUI.uiname), "canjiabisaibisaijiemian_close"),
            ("bisaituibianTIPS", () => Show<BiSaiTuiBianUI>(BiSaiTuiBianUI.uiname), "bisaituibianTIPS_no"),
            ("zhengzaibisaijiemian", () => { data["bisai"] = joined; Show<BiSaiZhongUI>(BiSaiZhongUI.uiname); }, "zhengzaibisaijiemian_close"),
            ("bisailingjiangjiemian", () =>
            {
                // Contest data dated 86400 s back with a single row for this role, so the reward
                // panel has something to show.
                data["bisai"] = new ArrayList { 2, now - 86400, new ArrayList { new ArrayList { role.DBID, "me", 3 } } };
                Show<BiSaiLingJIangUI>(BiSaiLingJIangUI.uiname);
            }, "bisailingjiangjiemian_close"),
            ("tuibianTIPS", () => Show<TuiBianUI>(TuiBianUI.uiname), "tuibianTIPS_no"),
            ("qiehuanUI", () => Show<QiehuanUI>(QiehuanUI.uiname).Init("蜕变", string.Empty), null),
            ("jinengTIPS", () => Show<JinengTipsUI>(JinengTipsUI.uiname).Init(role.mSkill[0]), "jinengTIPS_close"),
            ("zhujueTIPS", () => Show<ZhujueTipsUI>(ZhujueTipsUI.uiname).Init(), "zhujueTIPS_close"),
            ("yingxiongTIPS", () => Show<YingxiongTIPSUI>(YingxiongTIPSUI.uiname).Init(hero), "yingxiongTIPS_close"),
            ("shengqiTIPS", () => Show<ShenqiTipsUI>(ShenqiTipsUI.uiname).Init(new ShengWu(GameConfig.Instance.getShengWu(1)), null), "shengqiTIPS_close"),
            ("shenfujiemian", () => Show<ShenfuUI>(ShenfuUI.uiname).Init(role.mSkill[0]), "shenfujiemian_close"),
            ("MessageBox", () => MessageBox.showMessage("t", "c", null), "MessageBox_no"),
            ("BuyMessageBox", () => BuyMessageBox.showMessage("t", "c", new CallBack0_Arg1<bool>(b => answer = b)), "BuyMessageBox_no"),
            ("yingxiongfuhuoTIPS", () =>
            {
                // Marks the hero dead so the revive tip has a dead hero; undone after the loop.
                hero.IsDead = true;
                Show<yingxiongfuhuoTipUI>(yingxiongfuhuoTipUI.uiname).Init(hero, ZhujiemianUI.Instance.mGuanKaPro.GetGuaiwuName());
            }, "yingxiongfuhuoTIPS_tuichu"),
            ("yingxiongfuhuojiemian", () => Show<YingxiongFuhuoJiemianUI>(YingxiongFuhuoJiemianUI.uiname).Init(hero), "yingxiongfuhuojiemian_queding"),
            ("lianxudenglujiemian", () => Show<lianxudenglujiemianUI>(lianxudenglujiemianUI.uiname), "lianxudenglujiemian_close"),
            ("lianxujianglibuchang", () => Show<lianxujianglibuchangUI>(lianxujianglibuchangUI.uiname).Init(role.mQiandaoList[0]), "lianxujianglibuchang_close"),
            ("libaojiemian", () => Show<libaojiemianUI>(libaojiemianUI.uiname), "libaojiemian_close"),
            ("miaoshajiemian", () => Show<miaoshajiemianUI>(miaoshajiemianUI.uiname), "miaoshajiemian_close"),
            ("zhuanzhuanzhongjiang", () => Show<zhuanzhuanzhongjiangUI>(zhuanzhuanzhongjiangUI.uiname), "zhuanzhuanzhongjiang_close"),
            ("zhuanzhuanzhongjiangjiesuan", () => Show<zhuanzhuanzhongjiangjiesuanUI>(zhuanzhuanzhongjiangjiesuanUI.uiname).Init(new Choujiang(GameConfig.Instance.getChoujiangbyId(1))), "zhuanzhuanzhongjiangjiesuan_close"),
            ("yuanhunjiemian", () => Show<yuanhunjiemianUI>(yuanhunjiemianUI.uiname), "yuanhunjiemian_close"),
            ("yuanfenhuodeUI", () => Show<yuanfenhuodeUI>(yuanfenhuodeUI.uiname).Init(role.mYuanhunList[0]), "yuanfenhuodeUI_close"),
        };

        List<string> faults = new List<string>();
        Transform manager = MainUIGameObjectManage.Instance.transform;
        foreach (var p in panels)
        {
            try
            {
                Host.Errors.Clear();
                p.open();
                // ShowUI is expected to add the panel as the manager's newest child.
                GameObject g = manager.GetChild(manager.childCount - 1).gameObject;
                game.Player.Wait(Player.Step);
                // Lets any request sent when the panel started be answered before its errors are
                // read.
                Flush();
                if (g.name != p.ui + "(Clone)" || !g.activeInHierarchy) faults.Add(p.ui + ": not shown");
                foreach (Exception e in Host.Errors) faults.Add(p.ui + " start: " + e.GetType().Name + ": " + e.Message);

                Host.Errors.Clear();
                // Panels with no close button are only waited on until they hide.
                if (p.close != null)
                {
                    GameObject button = Find(g.transform, p.close);
                    if (!UICamera.Tap(button)) faults.Add(p.ui + ": no tappable " + p.close);
                }
                // Waits until the panel is inactive.
                game.Until(() => !g.activeSelf);
                foreach (Exception e in Host.Errors) faults.Add(p.ui + " close: " + e.GetType().Name + ": " + e.Message);
                // BiSaiZhongUI's own OnClose only hides the panel; every other one is pooled.
                bool pooled = poolManger.pool.ContainsKey(g.name) && poolManger.pool[g.name].Contains(g);
                // The running-contest panel must not be pooled and every other one must be; either
                // mismatch is a fault.
                if (g.activeSelf || pooled != (p.ui != "zhengzaibisaijiemian")) faults.Add(p.ui + ": not closed to the pool");
                // VipTequanUI's close goes back to the top-up page.
                if (p.ui == "viptequanjiemian" && !UICamera.Tap(GameFixture.Active("vipchongzhijiemian_close"))) faults.Add(p.ui + ": top-up page not reopened");
            }
            catch (Exception e)
            {
                // An exception from one panel is recorded and the loop goes on with the next.
                faults.Add(p.ui + ": " + e.GetType().Name + ": " + e.Message);
            }
        }
        // Leave the contest again, as BiSaiZhongUI.OnTuiCu does.
        GNetWork.Instance.sendMsg(8015, 0);
        Flush();
        data["bisai"] = bisai;
        hero.IsDead = false;
        // Clears the death and its revive timer set for the revive panels.
        hero.RunRetime = 0L;
        // The pool is static and outlives a fresh scene: take the panels back out of it.
        ArrayList left;
        foreach (var p in panels)
            if (poolManger.pool.Remove(p.ui + "(Clone)", out left)) foreach (GameObject g in left) UnityEngine.Object.Destroy(g);

        // Every view is covered but loadingjiemian, which Common.ShowUIPer instantiates unpooled at the scene root.
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "UIPrefabs");
        // Every prefab but loadingjiemian must appear in the list exactly once, so a new prefab
        // without an entry fails here.
        Assert.Equal(Directory.GetFiles(dir, "*.json").Select(Path.GetFileNameWithoutExtension).Where(n => n != "loadingjiemian").OrderBy(n => n),
            panels.Select(p => p.ui).OrderBy(n => n));
        Assert.Empty(faults);
        // The BuyMessageBox no tap must have called back with false; null fails too.
        Assert.False(answer);
    }
}
