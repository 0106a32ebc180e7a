/*
 * Drives the Player's scripted "tap", "hold" and "type" commands against the game's shop, main and
 * settings screens, then checks the effect in Role, the stage and open screens. Like the other
 * game facts, each clears Host.Errors first, expects it empty at the end and puts back the state
 * it changed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The Player's row taps, held button and typing, through the game's own screens.</summary>
[Collection("Game")]
public class PlayerTests
{
    readonly GameFixture game;
    public PlayerTests(GameFixture game) { this.game = game; }

    [Fact]
    public void AutoClick_BoughtFromItsOwnShopRow_HurtsTheMonsterWhileTheButtonIsHeld_AndStopsOnRelease()
    {
        Host.Errors.Clear();
        int zhuanshi = Role.Instance.Zhuanshi;
        Role.Instance.Zhuanshi = 1000;
        // Prop 6 is the shop prop whose buy turns on Role.autoOnClick.
        Prop prop = Role.Instance.mProplist.Find(p => p.getId() == 6);
        game.Player.Do("tap btn_shangdian");
        game.Player.Do("tap shop_btn@" + prop.getName());
        game.Until(() => Role.Instance.autoOnClick);
        game.Player.Do("tap xiala_fanhui");

        // No heroes, so only the held button can hurt the monster.
        List<Hero> heroes = Role.Instance.mHeroList;
        Role.Instance.mHeroList = new List<Hero>();
        game.Until(() => GameFixture.Label("zhujiemianUI", 3) != "0HP");
        CheckpointProperty stage = ZhujiemianUI.Instance.mGuanKaPro;
        BigNumber hp = stage.mCurMonsterHp;
        // A hundred times getAllLevelAttack, so half a second of holding hurts the monster without
        // killing it.
        stage.mCurMonsterHp = Role.Instance.getAllLevelAttack() * 100f;
        BigNumber full = stage.mCurMonsterHp;
        game.Player.Do("hold 0.5");
        Assert.True(stage.mCurMonsterHp < full);
        BigNumber held = stage.mCurMonsterHp;
        game.Player.Wait(1f);
        // A second after release the hit points must not have moved.
        Assert.Equal(held.ToString(), stage.mCurMonsterHp.ToString());
        Assert.Empty(Host.Errors);

        Role.Instance.mHeroList = heroes;
        stage.mCurMonsterHp = hp;
        // Jumps the game clock past the prop's Resurgencetime so its effect has ended before the
        // next fact.
        GameTime.Instance.SetTime(GameTime.Instance.GetTime() + (int)prop.Resurgencetime + 1);
        game.Player.Wait(Player.Step);
        Role.Instance.Zhuanshi = zhuanshi;
    }

    [Fact]
    public void TheGiftCode_411OpensTheSuccessScreen_AWrongOrEmptyCodeDoesNot()
    {
        Host.Errors.Clear();
        game.Player.Do("tap btn_shezhi");
        game.Player.Do("tap shezhiUI_libao");
        game.Player.Do("tap duihuanlibao_queding");
        // The first confirm above went with an empty code; now the wrong code 412 is typed.
        game.Player.Do("type duihuanlibao_code 412");
        game.Player.Do("tap duihuanlibao_queding");
        Assert.Null(GameFixture.Active("libaoduihuanchenggongjiemian(Clone)"));
        Assert.NotNull(GameFixture.Active("duihuanlibao(Clone)"));

        game.Player.Do("type duihuanlibao_code 411");
        game.Player.Do("tap duihuanlibao_queding");
        Assert.NotNull(GameFixture.Active("libaoduihuanchenggongjiemian(Clone)"));
        Assert.Null(GameFixture.Active("duihuanlibao(Clone)"));
        Assert.Empty(Host.Errors);

        game.Player.Do("tap libaoduihuanchenggongjiemian_close");
        game.Player.Do("tap shezhiUI_close");
    }
}
