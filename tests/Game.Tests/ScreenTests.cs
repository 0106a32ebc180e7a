/*
 * Drives the live main screen through the shared GameFixture. Each test taps named objects with
 * game.Player.Do or game.Tap, waits with game.Until or Player.Wait, then asserts on active
 * objects, label text and Role.Instance values. Every class in the "Game" collection gets the same
 * fixture, so the tests share one running game and its server. Each test therefore clears
 * Host.Errors first, asserts it is still empty at the end, and puts back any gold, currency, stage
 * or clock it changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Ranking, souls, offline earnings, navigation and exit on the live main screen.</summary>
[Collection("Game")]
public class ScreenTests
{
    readonly GameFixture game;
    public ScreenTests(GameFixture game) { this.game = game; }

    /// <summary>
    /// Assumes the named object is active and carries a UILabel.
    /// </summary>
    static string Text(string name) { return GameFixture.Active(name).GetComponent<UILabel>().text; }

    [Fact]
    public void TheRanking_ShowsBothAccountsRows_OnEachTab()
    {
        Host.Errors.Clear();
        // The RoleName given here is the second name every ranking tab must list below.
        game.Ask("rank2", new Hashtable { { "RoleName", "对手" } }, 8009, 1);
        // A pooled ranking panel reopens without asking the server, so this opens it first, as after a start.
        poolManger.pool.Remove("paihangbangjiemian(Clone)");
        game.Player.Do("tap btn_paihangbang");
        // Rows exist only once the ranking reply has been applied, so the loop waits for the first
        // row label.
        game.Until(() => GameFixture.Active("paihangbangjiemian_row_name") != null);
        foreach (string tab in new[] { "tab1", "tab2", "tab3" })
        {
            game.Player.Do("tap paihangbangjiemian_" + tab);
            // Only active row labels are collected, so rows hidden on another tab are not counted.
            List<string> names = Host.ActiveObjects().FindAll(g => g.name == "paihangbangjiemian_row_name").ConvertAll(g => g.GetComponent<UILabel>().text);
            Assert.Contains(Role.Instance.getName(), names);
            Assert.Contains("对手", names);
        }
        Assert.Empty(Host.Errors);
        // Closing the panel leaves the main screen as the next test expects it.
        game.Player.Do("tap paihangbangjiemian_close");
    }

    [Fact]
    public void TheSoulScreen_ListsTheSouls_ShowsTheSelectedOne_AndAWashAtCount0ChangesNothing()
    {
        Host.Errors.Clear();
        // Kept so the account's real value can be put back at the end.
        int zhuanshi = Role.Instance.Zhuanshi;
        // A known 1000 lets the check after the wash show that nothing was spent.
        Role.Instance.Zhuanshi = 1000;
        Yuanhun soul = Role.Instance.mYuanhunList[0];
        game.Player.Do("tap btn_yingxiong");
        game.Player.Do("tap yuanhun_anniu");
        Transform grid = GameFixture.Active("yuanhunjiemian_grid").transform;
        // One grid child per soul in mYuanhunList.
        Assert.Equal(Role.Instance.mYuanhunList.Count, grid.childCount);
        // Selecting the first row is expected to show mYuanhunList[0], so grid order must follow
        // list order.
        game.Tap(grid.GetChild(0).FindChild("yuanhunjiemian_row_icon").gameObject);
        Assert.Equal(soul.getName(), Text("yuanhunjiemian_name"));
        Assert.Equal("元魂等级：0", Text("yuanhunjiemian_level"));

        // With every Yuanhun_num at 0, the wash leaves Zhuanshi at 1000, keeps all counts at 0 and
        // opens no yuanfenhuodeUI popup.
        game.Player.Do("tap yuanhunjiemian_xilian");
        Assert.Equal(1000, Role.Instance.Zhuanshi);
        Assert.All(Role.Instance.mYuanhunList, s => Assert.Equal(0, s.Yuanhun_num));
        Assert.Null(GameFixture.Active("yuanfenhuodeUI(Clone)"));
        Assert.Empty(Host.Errors);

        game.Player.Do("tap yuanhunjiemian_close");
        game.Player.Do("tap xiala_fanhui");
        Role.Instance.Zhuanshi = zhuanshi;
    }

    [Fact]
    public void Away60sOrMore_ForegroundShowsTheOfflineBanner_WhoseTapPays_AndUnder60sShowsNone()
    {
        Host.Errors.Clear();
        // The fake server clock is swapped below and restored at the end.
        Func<long> clock = game.Server.Clock;
        // A banner an earlier test's clock left is collected first.
        if (GameFixture.Active("lixian_coin") != null) game.Player.Do("tap lixian_coin");
        // The engine also sends a focus-gained event while the game is in front, as at launch.
        game.Player.Do("foreground");
        // One absence below the threshold (30 s) and one above it (120 s).
        foreach (int away in new[] { 30, 120 })
        {
            int left = GameTime.Instance.GetTime();
            game.Player.Do("background");
            // Whatever leaving sends is answered before the time away passes.
            game.Player.Wait(1f);
            // The server now reports exactly away seconds after leaving.
            game.Server.Clock = () => left + away;
            game.Player.Do("foreground");
            // The game's own time reaching left + away shows the foreground resync has landed.
            game.Until(() => GameTime.Instance.GetTime() >= left + away);
            // 30 gives no banner and 120 gives one, since the test is away > 60.
            Assert.Equal(away > 60, GameFixture.Active("lixian_coin") != null);
        }
        // A second focus-gained event counts the same time away no second time.
        game.Player.Do("foreground");
        game.Player.Wait(1f);
        // Still the 120 s of the last absence, not 240 and not 0.
        Assert.Equal(120, Common.GetdiffTime());
        // 120 s at 1 s or less a monster pays at least 100 of the stage's ordinary monsters' gold.
        BigNumber money = Role.Instance.Money;
        // If getLevelMoney gives G for the current big stage, the tap must bring gold to at least
        // the old gold plus 100 × G.
        BigNumber paid = money + ZhujiemianUI.Instance.mGuanKaPro.getLevelMoney(ZhujiemianUI.Instance.mGuanKaPro.mCurBigGuanKa) * 100f;
        game.Player.Do("tap lixian_coin");
        game.Until(() => Role.Instance.Money >= paid);
        Assert.True(Role.Instance.Money >= paid);
        Assert.Null(GameFixture.Active("lixian_coin"));

        // Away at a boss fight pays what away from an ordinary monster of the stage pays: the
        // boss's share is in the blend already. At stage 50 every monster takes the 1 s cap.
        CheckpointProperty stage = ZhujiemianUI.Instance.mGuanKaPro;
        int big = stage.mCurBigGuanKa, small = stage.mCurSmallGuanKa;
        CheckpointProperty.TYPE state = stage.State;
        // Stage 50 with TYPE_CHONGGUAN is the setting both runs share.
        stage.mCurBigGuanKa = 50;
        stage.State = CheckpointProperty.TYPE.TYPE_CHONGGUAN;
        string[] gains = new string[2];
        for (int i = 0; i < 2; i++)
        {
            // The two runs differ only here: small stage 0, then GuanKaScale.
            stage.mCurSmallGuanKa = i * stage.GuanKaScale;
            // Gold starts at zero, so the string read afterwards is the offline payment alone.
            Role.Instance.Money = new BigNumber(0, 0);
            int left = GameTime.Instance.GetTime();
            game.Player.Do("background");
            game.Server.Clock = () => left + 120;
            game.Player.Do("foreground");
            game.Until(() => GameTime.Instance.GetTime() >= left + 120);
            game.Player.Do("tap lixian_coin");
            // With no target amount to wait for, a fixed 5 s lets the payment land.
            game.Player.Wait(5f);
            gains[i] = Role.Instance.Money.ToString();
        }
        // Both runs must pay the same, compared as BigNumber strings.
        Assert.Equal(gains[0], gains[1]);
        Assert.Empty(Host.Errors);

        // The stage, state, clock and gold are restored for later tests.
        stage.mCurBigGuanKa = big;
        stage.mCurSmallGuanKa = small;
        stage.State = state;
        game.Server.Clock = clock;
        Role.Instance.Money = money;
    }

    [Fact]
    public void EachTabShowsItsRows_BackBringsTheDpsPanel_AndTheToggleShowsAndHidesX10X100()
    {
        Host.Errors.Clear();
        // tabs[i] must show rows[i] and none of the other rows.
        string[] tabs = { "btn_zhujue", "btn_yingxiong", "btn_shenqi", "btn_shangdian" };
        string[] rows = { "role_btn1", "hero_btn", "shenqi_goumai", "shop_btn" };
        for (int i = 0; i < tabs.Length; i++)
        {
            game.Player.Do("tap " + tabs[i]);
            Assert.Null(GameFixture.Active("role_control"));
            // For example, after btn_shenqi (i = 2), only shenqi_goumai is active.
            for (int j = 0; j < rows.Length; j++) Assert.Equal(i == j, GameFixture.Active(rows[j]) != null);
        }
        game.Player.Do("tap btn_zhujue");
        // The toggle's state at entry is recorded, so two taps flip it and then bring it back.
        bool shown = GameFixture.Active("role_btn10") != null;
        foreach (bool show in new[] { !shown, shown })
        {
            game.Player.Do("tap xiala_all");
            Assert.Equal(show, GameFixture.Active("role_btn10") != null);
            Assert.Equal(show, GameFixture.Active("role_btn100") != null);
        }
        // Back hides the xiala panel and shows role_control again.
        game.Player.Do("tap xiala_fanhui");
        Assert.NotNull(GameFixture.Active("role_control"));
        Assert.Null(GameFixture.Active("xiala"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Escape_OnTheMainScreen_Quits_AndTheSaveHoldsTheGoldOfThatMoment()
    {
        Host.Errors.Clear();
        BigNumber money = Role.Instance.Money;
        // An unusual amount shows the save holds this moment's gold and not an older one.
        Role.Instance.Money = new BigNumber(4.321f, 7);
        game.Player.Do("escape");
        Assert.True(Host.QuitRequested);
        string gold = Role.Instance.Money.ToString();
        Hashtable saved = null;
        // The record arrives through the callback, so two steps let the load run before the check.
        Serialize.Instance.GetData("data.data", new CallBack0_Arg1<object>(o => saved = (Hashtable)o));
        Host.Step(Player.Step);
        Host.Step(Player.Step);
        Assert.Equal(gold, Serialize.getBigNumberFromHashtable(saved, "Money").ToString());
        Assert.Empty(Host.Errors);

        // Escape requested a quit, so the game is restarted before the old gold is put back.
        game.Restart();
        Role.Instance.Money = money;
    }
}
