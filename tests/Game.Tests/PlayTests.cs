/*
 * Plays the shared running game through taps and waits on its main screen, then checks state read
 * straight from Role, the stage's CheckpointProperty and on-screen labels. Each fact clears
 * Host.Errors first and asserts it is still empty near the end, so any error logged during the
 * play fails it. All facts share one live game through GameFixture, so each records the gold,
 * levels, stage fields or settings it changes and writes them back in its last lines; a fact that
 * fails midway skips that restore. Hp reads the monster's hit-point label, Row finds a hero's list
 * row by its name label, and Price sums level prices the way an x10 buy charges them.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Play through taps on the live main screen: the monster and its coins, the instant kill, the main
/// character's and a hero's level buys, a hero's death and revive.</summary>
[Collection("Game")]
public class PlayTests
{
    /// <summary>
    /// The shared fixture: its Until waits on a condition, its Tap taps an object, and its Player
    /// runs scripted commands and timed waits.
    /// </summary>
    readonly GameFixture game;
    public PlayTests(GameFixture game) { this.game = game; }

    /// <summary>
    /// Label index 3 of zhujiemianUI; the facts compare it with "0HP" to tell a killed monster from
    /// a live one.
    /// </summary>
    static string Hp() { return GameFixture.Label("zhujiemianUI", 3); }

    static Transform Row(string name)
    {
        // Finds the active hero_name label whose text is exactly the name and returns its parent,
        // the row that holds hero_dps, hero_btn and hero_btn10; with no such label Find returns
        // null and reading .transform throws.
        return Host.ActiveObjects().Find(g => g.name == "hero_name" && g.GetComponent<UILabel>().text == name).transform.parent;
    }

    /// <summary>What a batch of n levels from this level costs, level by level as the rows' x10 buys them.</summary>
    static BigNumber Price(BaseProperty p, int level, int n)
    {
        // Starts at zero, so n = 0 returns 0.
        BigNumber sum = new BigNumber(0);
        // Each level's price is cut by the NextLevelHeroPrice effect read per mille: an effect of
        // 100 gives the factor 1 - 100/1000 = 0.9, so a level priced 50 adds 45.
        for (int i = 0; i < n; i++) sum = sum + p.getLevelMoney(level + i) * (1 - Role.Instance.getAllEffectProperty().mPro[(int)EffectDataType.NextLevelHeroPrice] / 1000f);
        return sum;
    }

    [Fact]
    public void TapsKillTheMonster_ItsCoinTappedRaisesTheGold_AndTheNextMonsterComes()
    {
        Host.Errors.Clear();
        BigNumber money = Role.Instance.Money;
        CheckpointProperty stage = ZhujiemianUI.Instance.mGuanKaPro;
        GameObject monster = GameFixture.Active("panel_dianji");
        // Waits until the label shows a live monster, since an earlier fact may have left one just
        // killed.
        game.Until(() => Hp() != "0HP");
        // Hit points of twice getAllLevelAttack, so one tap must lower them and a few more taps
        // kill.
        BigNumber hp = Role.Instance.getAllLevelAttack() * 2f;
        stage.mCurMonsterHp = hp;
        // The first tap goes through UICamera directly and its result is asserted, so the drop
        // below hp is checked before any further tap.
        Assert.True(UICamera.Tap(monster));
        Assert.True(stage.mCurMonsterHp < hp);
        for (int i = 0; i < 4 && Hp() != "0HP"; i++) game.Tap(monster);
        Assert.Equal("0HP", Hp());

        // A landed coin is tapped: it flies to the gold label and pays 1 s later, before its own 5 s.
        game.Until(() => Host.ActiveObjects().Exists(g => g.name == "jinbi_hit" && g.transform.parent.localPosition.y == -89f));
        // Same match as the wait above, taken only once the wait has seen such a coin, so Find
        // does not return null here.
        GameObject coin = Host.ActiveObjects().Find(g => g.name == "jinbi_hit" && g.transform.parent.localPosition.y == -89f);
        BigNumber gold = Role.Instance.Money;
        game.Tap(coin);
        // 1.1 s covers the coin's 1 s flight with a tenth of a second to spare.
        game.Player.Wait(1.1f);
        Assert.False(coin.activeInHierarchy);
        Assert.True(Role.Instance.Money > gold);
        // The gold label, index 4, must show the same text as Money.ToString.
        Assert.Equal(Role.Instance.Money.ToString(), GameFixture.Label("zhujiemianUI", 4));
        game.Until(() => Hp() != "0HP");
        Assert.NotEqual("0HP", Hp());
        Assert.Empty(Host.Errors);
        // Only gold is put back; the stage and the monster now shown keep their new state.
        Role.Instance.Money = money;
    }

    [Fact]
    public void TheInstantKillPanel_KillsTheBoss_AndTheStageMovesOn()
    {
        Host.Errors.Clear();
        CheckpointProperty stage = ZhujiemianUI.Instance.mGuanKaPro;
        // Saved so the stage's position and state can be restored after the boss falls.
        int big = stage.mCurBigGuanKa, small = stage.mCurSmallGuanKa;
        CheckpointProperty.TYPE state = stage.State;
        game.Until(() => Hp() != "0HP");
        // Small stage GuanKaScale under TYPE_CHONGGUAN is where this fact expects the boss to
        // stand.
        stage.mCurSmallGuanKa = stage.GuanKaScale;
        stage.State = CheckpointProperty.TYPE.TYPE_CHONGGUAN;
        // A boss no hero could kill.
        stage.mCurMonsterHp = stage.mMaxMonsterHp = new BigNumber(1f, 60);
        // Opens the instant-kill panel and uses it; the panel's clone must be closed afterwards.
        game.Player.Do("tap btn_miaosha");
        game.Player.Do("tap miaoshajiemian_miaosha");
        Assert.Equal("0HP", Hp());
        Assert.Null(GameFixture.Active("miaoshajiemian(Clone)"));
        // The stage moves on only after a delay, so the test waits for the big stage to change
        // before checking it went up by exactly one and the small stage restarted at 0.
        game.Until(() => stage.mCurBigGuanKa != big);
        Assert.Equal(big + 1, stage.mCurBigGuanKa);
        Assert.Equal(0, stage.mCurSmallGuanKa);
        Assert.Empty(Host.Errors);

        // Restores the stage numbers and state; the boss's hit points set above are not restored.
        stage.mCurBigGuanKa = big;
        stage.mCurSmallGuanKa = small;
        stage.State = state;
    }

    [Fact]
    public void TheMainCharacter_X1AndX10TakeTheirPrice_AndWithTooLittleGoldNothingChanges()
    {
        Host.Errors.Clear();
        Role role = Role.Instance;
        BigNumber money = role.Money;
        int level = role.Level;
        // Opens the main character's list and taps xiala_all before role_btn1 and role_btn10 are
        // looked up.
        game.Player.Do("tap btn_zhujue");
        game.Player.Do("tap xiala_all");
        // Example: one = 100, ten = 1200, half = 50 gives gold 1350; x1 leaves 1250, x10 leaves
        // 50, and 50 cannot pay for the next level.
        BigNumber one = role.getNextLevelMoney();
        // ten prices the ten levels after the one x1 buys, starting at level + 1.
        BigNumber ten = Price(role, level + 1, 10), half = one * 0.5f;
        role.Money = one + ten + half;

        Assert.True(UICamera.Tap(GameFixture.Active("role_btn1")));
        Assert.Equal(level + 1, role.Level);
        // Gold is compared through ToString, the same text the gold label shows.
        Assert.Equal((ten + half).ToString(), role.Money.ToString());
        Assert.True(UICamera.Tap(GameFixture.Active("role_btn10")));
        Assert.Equal(level + 11, role.Level);
        Assert.Equal(half.ToString(), role.Money.ToString());
        // Half a level's price: the tap changes nothing.
        Assert.True(UICamera.Tap(GameFixture.Active("role_btn1")));
        Assert.Equal(level + 11, role.Level);
        Assert.Equal(half.ToString(), role.Money.ToString());
        Assert.Empty(Host.Errors);

        // Closes the list the way it was opened, then puts gold and level back.
        game.Player.Do("tap xiala_all");
        game.Player.Do("tap xiala_fanhui");
        role.Money = money;
        role.Level = level;
    }

    [Fact]
    public void TheFirstHeroBuyRecruits_X10Levels_AndAnX10TheGoldCantCoverChangesNothing()
    {
        Host.Errors.Clear();
        BigNumber money = Role.Instance.Money;
        game.Player.Do("tap btn_yingxiong");
        // The hero getNextShowHero names; its row is found through the list's name label.
        Hero next = Role.Instance.getNextShowHero();
        Transform row = Row(next.getName());
        // Before the buy the row shows 0 DPS inside the label's color tags.
        Assert.Equal("[f8fb06]0[-]DPS", row.FindChild("hero_dps").GetComponent<UILabel>().text);
        // Gold of one and a half first levels, so exactly half a level's price must remain after
        // the buy.
        Role.Instance.Money = next.getNextLevelMoney() * 1.5f;
        Assert.True(UICamera.Tap(row.FindChild("hero_btn").gameObject));
        // From here on the fact reads levels and attack from the mHeroList entry with next's ID.
        Hero hero = Role.Instance.mHeroList.Find(h => h.ID == next.ID);
        Assert.Equal(1, hero.Level);
        Assert.Equal((next.getNextLevelMoney() * 0.5f).ToString(), Role.Instance.Money.ToString());
        // One Player.Step lets the row's DPS label update before it is compared.
        game.Player.Wait(Player.Step);
        Assert.True(hero.getAllLevelAttack() > 0);
        Assert.Equal("[f8fb06]" + hero.getAllLevelAttack() + "[-]DPS", row.FindChild("hero_dps").GetComponent<UILabel>().text);

        game.Player.Do("tap xiala_all");
        // Gold is getLevelMoneyFromRange(1, 11); left is that minus Price(hero, 1, 10), the ten
        // discounted levels from 1, which the x10 tap must leave exactly.
        Role.Instance.Money = hero.getLevelMoneyFromRange(1, 11);
        BigNumber left = Role.Instance.Money - Price(hero, 1, 10);
        GameObject x10 = row.FindChild("hero_btn10").gameObject;
        Assert.True(UICamera.Tap(x10));
        Assert.Equal(11, hero.Level);
        Assert.Equal(left.ToString(), Role.Instance.Money.ToString());
        // The second x10 finds gold short of ten more levels and must change neither level nor
        // gold.
        Assert.True(UICamera.Tap(x10));
        Assert.Equal(11, hero.Level);
        Assert.Equal(left.ToString(), Role.Instance.Money.ToString());
        Assert.Empty(Host.Errors);

        // On a device whose culture writes a decimal comma the table's growth 1.07 reads alike.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Only getNextShowHero runs under de-DE, so the hero it builds then is compared by its
        // level 1 to 11 cost with one built under the restored culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Hero german = Role.Instance.getNextShowHero();
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(Role.Instance.getNextShowHero().getLevelMoneyFromRange(1, 11).ToString(), german.getLevelMoneyFromRange(1, 11).ToString());

        game.Player.Do("tap xiala_all");
        game.Player.Do("tap xiala_fanhui");
        Role.Instance.Money = money;
    }

    [Fact]
    public void AHeroTheBossRollKills_ShowsTheRevivePopup_WhoseReviveTakesDiamonds_AndTheHeroHitsAgain_AndARunOutPopupReturnsItsRows()
    {
        Host.Errors.Clear();
        // Diamonds and the notice setting are saved to be put back at the end.
        int zhuanshi = Role.Instance.Zhuanshi;
        // The revive notice is a setting; a fresh save reads it as off.
        bool notice = Common.isShowFuhuoHero;
        Common.isShowFuhuoHero = true;
        // With no recruited hero nothing could die, so one is bought with ample gold and gold is
        // restored right after.
        if (Role.Instance.mHeroList.Count == 0)
        {
            BigNumber money = Role.Instance.Money;
            Role.Instance.Money = new BigNumber(1f, 12);
            game.Player.Do("tap btn_yingxiong");
            game.Player.Do("tap hero_btn");
            game.Player.Do("tap xiala_fanhui");
            Role.Instance.Money = money;
        }
        CheckpointProperty stage = ZhujiemianUI.Instance.mGuanKaPro;
        int small = stage.mCurSmallGuanKa;
        CheckpointProperty.TYPE state = stage.State;
        // The roll's chance grows with the small stage: this far on, the roll at the boss's first second kills.
        stage.mCurSmallGuanKa = 100000;
        stage.State = CheckpointProperty.TYPE.TYPE_CHONGGUAN;
        game.Player.Wait(Player.Step);
        // Peek reads the first dead hero and leaves it in the queue.
        Hero hero = Role.Instance.mDieHeroQueue.Peek();
        Assert.True(hero.IsDead);
        // A dead hero contributes no attack.
        Assert.False(hero.getAllLevelAttack() > 0);

        // The next monster brings the popup.
        stage.mCurSmallGuanKa = small;
        stage.State = state;
        game.Player.Wait(Player.Step);
        Assert.Contains(hero.getName(), GameFixture.Active("yingxiongfuhuoTIPS_text").GetComponent<UILabel>().text);
        // 1000 diamonds to pay the revive; its price is read before the tap so the drop can be
        // checked exactly.
        Role.Instance.Zhuanshi = 1000;
        int price = hero.GetFuhuoHerozuanshi();
        Assert.True(UICamera.Tap(GameFixture.Active("yingxiongfuhuoTIPS_fuhuo")));
        Assert.Equal(1000 - price, Role.Instance.Zhuanshi);
        Assert.False(hero.IsDead);
        Assert.True(hero.getAllLevelAttack() > 0);
        // After 0.1 s the notice must be gone and the revive screen open in its place.
        game.Player.Wait(0.1f);
        Assert.Null(GameFixture.Active("yingxiongfuhuoTIPS(Clone)"));
        Assert.NotNull(GameFixture.Active("yingxiongfuhuojiemian(Clone)"));
        game.Player.Do("tap yingxiongfuhuojiemian_queding");
        Assert.Null(GameFixture.Active("yingxiongfuhuojiemian(Clone)"));

        // A popup whose countdown runs out returns its loss rows to the pool as it closes.
        stage.mCurSmallGuanKa = 100000;
        stage.State = CheckpointProperty.TYPE.TYPE_CHONGGUAN;
        game.Player.Wait(Player.Step);
        Hero dead = Role.Instance.mDieHeroQueue.Peek();
        stage.mCurSmallGuanKa = small;
        stage.State = state;
        game.Player.Wait(Player.Step);
        Transform grid = GameFixture.Active("yingxiongfuhuoTIPS_grid").transform;
        // Counts grid children whose own active flag is set; rows returned to the pool count as
        // inactive.
        Func<int> rows = () => grid.Cast<Transform>().Count(t => t.gameObject.activeSelf);
        Assert.NotEqual(0, rows());
        // Jumps the game clock 1 s past the dead hero's Resurgencetime, so the countdown has run
        // out during the next 1.1 s of play.
        GameTime.Instance.SetTime(GameTime.Instance.GetTime() + (int)dead.Resurgencetime + 1);
        game.Player.Wait(1.1f);
        Assert.False(dead.IsDead);
        Assert.False(grid.gameObject.activeInHierarchy);
        Assert.Equal(0, rows());
        game.Player.Do("tap yingxiongfuhuojiemian_queding");
        Assert.Empty(Host.Errors);
        // Puts diamonds and the notice setting back; the stage was restored above.
        Role.Instance.Zhuanshi = zhuanshi;
        Common.isShowFuhuoHero = notice;
    }
}
