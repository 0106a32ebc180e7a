/*
 * Drives the running game through GameFixture taps and frame waits to check three combat rules: a
 * hero skill and bought artifacts scale the hero's attack and level price by their per-mille
 * values, a chest's skill card holds the matching role skill until its time runs out, and a
 * monster already at 0HP takes no tap damage. Each test clears Host.Errors first and asserts it
 * empty at the end, so any exception logged by game code fails it. Role.Instance is one shared
 * singleton, so money, artifact currency, skill level and cooldown are saved and put back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Hero skill and artifact bonuses, the chest's skill card and a dying monster, through the game's own
/// code on the main screen.</summary>
[Collection("Game")]
public class CombatTests
{
    readonly GameFixture game;
    public CombatTests(GameFixture game) { this.game = game; }

    /// <summary>The role's bonus to hero attack from its slots (per mille): ChongFeng raised by
    /// ChongFengHuiChen, RelicAttack, PlayerAttackInt.</summary>
    static float RoleBonus(List<int> p)
    {
        // Multiplies the four per-mille slots; ChongFengHuiChen scales only ChongFeng's share.
        // ChongFeng 200 with ChongFengHuiChen 500 and the rest 0 gives 1 + 0.2 × 1.5 = 1.3.
        return (1 + p[(int)EffectDataType.ChongFeng] / 1000f * (1 + p[(int)EffectDataType.ChongFengHuiChen] / 1000f))
            * (1 + p[(int)EffectDataType.RelicAttack] / 1000f) * (1 + p[(int)EffectDataType.PlayerAttackInt] / 1000f);
    }

    [Fact]
    public void AHeroSkillAndArtifacts_MoveTheHerosAttackAndPrice_ByTheirTablesPerMille()
    {
        // Drops exceptions logged by earlier tests, so the closing Assert.Empty sees only this
        // test's.
        Host.Errors.Clear();
        BigNumber money = Role.Instance.Money;
        int shengwuMoney = Role.Instance.ShengWuMoney;
        // A large balance so every recruit and level-up below is affordable; the saved value is
        // restored at the end.
        Role.Instance.Money = new BigNumber(1f, 12);
        game.Player.Do("tap btn_yingxiong");
        // Finds the hero's row by its name label and climbs to the row, whose buttons are then
        // found by child name; Find throws if the label is absent.
        Transform row = Host.ActiveObjects().Find(g => g.name == "hero_name" && g.GetComponent<UILabel>().text == "剑士").transform.parent;
        // Recruits only when no hero exists yet, since an earlier test may already have done it.
        if (Role.Instance.mHeroList.Count == 0) game.Tap(row.FindChild("hero_btn").gameObject);
        Hero hero = Role.Instance.mHeroList.Find(h => h.ID == 1);
        Assert.Equal(0, hero.mSkill[0].Level);
        // Hero 1 (CD 1) past level 200, so its numbers are large enough to keep BigNumber's rounding small.
        game.Player.Do("tap xiala_all");
        game.Tap(row.FindChild("hero_btn100").gameObject);
        game.Tap(row.FindChild("hero_btn100").gameObject);
        // Copied, so later changes to the role's effect list can't alter the before values.
        List<int> before = new List<int>(Role.Instance.getAllEffectProperty().mPro);
        // Total attack over level-only attack isolates the bonus multiplier from levelling, so it
        // can be compared across level changes.
        float attackFactor = hero.getAllLevelAttack() / hero.getAllLevelAttack(hero.Level);

        // Skill 101 "2=500": CrorAttack, +500 per mille.
        game.Tap(row.FindChild("hero_btn").gameObject);
        game.Player.Wait(0.1f);
        Assert.Equal(1, hero.mSkill[0].Level);
        // Skill 101 adds 500 per mille, so a ratio of 1.2 must become 1.8, checked to two
        // decimals.
        Assert.Equal(attackFactor * 1.5f, hero.getAllLevelAttack() / hero.getAllLevelAttack(hero.Level), 2);

        // Artifacts from the server in table order up to 7 "32=100,15=50": ChongFeng +100 each, NextLevelHeroPrice 50.
        Role.Instance.ShengWuMoney = 100000;
        game.Player.Do("tap btn_shenqi");
        // Buys until artifact 7 is owned, at most eight times; each round waits for the list to
        // grow so buys don't overlap.
        for (int i = 0; i < 8 && Role.Instance.mShengWu.Find(s => s.ID == 7) == null; i++)
        {
            int count = Role.Instance.mShengWu.Count;
            game.Player.Do("tap shenqi_goumai");
            game.Until(() => Role.Instance.mShengWu.Count > count);
        }
        // Levelling on gives the hero the new role sum (right after a buy Role.DataChange still
        // hands it the old one).
        game.Player.Do("tap btn_yingxiong");
        // Levelling by ten makes the hero pick up the new role sum.
        game.Tap(row.FindChild("hero_btn10").gameObject);
        game.Player.Wait(0.1f);
        List<int> after = Role.Instance.getAllEffectProperty().mPro;
        Assert.Equal(50, after[(int)EffectDataType.NextLevelHeroPrice] - before[(int)EffectDataType.NextLevelHeroPrice]);
        // Expected ratio is the skill's 1.5 scaled by the change in role bonus: ChongFeng going 0
        // to 300 with the rest unchanged gives 1.5 × 1.3 = 1.95.
        Assert.Equal(attackFactor * 1.5f * RoleBonus(after) / RoleBonus(before), hero.getAllLevelAttack() / hero.getAllLevelAttack(hero.Level), 2);
        // The discount is per mille off the base price: NextLevelHeroPrice 50 makes the next level
        // cost 0.95 of it, checked to three decimals.
        Assert.Equal(1 - after[(int)EffectDataType.NextLevelHeroPrice] / 1000f, hero.getNextLevelMoney() / hero.getLevelMoney(hero.Level), 3);
        Assert.Empty(Host.Errors);

        // Closes the hero list and returns before restoring the balances.
        game.Player.Do("tap xiala_all");
        game.Player.Do("tap xiala_fanhui");
        Role.Instance.Money = money;
        Role.Instance.ShengWuMoney = shengwuMoney;
    }

    [Fact]
    public void AChestSkillCard_HoldsItsRoleSkillUntilItsTimeEnds_ThenTheSkillFiresAgain()
    {
        Host.Errors.Clear();
        SkillRole skill = Role.Instance.mSkill.Find(s => s.ID == 11003);
        int level = skill.Level;
        // An unlearned skill gets level 1 so it can be used; Reset at the end undoes this.
        if (level == 0) skill.Level = 1;
        // Clears the cooldown so a later tap can fire the skill.
        skill.ReSetRunCd();
        game.Player.Wait(Player.Step);
        // A card for the same skill row and level, which ShenfuUI then offers for use.
        SkillRole card = new SkillRole(GameConfig.Instance.getRoleSkillbyId(skill.ID), skill.Level);
        MainUIGameObjectManage.Instance.ShowUI<ShenfuUI>(ShenfuUI.uiname).Init(card);
        game.Player.Wait(Player.Step);
        game.Player.Do("tap shenfujiemian_use");
        // Using the card puts this skill into the chest's held state.
        Assert.True(BaoxiangStateItem.Instance.IsUserCurrentSkill(skill));
        Assert.Equal(skill.getName(), GameFixture.Active("state_skill_label").GetComponent<UILabel>().text);

        BigNumber used = AchievementData1.Instance.UseSkillCount;
        game.Tap(GameFixture.Active("roleskill3_icon"));
        // While the card holds the skill, tapping its icon neither starts it nor counts a use;
        // BigNumbers are compared through ToString.
        Assert.Equal(0f, skill.getRunTime());
        Assert.Equal(used.ToString(), AchievementData1.Instance.UseSkillCount.ToString());

        // The card's own time plus a 0.2 s margin.
        game.Player.Wait(card.getTime() + 0.2f);
        Assert.False(BaoxiangStateItem.Instance.IsUserCurrentSkill(skill));
        Assert.Null(GameFixture.Active("state_skill_label"));
        game.Tap(GameFixture.Active("roleskill3_icon"));
        Assert.True(skill.getRunTime() > 0);
        // After the hold ends the same tap fires the skill and the use count rises by exactly one.
        Assert.Equal((used + new BigNumber(1f, 0)).ToString(), AchievementData1.Instance.UseSkillCount.ToString());
        Assert.Empty(Host.Errors);

        // Lets the fired skill finish, then clears its cooldown for later tests.
        game.Player.Wait(skill.getTime() + 0.2f);
        skill.ReSetRunCd();
        if (level == 0) skill.Reset();
    }

    [Fact]
    public void ADyingMonster_TakesNoTapDamage()
    {
        Host.Errors.Clear();
        // Waits for a living monster; label 3 of the main screen shows its HP.
        game.Until(() => GameFixture.Label("zhujiemianUI", 3) != "0HP");
        GameObject monster = GameFixture.Active("panel_dianji");
        CheckpointProperty stage = ZhujiemianUI.Instance.mGuanKaPro;
        // HP equal to the role's tap attack, so one tap must bring it to 0HP.
        stage.mCurMonsterHp = Role.Instance.getAllLevelAttack();
        Assert.True(UICamera.Tap(monster));
        Assert.Equal("0HP", GameFixture.Label("zhujiemianUI", 3));

        // Next frame the monster plays its death; a tap is taken but hits nothing.
        game.Player.Wait(Player.Step);
        // Twice the attack, so a tap that did damage would change the HP shown below.
        BigNumber hp = Role.Instance.getAllLevelAttack() * 2f;
        stage.mCurMonsterHp = hp;
        BigNumber taps = AchievementData1.Instance.OnclickCount;
        Assert.True(UICamera.Tap(monster));
        // The tap is still counted in OnclickCount, but the HP stays as set.
        Assert.Equal((taps + new BigNumber(1f, 0)).ToString(), AchievementData1.Instance.OnclickCount.ToString());
        Assert.Equal(hp.ToString(), stage.mCurMonsterHp.ToString());
        Assert.Empty(Host.Errors);
        // Gives the death and the next monster time to play out before other tests.
        game.Player.Wait(2f);
    }
}
