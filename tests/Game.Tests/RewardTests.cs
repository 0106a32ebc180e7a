/*
 * Claims the game's rewards, VIP welfare, the weekly card, gift packs, artifacts and sign-in,
 * through their rows on the live main screen and checks Role's diamonds, prop stocks and the
 * screens that open. Paid steps go through PaidTopUp, which allows one payment and switches
 * payment back off even on failure. Refused second claims are checked by tapping again and
 * asserting nothing changed. Each fact clears Host.Errors, expects it empty at the end, and
 * restores diamonds, stocks and other state it touched; Shown finds a label by exact text and
 * Stock reads a prop count.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>The rewards (VIP welfare, weekly card, gift packs, artifacts, sign-in) through their rows on the
/// live main screen.</summary>
[Collection("Game")]
public class RewardTests
{
    readonly GameFixture game;
    public RewardTests(GameFixture game) { this.game = game; }

    static GameObject Shown(string text)
    {
        // First active label whose text matches exactly; null means no row shows it.
        return Host.ActiveObjects().Find(g => g.GetComponent<UILabel>() != null && g.GetComponent<UILabel>().text == text);
    }

    /// <summary>
    /// A negative count reads as 0.
    /// </summary>
    static int Stock(int id) { return Math.Max(0, Role.Instance.getmProVarInt(id)); }

    /// <summary>On the open VIP screen, buys the VIP row at that index with a payment this test allows, then closes the screen.</summary>
    void PaidTopUp(int row)
    {
        // Chongzhi before the buy; a change in it marks the top-up as credited.
        int topUp = Role.Instance.Chongzhi;
        try
        {
            // Payment is allowed only inside this try; the finally turns it off even when the wait
            // throws.
            CmBillingAndroid.Instance.Pay(true);
            // Taps the event target bound to the row-th active VipItem.
            game.Tap(Host.ActiveObjects().FindAll(g => g.GetComponent<VipItem>() != null)[row].GetComponent<UIBind>().mEventTarget[0].gameObject);
            game.Until(() => Role.Instance.Chongzhi != topUp);
        }
        finally { CmBillingAndroid.Instance.Pay(false); }
        // Closes the VIP screen once the top-up is in.
        game.Player.Do("tap vipchongzhijiemian_close");
    }

    [Fact]
    public void DailyVipWelfare_AtVip0OpensBecomeVip_AfterAPaidTopUpAddsItsProps_AndASecondClaimTheSameDayIsRefused()
    {
        Host.Errors.Clear();
        int zhuanshi = Role.Instance.Zhuanshi;
        // Stocks 4, 5 and 6 before the claim, used both to compute the gains and to restore them.
        int[] stock = { Stock(4), Stock(5), Stock(6) };
        // At VIP 0 the claim must open chengweiVIPjiemian instead of paying.
        Role.Instance.VipLevel = 0;
        game.Player.Do("tap btn_shangdian");
        GameObject claim = Player.Find("shop_btn@每日福利");
        game.Tap(claim);
        Assert.NotNull(GameFixture.Active("chengweiVIPjiemian(Clone)"));
        game.Player.Do("tap chengweiVIPjiemian_queding");
        PaidTopUp(1);
        Assert.True(Role.Instance.VipLevel > 0);

        game.Tap(claim);
        game.Until(() => GameFixture.Active("fulijiemian(Clone)") != null);
        // One step after the welfare screen opens, before its claim button is tapped.
        game.Player.Wait(Player.Step);
        game.Player.Do("tap fulijiemian_lingqu");
        // As the vipTequan row of the VIP level writes it.
        Func<string> added = () => string.Format("1={0}:2={1}:3={2}", Stock(4) - stock[0], Stock(5) - stock[1], Stock(6) - stock[2]);
        // The mProStr text of the tequan row for the VIP level reached, compared against the gains
        // formatted the same way.
        string fuli = GameConfig.Instance.getTequanVipByID(Role.Instance.VipLevel)["mProStr"];
        Assert.Equal(fuli, added());

        // The server refuses a second claim the same day: the VIP screen opens instead.
        game.Tap(claim);
        game.Until(() => GameFixture.Active("vipchongzhijiemian(Clone)") != null);
        Assert.NotNull(GameFixture.Active("vipchongzhijiemian(Clone)"));
        // The refused claim leaves the stocks where the first one put them.
        Assert.Equal(fuli, added());
        Assert.Empty(Host.Errors);

        game.Player.Do("tap vipchongzhijiemian_close");
        game.Player.Do("tap xiala_fanhui");
        // Writes the three stocks back to props 4, 5 and 6.
        for (int i = 0; i < 3; i++) Role.Instance.setmPropVarInt(i + 4, stock[i]);
        Role.Instance.Zhuanshi = zhuanshi;
    }

    [Fact]
    public void WeeklyCard_WithoutOneOpensTheVipScreen_APaidCardsClaimAdds20Diamonds_AndASecondClaimTheSameDayIsRefused()
    {
        Host.Errors.Clear();
        int zhuanshi = Role.Instance.Zhuanshi;
        game.Player.Do("tap btn_shangdian");
        GameObject claim = Player.Find("shop_btn@周卡");
        game.Tap(claim);
        Assert.NotNull(GameFixture.Active("vipchongzhijiemian(Clone)"));
        PaidTopUp(0);
        // A paid card starts at 7 days; each claim takes one off.
        Assert.Equal(7, Role.Instance.VipGifDays);

        int diamonds = Role.Instance.Zhuanshi;
        game.Tap(claim);
        // VipGifState 1 marks the day's claim as taken.
        game.Until(() => Role.Instance.VipGifState == 1);
        Assert.Equal(diamonds + 20, Role.Instance.Zhuanshi);
        Assert.Equal(6, Role.Instance.VipGifDays);
        game.Tap(claim);
        // Half a second for a refused claim to come back with nothing paid.
        game.Player.Wait(0.5f);
        Assert.Equal(diamonds + 20, Role.Instance.Zhuanshi);
        Assert.Equal(6, Role.Instance.VipGifDays);
        Assert.Empty(Host.Errors);

        game.Player.Do("tap xiala_fanhui");
        Role.Instance.Zhuanshi = zhuanshi;
    }

    [Fact]
    public void AGiftPackClaim_AddsItsPropsToTheStock_AndItsRowIsGone_AlsoAfterASecondStart()
    {
        Host.Errors.Clear();
        // The first prop of type YiyuanLibao; its name finds its shop row.
        string pack = Role.Instance.mProplist.Find(p => p.proptype == Prop.PropType.YiyuanLibao).getName();
        int[] stock = { Stock(4), Stock(5), Stock(6) };
        game.Player.Do("tap btn_shangdian");
        game.Tap(Player.Find("shop_btn@" + pack));
        game.Until(() => GameFixture.Active("fulijiemian(Clone)") != null);
        game.Player.Wait(Player.Step);
        game.Player.Do("tap fulijiemian_lingqu");
        // Its libao: 4:2, 5:2, 6:1.
        Assert.Equal(new[] { stock[0] + 2, stock[1] + 2, stock[2] + 1 }, new[] { Stock(4), Stock(5), Stock(6) });
        Assert.Null(Shown(pack));
        game.Player.Do("tap xiala_fanhui");

        // Restart reloads the game, so the row must stay gone and the stocks stay raised.
        game.Restart();
        game.Player.Do("tap btn_shangdian");
        // Another shop row is still shown, so the missing pack row is not an empty shop.
        Assert.NotNull(Shown("每日福利"));
        Assert.Null(Shown(pack));
        Assert.Equal(new[] { stock[0] + 2, stock[1] + 2, stock[2] + 1 }, new[] { Stock(4), Stock(5), Stock(6) });
        Assert.Empty(Host.Errors);

        game.Player.Do("tap xiala_fanhui");
        for (int i = 0; i < 3; i++) Role.Instance.setmPropVarInt(i + 4, stock[i]);
    }

    [Fact]
    public void Artifacts_ABuyShortOfArtifactMoneyIsRefused_RebirthMoneyBuysOne_ThenItUpgradesAndSmelts()
    {
        Host.Errors.Clear();
        BigNumber money = Role.Instance.Money;
        int level = Role.Instance.Level, zhuanshi = Role.Instance.Zhuanshi, shengwuMoney = Role.Instance.ShengWuMoney;
        int owned = Role.Instance.mShengWu.Count, price = Role.Instance.getNextShengWuMoney();
        // One short of the next artifact's price, so the buy must be refused.
        Role.Instance.ShengWuMoney = price - 1;
        game.Player.Do("tap btn_shenqi");
        game.Player.Do("tap shenqi_goumai");
        // Half a second for the refused buy to settle before counts are checked.
        game.Player.Wait(0.5f);
        Assert.Equal(owned, Role.Instance.mShengWu.Count);
        Assert.Equal(price - 1, Role.Instance.ShengWuMoney);

        // A rebirth pays at least 2 artifact money.
        game.Rebirth();
        game.Player.Wait(2.5f);
        int earned = Role.Instance.ShengWuMoney;
        Assert.True(earned > price);

        // Bought on a device whose culture writes a decimal comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        game.Player.Do("tap btn_shenqi");
        game.Player.Do("tap shenqi_goumai");
        game.Until(() => Role.Instance.mShengWu.Count > owned);
        game.Player.Wait(Player.Step);
        CultureInfo.CurrentCulture = culture;
        // The bought artifact is appended at index owned.
        ShengWu bought = Role.Instance.mShengWu[owned];
        Assert.Equal(earned - price, Role.Instance.ShengWuMoney);
        // Every artifact's first upgrade costs 1 (shengwu column), the next ceil(1 * 1.5) + 1.
        game.Tap(Player.Find("shenqiitem_btn@" + bought.getName()));
        game.Until(() => bought.Level == 2);
        Assert.Equal(earned - price - 1, Role.Instance.ShengWuMoney);
        Assert.Equal(3, bought.getShengWu());

        game.Tap(Player.Find("shenqiitem_icon@" + bought.getName()));
        // Label 9 of the artifact's tips is the smelt's diamond price.
        int smelt = int.Parse(GameFixture.Label("shengqiTIPS(Clone)", 9));
        // The server refuses a smelt of an artifact it does not hold; once it holds it again, a retry goes through.
        game.Ask(SystemInfo.deviceUniqueIdentifier, null, 8016, new ArrayList { 0, bought.ID, 0, 0 });
        game.Player.Do("tap shengqiTIPS_smelt");
        game.Player.Wait(0.5f);
        Assert.Contains(bought, Role.Instance.mShengWu);
        // Request 8021 must answer with the artifact's ID before the retry.
        Assert.Equal(bought.ID, Convert.ToInt32(game.Ask(SystemInfo.deviceUniqueIdentifier, null, 8021, 0)));
        game.Player.Do("tap shengqiTIPS_smelt");
        game.Until(() => !Role.Instance.mShengWu.Contains(bought));
        // Smelting gives back what was paid for it: its price and the upgrade.
        Assert.Equal(earned, Role.Instance.ShengWuMoney);
        // The smelt costs the diamonds the tips label showed.
        Assert.Equal(zhuanshi - smelt, Role.Instance.Zhuanshi);
        Assert.Null(Shown(bought.getName()));
        Assert.Empty(Host.Errors);

        game.Player.Do("tap xiala_fanhui");
        Role.Instance.Level = level;
        Role.Instance.Money = money;
        Role.Instance.ShengWuMoney = shengwuMoney;
        Role.Instance.Zhuanshi = zhuanshi;
    }

    [Fact]
    public void SignIn_Day1PaysItsDiamonds_AndASecondClaimTheSameDayPaysNothing()
    {
        Host.Errors.Clear();
        int zhuanshi = Role.Instance.Zhuanshi, stock = Stock(4);
        game.Player.Do("tap btn_qiandao");
        // Taps the day-1 icon of the sign-in rows.
        game.Tap(Player.Find("lianxudenglujiemian_row_icon@1天"));
        // qiandao day 1: 100-10, ten diamonds.
        Assert.Equal(zhuanshi + 10, Role.Instance.Zhuanshi);
        game.Player.Do("tap lianxujianglibuchang_close");
        game.Player.Do("tap lianxudenglujiemian_close");

        game.Player.Do("tap btn_qiandao");
        // A second day-1 tap and an early day-2 tap must pay neither diamonds nor stock 4.
        game.Tap(Player.Find("lianxudenglujiemian_row_icon@1天"));
        game.Tap(Player.Find("lianxudenglujiemian_row_icon@2天"));
        Assert.Equal(zhuanshi + 10, Role.Instance.Zhuanshi);
        Assert.Equal(stock, Stock(4));
        Assert.Empty(Host.Errors);

        // Restores diamonds; stock 4 is unchanged and needs no restore.
        game.Player.Do("tap lianxudenglujiemian_close");
        Role.Instance.Zhuanshi = zhuanshi;
    }
}
