/*
 * Checks what GameFixture recorded while starting the shared game: a splash, a loading bar that
 * filled to 1 and closed, login only after loading, and the login screen's error for an
 * unreachable server.
 */
using UnityEngine;
using Xunit;

[Collection("Game")]
public class StartTests
{
    readonly GameFixture game;
    public StartTests(GameFixture game) { this.game = game; }

    [Fact]
    public void TheStart_GoesFromSplashThroughLoadingAndLogin_ToTheMainScreenWithTheMonstersHp()
    {
        Assert.True(game.SawSplash);
        Assert.Equal(1f, game.LoadingFill);
        Assert.True(game.LoadingGone);
        Assert.True(game.LoginAfterLoading);
        Assert.True(ZhujiemianUI.Instance);
        Assert.Null(GameFixture.Active("LoginUI"));
        // The third label under zhujiemianUI must end in HP.
        Assert.EndsWith("HP", GameFixture.Label("zhujiemianUI", 3));
    }

    [Fact]
    public void AnUnreachableServer_ShowsTheLoginScreensConnectionError()
    {
        Assert.True(game.SawUnreachable);
    }
}
