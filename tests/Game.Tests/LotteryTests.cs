/*
 * Spins the lottery through its buttons and checks that the result screen shows the prize on the
 * first reel's middle row, its count as X plus the number and its icon sprite, then closes both
 * screens and checks no error was logged.
 */
using UnityEngine;
using Xunit;

/// <summary>The lottery's reels stop and the result screen opens.</summary>
[Collection("Game")]
public class LotteryTests
{
    readonly GameFixture game;
    public LotteryTests(GameFixture game) { this.game = game; }

    [Fact]
    public void ASpin_StopsTheReels_AndOpensTheResultScreenWithThePrizeOnTheFirstReelsMiddleRow()
    {
        Host.Errors.Clear();
        game.Player.Do("tap btn_zhuanpan");
        game.Player.Do("tap zhuanzhuanzhongjiang_zhuandong");
        // A non-empty label 1 on the result screen marks the reels as stopped and the prize
        // written.
        game.Until(() => !string.IsNullOrEmpty(GameFixture.Label("zhuanzhuanzhongjiangjiesuan(Clone)", 1)));
        Assert.NotNull(GameFixture.Active("zhuanzhuanzhongjiangjiesuan(Clone)"));

        // A stopped reel holds the row it landed on at y -100.
        ChoujiangItem shown = null;
        // Scans every row of the first reel; if none sits at -100, shown stays null and the next
        // assert throws.
        foreach (Transform row in GameFixture.Active("zhuanzhuanzhongjiang_reel1").transform)
            if (row.localPosition.y == -100f) shown = row.GetComponent<ChoujiangItem>();
        Assert.Equal("X" + shown.choujiang.getproNum(), GameFixture.Label("zhuanzhuanzhongjiangjiesuan(Clone)", 1));
        Assert.Equal(shown.choujiang.getIcon(), GameFixture.Active("zhuanzhuanzhongjiangjiesuan_icon").GetComponent<UISprite>().spriteName);

        game.Player.Do("tap zhuanzhuanzhongjiangjiesuan_close");
        game.Player.Do("tap zhuanzhuanzhongjiang_close");
        Assert.Null(GameFixture.Active("zhuanzhuanzhongjiang(Clone)"));
        Assert.Empty(Host.Errors);
    }
}
