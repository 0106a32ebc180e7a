/*
 * Checks NGUI taps as the game wires them: the settings music button flips its label,
 * MusicManager's setting and the main screen's AudioSource together; a dropped chest ignores taps
 * until its drop tween ends, then opens, counts one opening and removes itself; and a sprite past
 * its twelve seconds opens no chest. Each test clears Host.Errors and asserts it empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The NGUI wiring as the game's own classes use it: UIBase hooks a view's mEventTarget taps to
/// the panel's mEventFun handlers, and a tween reaching its end lets the game's handler run.
/// </summary>
[Collection("Game")]
public class NguiTests
{
    readonly GameFixture game;
    public NguiTests(GameFixture game) { this.game = game; }

    [Fact]
    public void ASettingsTap_RunsItsWiredHandler_FlippingTheMusicLabelAndTheMusicSetting()
    {
        Host.Errors.Clear();
        game.Player.Do("tap btn_shezhi");
        GameObject panel = GameFixture.Active("shezhiUI(Clone)");
        UILabel music = panel.GetComponent<UIBind>().getUI<UILabel>(0);
        AudioSource audio = ZhujiemianUI.Instance.GetComponent<AudioSource>();
        // Two flips bring the music setting back to where it started.
        for (int i = 0; i < 2; i++)
        {
            string was = music.text;
            game.Player.Do("tap shezhiUI_music_btn");
            // The label swaps between its two texts on each tap.
            Assert.Equal(was == "开" ? "关" : "开", music.text);
            Assert.Equal(music.text == "开", MusicManager.Instance.Isopenmusic);
            // The AudioSource's enabled flag follows the setting.
            Assert.Equal(MusicManager.Instance.Isopenmusic, audio.enabled);
        }
        game.Player.Do("tap shezhiUI_close");
        Assert.False(panel.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AChest_OpensOnlyOnceItsDropTweenHasEnded_AndRemovesItselfASecondLater()
    {
        Host.Errors.Clear();
        // ShowBaoxiang adds the chest as the main screen's last child, which the next lines pick
        // up.
        ZhujiemianUI.Instance.ShowBaoxiang(new Vector3(40f, 400f, 0f));
        Transform main = ZhujiemianUI.Instance.transform;
        GameObject chest = main.GetChild(main.childCount - 1).gameObject;
        UIBind bind = chest.GetComponent<UIBind>();
        // Expected count is taken before any tap, one more than now.
        string opened = (AchievementData1.Instance.OpenBiaoxiangCount + new BigNumber(1f, 0)).ToString();
        game.Player.Wait(Player.Step);

        UICamera.Tap(chest);
        // A tap during the drop leaves the closed sprite shown.
        Assert.True(bind.getUI<UISprite>(0).enabled);
        // y 15 is where the drop tween ends.
        game.Until(() => chest.transform.localPosition.y == 15f);
        UICamera.Tap(chest);
        Assert.False(bind.getUI<UISprite>(0).enabled);
        Assert.True(bind.getUI<UISprite>(1).enabled);
        Assert.Equal(opened, AchievementData1.Instance.OpenBiaoxiangCount.ToString());

        game.Player.Wait(1.1f);
        // A destroyed Unity object compares as false.
        Assert.False(chest);
        Assert.Empty(Host.Errors);
        // A skill reward may offer the skill card; put it away.
        GameObject card = GameFixture.Active("shenfujiemian_close");
        if (card != null) UICamera.Tap(card);
    }

    [Fact]
    public void ASpriteLeavingAfterItsTwelveSeconds_OpensNoChestWhenTappedOnItsWayOut()
    {
        Host.Errors.Clear();
        GameObject sprite = null;
        // The sprite timer's cooldown is at most 120 s.
        for (int i = 0; i < 500 && sprite == null; i++)
        {
            game.Player.Wait(0.25f);
            sprite = GameFixture.Active("jingling_template(Clone)");
        }
        int chests = Host.ActiveObjects().Count(g => g.GetComponent<BaoxiangItem>() != null);
        // Just past the sprite's twelve seconds, so it is on its way out when tapped.
        game.Player.Wait(12.2f);
        Assert.True(UICamera.Tap(sprite));
        game.Player.Wait(Player.Step);
        // Tap is accepted, yet the chest count is unchanged.
        Assert.Equal(chests, Host.ActiveObjects().Count(g => g.GetComponent<BaoxiangItem>() != null));
        game.Player.Wait(1f);
        Assert.False(sprite);
        Assert.Empty(Host.Errors);
    }
}
