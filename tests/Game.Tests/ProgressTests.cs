/*
 * Checks progress features of the live game, the boss button, a role skill's price, the
 * double-coins prop, rebirth, achievements and a contest's end, by tapping through the main screen
 * and reading Role, the stage, labels, the server fixture and the save file. Each fact clears
 * Host.Errors, asserts it empty at the end and restores what it changed. Several facts move
 * GameTime or game.Server.Clock forward to end timed effects, and some restart the game to see
 * state reloaded. ActiveChildren counts a GameObject's direct children whose own active flag is
 * set.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The boss button, a role skill's price, the double-coins prop, rebirth, the achievements and a
/// contest's end, each through its job on the live main screen.</summary>
[Collection("Game")]
public class ProgressTests
{
    readonly GameFixture game;
    public ProgressTests(GameFixture game) { this.game = game; }

    static int ActiveChildren(GameObject go)
    {
        int n = 0;
        // Only direct children are counted, and by activeSelf, so a child under an inactive parent
        // still counts.
        foreach (Transform t in go.transform) if (t.gameObject.activeSelf) n++;
        return n;
    }

    [Fact]
    public void TheBossButton_InTheLoopChallengesTheBossUnderItsBanner_AtABossRetreats_AndAtAnOrdinaryStageChangesNothing()
    {
        Host.Errors.Clear();
        CheckpointProperty stage = ZhujiemianUI.Instance.mGuanKaPro;
        int small = stage.mCurSmallGuanKa;
        CheckpointProperty.TYPE state = stage.State;
        // At an ordinary stage of a challenge the button leaves the stage advancing.
        stage.State = CheckpointProperty.TYPE.TYPE_CHONGGUAN;
        // Small stage 1 is an ordinary stage; half a second lets the screen update before the
        // button is tapped.
        stage.mCurSmallGuanKa = 1;
        game.Player.Wait(0.5f);
        game.Tap(GameFixture.Active("topright_tiaozhan"));
        Assert.Equal(CheckpointProperty.TYPE.TYPE_CHONGGUAN, stage.State);
        // GuanKaWin then advancing to small stage 2 shows the tap left the challenge running.
        stage.GuanKaWin();
        Assert.Equal(2, stage.mCurSmallGuanKa);

        // A loss at the boss stage, GuanKaScale, takes the stage out of TYPE_CHONGGUAN; the next
        // tap brings it back.
        stage.mCurSmallGuanKa = stage.GuanKaScale;
        stage.GuanKaLoss();
        game.Player.Wait(1.5f);

        game.Player.Do("tap topright_tiaozhan");
        Assert.Equal(CheckpointProperty.TYPE.TYPE_CHONGGUAN, stage.State);
        game.Player.Wait(0.5f);
        // Half a second after the challenge starts, the boss's name banner must sit at local x
        // -150.
        Assert.Equal(-150f, GameFixture.Active("boss_mingzi_1").transform.localPosition.x);

        // Tapped again while at the boss, the button falls back to TYPE_XUNHUAN.
        game.Player.Do("tap topright_tiaozhan");
        Assert.Equal(CheckpointProperty.TYPE.TYPE_XUNHUAN, stage.State);
        Assert.Empty(Host.Errors);

        stage.mCurSmallGuanKa = small;
        stage.State = state;
        game.Player.Wait(1.5f);
    }

    [Fact]
    public void LevellingARoleSkill_TakesItsPrice()
    {
        Host.Errors.Clear();
        BigNumber money = Role.Instance.Money;
        int roleLevel = Role.Instance.Level;
        // Level raised to at least 5, kept if already higher.
        Role.Instance.Level = Math.Max(roleLevel, 5);
        SkillRole skill = Role.Instance.mSkill.Find(s => s.ID == 11001);
        int level = skill.Level;
        BigNumber price = skill.getMoney();
        // Gold of twice the price, so exactly one price must remain after the buy.
        Role.Instance.Money = price * 2f;
        game.Player.Do("tap btn_zhujue");

        // game.Tap on the row Player.Find locates by the skill's name.
        game.Tap(Player.Find("jineng_btn@" + skill.getName()));
        Assert.Equal(level + 1, skill.Level);
        Assert.Equal(price.ToString(), Role.Instance.Money.ToString());

        // On a device whose culture writes a decimal comma the table's price growth 1.5 reads alike.
        price = skill.getMoney();
        Role.Instance.Money = price * 2f;
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        game.Tap(Player.Find("jineng_btn@" + skill.getName()));
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(level + 2, skill.Level);
        Assert.Equal(price.ToString(), Role.Instance.Money.ToString());
        Assert.Empty(Host.Errors);

        game.Player.Do("tap xiala_fanhui");
        Role.Instance.Money = money;
        Role.Instance.Level = roleLevel;
    }

    [Fact]
    public void TheDoubleCoinsProp_DoublesTheDropUntilItsTimeEnds_ThenCoinsAreSingleAgain()
    {
        Host.Errors.Clear();
        int zhuanshi = Role.Instance.Zhuanshi;
        Role.Instance.Zhuanshi = 1000;
        Prop prop = Role.Instance.mProplist.Find(p => p.getId() == 9);
        game.Player.Do("tap btn_shangdian");

        game.Tap(Player.Find("shop_btn@" + prop.getName()));
        // Waits for the buy to take effect before asserting the doubled drop.
        game.Until(() => Role.Instance.doubleCoin == 2);
        Assert.Equal(2, Role.Instance.doubleCoin);

        // The prop's 300 s pass on the game clock.
        GameTime.Instance.SetTime(GameTime.Instance.GetTime() + (int)prop.Resurgencetime + 1);
        // One step lets the game see the clock jump and end the prop.
        game.Player.Wait(Player.Step);
        Assert.Equal(1, Role.Instance.doubleCoin);
        Assert.False(prop.IsUse);
        Assert.Empty(Host.Errors);

        game.Player.Do("tap xiala_fanhui");
        Role.Instance.Zhuanshi = zhuanshi;
    }

    [Fact]
    public void Rebirth_KeepsTheMainTimer_DpsUserIdAndAutosaveGoOn()
    {
        Host.Errors.Clear();
        BigNumber money = Role.Instance.Money;
        int level = Role.Instance.Level;
        game.Rebirth();
        // Rebirth resets the main character to level 1.
        Assert.Equal(1, Role.Instance.Level);
        // The dialog opened again keeps the connection: the answered request's timeout is gone.
        Role.Instance.Level = 30;
        game.Tap(Player.Find("jineng_btn@蜕变"));
        game.Player.Wait(6f);
        Assert.True(GNetWork.Instance.Connected);
        game.Player.Do("tap tuibianTIPS_no");
        Role.Instance.Level = 1;
        game.Player.Do("tap xiala_fanhui");
        game.Player.Wait(2.5f);

        // One tap must make DPS positive; after 2.1 s with no taps it must read 0 again.
        game.Player.Do("tap panel_dianji");
        game.Until(() => ZhujiemianUI.Instance.getCurDPS() > 0);
        Assert.True(ZhujiemianUI.Instance.getCurDPS() > 0);
        game.Player.Wait(2.1f);
        Assert.Equal("0", ZhujiemianUI.Instance.getCurDPS().ToString());

        // GAME_DATA_PATH must be set; Path.Combine throws on a null path.
        string save = Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_PATH"), "data.data");
        DateTime saved = File.GetLastWriteTimeUtc(save);
        UILabel userId = GameFixture.Active("user_id").GetComponent<UILabel>();
        // The user-id label is blanked so that seeing it filled again proves the game rewrote it
        // during the wait.
        userId.text = "";
        // 61 s of play must both rewrite the label and save the file again with a later write
        // time.
        game.Player.Wait(61f);
        Assert.Equal("用户ID：" + Role.Instance.DBID, userId.text);
        Assert.True(File.GetLastWriteTimeUtc(save) > saved);
        Assert.Empty(Host.Errors);

        Role.Instance.Level = level;
        Role.Instance.Money = money;
    }

    [Fact]
    public void TheHeroTab_FeedsAchievement7_AndReopenedAchievementsRefreshAfterARewardPreview()
    {
        Host.Errors.Clear();
        BigNumber money = Role.Instance.Money;
        game.Player.Do("tap btn_chengjiu");
        GameObject rows = GameFixture.Active("chenjiujiemian1_grid");
        // Row 7 is child index 6 of the achievements grid.
        GameObject row7 = rows.transform.GetChild(6).gameObject;
        game.Tap(row7.transform.FindChild("chenjiujiemian1_row_icon").gameObject);
        // Tapping its icon must fill the reward grid with at least one active row.
        Assert.NotEqual(0, ActiveChildren(GameFixture.Active("chenjiujiemian1_jiangli_grid")));
        game.Player.Do("tap chenjiujiemian1_close");

        Role.Instance.Money = new BigNumber(1f, 9);
        game.Player.Do("tap btn_yingxiong");
        Hero next = Role.Instance.getNextShowHero();
        game.Tap(Player.Find("hero_btn@" + next.getName()));
        game.Player.Wait(0.2f);
        // One hero's attack after 0.2 s must equal what achievement 7 has recorded.
        BigNumber attack = Role.Instance.getAllHeroAttack();
        Assert.True(attack > 0);
        Assert.Equal(attack.ToString(), AchievementData1.Instance.AttackBySeconds.ToString());
        game.Player.Do("tap xiala_fanhui");

        game.Player.Do("tap btn_chengjiu");
        // The row's progress label must start with that attack and a slash.
        Assert.StartsWith(attack + "/", row7.transform.FindChild("chenjiujiemian1_row_progress").GetComponent<UILabel>().text);
        Assert.Empty(Host.Errors);
        game.Player.Do("tap chenjiujiemian1_close");
        Role.Instance.Money = money;
    }

    [Fact]
    public void AContestPast5th_WhileRunningKeepsTheConnection_WhenEndedShowsTheOneBasedRank_AndPaysItsBracket()
    {
        Host.Errors.Clear();
        int zhuanshi = Role.Instance.Zhuanshi;
        // Five others reach further in today's contest than the player.
        for (int i = 1; i <= 5; i++)
            game.Ask("contest" + i, new Hashtable { { "RoleName", "p" + i } }, 8011, 1000 + i);
        game.Ask(SystemInfo.deviceUniqueIdentifier, null, 8011, 1);
        // Restart so the game loads the contest state anew.
        game.Restart();

        // The running contest's screen shows the ranks, and its timeout goes with their reply.
        game.Player.Do("tap btn_bisai");
        game.Player.Wait(6f);
        Assert.Equal("第6名", GameFixture.Label("zhengzaibisaijiemian(Clone)", 6));
        Assert.True(GNetWork.Instance.Connected);
        game.Player.Do("tap zhengzaibisaijiemian_jixu");
        // Moving the server clock a day (86400 s) ahead and restarting ends today's contest.
        Func<long> clock = game.Server.Clock;
        game.Server.Clock = () => clock() + 86400;
        game.Restart();

        game.Player.Do("tap btn_bisai");
        Transform mine = GameFixture.Active("bisailingjiangjiemian_mine").transform;
        Assert.Equal("本次比赛排名：[6ec9f7]6[-]", mine.GetChild(0).GetComponent<UILabel>().text);
        // Child 2 of the player's row shows the 100 diamonds sixth place pays.
        Assert.Equal("100", mine.GetChild(2).GetComponent<UILabel>().text);
        // rank5 is the zero-based slot that shows the sixth place, here the player at stage 1.
        Transform sixth = GameFixture.Active("bisailingjiangjiemian_rank5").transform;
        Assert.Equal("第6名", sixth.GetComponent<UILabel>().text);
        Assert.Equal(Role.Instance.getName(), sixth.GetChild(0).GetComponent<UILabel>().text);
        Assert.Equal("第1关", sixth.GetChild(1).GetComponent<UILabel>().text);
        game.Player.Do("tap bisailingjiangjiemian_yes");
        // The reward is checked only once the claim screen has closed.
        game.Until(() => GameFixture.Active("bisailingjiangjiemian(Clone)") == null);
        Assert.Equal(zhuanshi + 100, Role.Instance.Zhuanshi);
        Assert.Empty(Host.Errors);

        // The clock is put back and the game restarted so later facts see today's contest.
        game.Server.Clock = clock;
        Role.Instance.Zhuanshi = zhuanshi;
        game.Restart();
    }
}
