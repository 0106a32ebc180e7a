/*
 * Sends requests through GNetWork with per-request callbacks and checks that each reply reaches
 * its own callback, that messages queued while disconnected go out once each after the reconnect,
 * and that a VIP top-up credits Chongzhi only when CmBillingAndroid is told to pay. Waits use
 * game.Until, which runs frames until the condition holds.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class NetTests
{
    readonly GameFixture game;
    public NetTests(GameFixture game) { this.game = game; }

    [Fact]
    public void ARequestsReply_IsRoutedToItsOwnCallback()
    {
        // One variable per callback, so a reply delivered to the wrong callback would fill the
        // wrong one.
        object first = null, second = null, third = null;
        GNetWork.Instance.sendMsg(8017, 1, new CallBack0_Arg2<object, int>((m, id) => first = m));
        GNetWork.Instance.sendMsg(8020, Role.Instance.mServerVar, new CallBack0_Arg2<object, int>((m, id) => second = m));
        // A small negative number packs too (a top-up of billing id "0" sends -1).
        GNetWork.Instance.sendMsg(8017, -1, new CallBack0_Arg2<object, int>((m, id) => third = m));
        // Waits for all three, so replies may arrive in any order.
        game.Until(() => first != null && second != null && third != null);

        // The 8017 reply must read as a Unix time in seconds within the last minute.
        Assert.InRange(Convert.ToInt64(first), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        Assert.IsType<bool>(second);
        Assert.NotNull(third);
    }

    [Fact]
    public void MessagesSentWhileDisconnected_GoOutOnceEach_AfterTheReconnect()
    {
        // A timed-out request drops the link this way, and the next requests wait for the reconnect.
        int first = 0, second = 0;
        // Drops the link before sending, so both messages are queued.
        GNetWork.Instance.DisConnect();
        GNetWork.Instance.sendMsg(8017, 1, new CallBack0_Arg2<object, int>((m, id) => first++));
        GNetWork.Instance.sendMsg(8017, 1, new CallBack0_Arg2<object, int>((m, id) => second++));
        // Both callbacks must run once the link comes back.
        game.Until(() => first + second == 2);

        // A later reconnect's type 0 answer sends neither again.
        object later = null;
        GNetWork.Instance.DisConnect();
        GNetWork.Instance.ReConnect();
        // Waits for the identity check after reconnecting before sending again.
        game.Until(() => GNetWork.Instance.bCheckIdentity);
        GNetWork.Instance.sendMsg(8017, 1, new CallBack0_Arg2<object, int>((m, id) => later = m));
        game.Until(() => later != null);

        Assert.NotNull(later);
        // Neither queued message was answered a second time by the later reconnect.
        Assert.Equal((1, 1), (first, second));
    }
}

[Collection("Game")]
public class BillingTests
{
    readonly GameFixture game;
    public BillingTests(GameFixture game) { this.game = game; }

    [Fact]
    public void AVipTopUp_EndsUnpaid_AndOnlyAPaymentTheTestAllowsSends8019AndCreditsTheReply()
    {
        game.Player.Do("tap btn_vip");
        // The second VipItem's first event target is its buy button; the index throws if fewer
        // than two items show.
        GameObject buy = Host.ActiveObjects().FindAll(g => g.GetComponent<VipItem>() != null)[1]
            .GetComponent<UIBind>().mEventTarget[0].gameObject;
        int diamonds = Role.Instance.Zhuanshi, topUp = Role.Instance.Chongzhi;

        UICamera.Tap(buy);
        game.Player.Wait(0.5f);
        // With payment not allowed, the tap leaves diamonds and top-up unchanged.
        Assert.Equal(diamonds, Role.Instance.Zhuanshi);
        Assert.Equal(topUp, Role.Instance.Chongzhi);

        try
        {
            // Allows the next payment; the finally block switches it off again so later tests stay
            // unpaid.
            CmBillingAndroid.Instance.Pay(true);
            UICamera.Tap(buy);
            game.Until(() => Role.Instance.Chongzhi != topUp);
            // The second item adds 6 to the top-up total once the 8019 reply is credited.
            Assert.Equal(topUp + 6, Role.Instance.Chongzhi);
            Assert.NotEqual(diamonds, Role.Instance.Zhuanshi);
        }
        finally
        {
            CmBillingAndroid.Instance.Pay(false);
            game.Player.Do("tap vipchongzhijiemian_close");
        }
    }
}
