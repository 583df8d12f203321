/*
 * Exercises the hero's stat logic through xUnit tests. Each test builds a fresh scene with
 * TestScene.Start, or with Scene.Build plus one Engine.Frame when it needs data saved by the
 * previous scene. The tests then drive the stats object through its public calls or through
 * collision messages sent by Scene.Contact. Time advances with Engine.Run, whose optional second
 * argument is the step size. The asserted numbers are worked out by hand from the starting stats,
 * so any change to a stat formula shows up here as a mismatch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroStatsTests
{
    [Fact]
    public void ExpPastMaxLevelsUpWithPointsStatsAndTexts()
    {
        Scene s = TestScene.Start();
        // The asserted values imply a starting cap of 100: 130 fills it and carries 30 into level
        // 2, whose cap is 224.
        s.HS.giveExp(130);

        Assert.Equal(2, s.HS.level);
        Assert.Equal(30, s.HS.exp);
        Assert.Equal(224, s.HS.maxExp);
        // Each level-up grants two stat points, and the up buttons enable while any remain.
        Assert.Equal(2, s.HS.expPoint);
        Assert.Equal(103, s.HS.maxHealth);
        Assert.Equal("2", s.HS.levelCounterInGame.text);
        Assert.Equal("30/224", s.HS.ExpCounterInMenu.text);
        Assert.True(s.HS.upButtons.All(b => b.interactable));
        Assert.NotNull(GameObject.Find("LevelUpText(Clone)"));
        Assert.Single(s.canvas.GetComponent<AudioSource>().played, c => c == s.HC.levelUp);

        // From the level-2 values, one point on stat 3 raises damage from 21 to 23.5, and one on
        // stat 1 raises max health from 103 to 111.
        s.HS.Increase(3);
        s.HS.Increase(1);
        Assert.Equal(23.5f, s.HS.damage);
        Assert.Equal(111, s.HS.maxHealth);
        Assert.Equal(0, s.HS.expPoint);
        Assert.True(s.HS.upButtons.All(b => !b.interactable));
    }

    /// <summary>
    /// Counts how many times the canvas AudioSource has played the given clip, so a sound can be
    /// checked by number and not just by presence.
    /// </summary>
    static int Played(Scene s, AudioClip clip) { return s.canvas.GetComponent<AudioSource>().played.Count(c => c == clip); }

    /// <summary>
    /// Spawns a copy of a damage prefab at a fixed point with no rotation, ready to be passed to
    /// Scene.Contact.
    /// </summary>
    static GameObject Hit(GameObject prefab) { return Object.Instantiate(prefab, new Vector3(3, 1, 0), Quaternion.identity); }

    [Fact]
    public void OneBigGainCarriesOverSeveralLevelsAndAnnouncesOnlyTheLast()
    {
        Scene s = TestScene.Start();
        // 500 crosses two caps: 500 - 100 = 400, then 400 - 224 = 176 left at level 3, with a new
        // cap of 360 and 2 points per level.
        s.HS.giveExp(500);

        Assert.Equal(3, s.HS.level);
        Assert.Equal(176, s.HS.exp);
        Assert.Equal(360, s.HS.maxExp);
        Assert.Equal(4, s.HS.expPoint);
        // Each level adds 3 max health, 2 max stamina, 1 damage, 0.5 runes and 0.75 each to armour
        // and magic armour, from a base of 100, 100, 20, 2, 10 and 10.
        Assert.Equal(new[] { 106f, 104f, 22f, 3f, 11.5f, 11.5f }, new[] { s.HS.maxHealth, s.HS.maxStamina, s.HS.damage, s.HS.runes, s.HS.armor, s.HS.mag });
        Assert.Equal(1, Played(s, s.HC.levelUp));

        // Exactly maxExp levels up to exp 0.
        s.HS.giveExp(184);
        // 176 + 184 = 360 exactly, so the carry-over is zero, and the second level-up sound shows
        // each crossing call announces once.
        Assert.Equal(4, s.HS.level);
        Assert.Equal(0, s.HS.exp);
        Assert.Equal(508, s.HS.maxExp);
        Assert.Equal(2, Played(s, s.HC.levelUp));

        // Passing level 2 shows its help a second later and pauses the game.
        Engine.Run(0.96f);
        // The help appears between 0.96 and 1.02 seconds after the gain.
        Assert.False(s.HS.Level_2_Help.activeSelf);
        Engine.Run(0.06f);
        Assert.True(s.HS.Level_2_Help.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Played(s, s.HC.helpSound));
    }

    [Fact]
    public void EachUpButtonSpendsAPointOnItsStatUntilNoneRemain()
    {
        Scene s = TestScene.Start();
        // 330 = 100 + 224 + 6, so this reaches level 3 with four points, one for each stat spent
        // below.
        s.HS.giveExp(330);
        s.HS.Increase(2);
        s.HS.Increase(4);
        s.HS.Increase(5);
        // After three of the four points are spent, the buttons stay enabled; only the last one
        // disables them.
        Assert.True(s.HS.upButtons.All(b => b.interactable));
        s.HS.Increase(6);

        // Points on stats 2, 4, 5 and 6 add 10 stamina (current and max), 1 rune, 5 armour and 5
        // magic armour.
        Assert.Equal(new[] { 114f, 114f, 4f, 16.5f, 16.5f }, new[] { s.HS.maxStamina, s.HS.stamina, s.HS.runes, s.HS.armor, s.HS.mag });
        // The armour text shows the value rounded, with the percentage of damage it removes in
        // brackets.
        Assert.Equal("16(13%)", s.HS.armorText.text);
        Assert.Equal("0", s.HS.expPointTextInMenu.text);
        Assert.True(s.HS.upButtons.All(b => !b.interactable));
    }

    [Fact]
    public void HealthAndStaminaBarsFollowAndStaminaRefillsAfterItsWait()
    {
        Scene s = TestScene.Start();
        s.HS.healthChange(-30);
        s.HS.staminaChange(-30, true, 0);
        Assert.Equal("70/100", s.HS.healthText.text);
        Assert.Equal(70, s.HS.healthSlider.value);
        Assert.Equal(70, s.HS.staminaSlider.value);

        // No refill happens during the first 0.54 seconds after spending.
        Engine.Run(0.54f);
        Assert.Equal(70, s.HS.stamina);
        Engine.Run(0.16f);
        // The expected value is written as eight 0.02-second steps at a refill rate of 80.06 per
        // second, since refill starts right after the wait.
        Assert.Equal(70 + 8 * 0.02f * 80.06f, s.HS.stamina, 3);
        Engine.Run(0.5f);
        Assert.Equal(100, s.HS.staminaSlider.value);
    }

    [Fact]
    public void StaminaWaitsLongerAfterSpendingOutAndNotWhileRolling()
    {
        Scene s = TestScene.Start();
        // Spending more than is left clamps stamina to 0, and that makes the wait longer than the
        // normal one.
        s.HS.staminaChange(-150, true, 0);
        Assert.Equal(0, s.HS.stamina);
        Engine.Run(0.7f);
        Assert.Equal(0, s.HS.stamina);
        Engine.Run(0.02f);
        // The value 1.6012 is one 0.02 step at 80.06 per second, so refill begins between 0.7 and
        // 0.72 seconds after emptying.
        Assert.Equal(1.6012f, s.HS.stamina, 3);

        s.HS.staminaChange(-10, true, 0);
        s.HC.roll = true;
        // While rolling, stamina stays at 0 for a full second; the 0.7 wait counts only from when
        // the roll ends.
        Engine.Run(1);
        Assert.Equal(0, s.HS.stamina);
        s.HC.roll = false;
        Engine.Run(0.7f);
        Assert.Equal(0, s.HS.stamina);
        Engine.Run(1.26f);
        Assert.Equal(100, s.HS.stamina);
    }

    [Fact]
    public void LowHealthShowsRedScreenWithHeartbeatAndAHitToZeroKills()
    {
        Scene s = TestScene.Start();
        // At 20 health the red screen is on; at 21, after the +1 below, it is off, and so is the
        // heartbeat.
        s.HS.healthChange(-80);
        Assert.True(s.HS.redScreen.activeSelf);
        Assert.Equal(1, s.hero.GetComponent<Animator>().GetFloat("Speed"));
        Engine.Run(0.74f);
        Assert.Equal(0, Played(s, s.HS.heartBeat));
        Engine.Run(0.78f);
        // No beat within 0.74 seconds, two beats by 1.52 seconds.
        Assert.Equal(2, Played(s, s.HS.heartBeat));

        s.HS.healthChange(1);
        Assert.False(s.HS.redScreen.activeSelf);
        Engine.Run(1);
        Assert.Equal(2, Played(s, s.HS.heartBeat));

        // An arrow of 25 through armour 10 takes 22.94 of the 21 left.
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", Hit(s.arrow));
        // The factor 0.9174312 is the armour-10 reduction used throughout these tests, so the
        // arrow lands 22.94 and health goes below zero.
        Assert.Equal(21 - 25 * 0.9174312f, s.HS.health, 3);
        // The text and slider show 0 even though the stored health is negative.
        Assert.Equal("0/100", s.HS.healthText.text);
        Assert.Equal(0, s.HS.healthSlider.value);
        Assert.True(s.HC.Dead);
        Assert.False(s.HC.ControlOn);
        // Death also stops horizontal movement and takes control away.
        Assert.Equal(0, s.hero.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void BuffBarDrainsOverItsTimeAndEndsTheBuff()
    {
        Scene s = TestScene.Start();
        // Buff type 2 adds 10 damage and 3 runes for 4 seconds, and the buff bar drains with that
        // time.
        s.HS.Buff(2, 10, 3, 4);
        Assert.Equal(30, s.HS.damage);
        Assert.Equal(5, s.HS.runes);
        Assert.True(s.BAR.buffObject.activeSelf);
        Assert.Equal("Damage/Runes", s.BAR.buffTextInItems.text);

        Engine.Run(2);
        // Half of the 4 seconds has passed, so the bar is half full.
        Assert.Equal(0.5f, s.BAR.buffDuration.fillAmount, 3);
        Engine.Run(2.02f);
        Assert.False(s.HS.buff);
        // When the buff ends, damage and runes return to the base values of 20 and 2.
        Assert.Equal(20, s.HS.damage);
        Assert.Equal(2, s.HS.runes);
        Assert.False(s.BAR.buffObject.activeSelf);
        Assert.Equal("None", s.BAR.buffTextInItems.text);
    }

    [Fact]
    public void ANewBuffWithdrawsExactlyTheRunningOnesBonus()
    {
        Scene s = TestScene.Start();
        s.HS.Buff(2, 10, 3, 4);
        Engine.Run(2);
        // The new type-3 buff first removes the running buff's +10 damage and +3 runes, then adds
        // 20 armour and magic armour and refills the bar.
        s.HS.Buff(3, 20, 0, 6);
        Assert.Equal(new[] { 20f, 2f, 30f, 30f }, new[] { s.HS.damage, s.HS.runes, s.HS.armor, s.HS.mag });
        Assert.Equal("Armor", s.BAR.buffTextObject.text);
        Assert.Equal(1, s.BAR.buffDuration.fillAmount);

        // The stamina buff halves the wait and doubles the refill.
        s.HS.Buff(1, 2, 0, 5);
        Assert.Equal(10, s.HS.armor);
        Assert.Equal(10, s.HS.mag);
        s.HS.staminaChange(-50, true, 0);
        Engine.Run(0.26f);
        // The halved wait ends between 0.26 and 0.30 seconds after spending.
        Assert.Equal(50, s.HS.stamina);
        Engine.Run(0.04f);
        // Two 0.02 steps at double the 80.06 rate have passed.
        Assert.Equal(50 + 2 * 0.02f * 80.06f * 2, s.HS.stamina, 3);
        Engine.Run(4.72f);
        // The buff ends after its 5 seconds: 0.3 + 4.72 = 5.02.
        Assert.False(s.HS.buffSmn);
        Assert.Equal("None", s.BAR.buffTextInItems.text);
    }

    [Fact]
    public void SpeedBoostStaminaFreezeAndAstralEndAfterTheRuneDuration()
    {
        Scene s = TestScene.Start();
        CanvScript c = s.canv;
        s.HS.staminaChange(-40, true, 0);
        s.HS.BLOODSPEED();
        s.HS.STAMINAFREEZE();
        s.HS.ASTRAL();
        // Poison for 10 seconds with ticks of 10.
        s.HS.debuff(2, 10, 10);
        // The speed boost raises speed from 20 to 35.
        Assert.Equal(35, s.HC.speed);
        Assert.True(c.staminaFreeze.activeSelf);
        Assert.Equal(c.staminaFreezeColor, c.staminaFill.GetComponent<Image>().color);
        Assert.True(s.HS.astralObjects.All(o => o.activeSelf));
        Assert.Equal(1, Played(s, s.HC.iceDeb));
        Assert.Equal(1, Played(s, s.HC.astralSound));

        // Frozen stamina neither drains nor refills; astral skips the poison ticks.
        s.HS.staminaChange(-30, true, 0);
        Engine.Run(4.98f);
        Assert.Equal(35, s.HC.speed);
        // Stamina stayed at 60 despite the -30 call, and health stayed at 100 despite the poison.
        Assert.Equal(60, s.HS.stamina);
        Assert.Equal(100, s.HS.health);

        Engine.Run(0.04f);
        // All three effects end together between 4.98 and 5.02 seconds.
        Assert.Equal(20, s.HC.speed);
        Assert.False(c.staminaFreeze.activeSelf);
        Assert.Equal(c.staminaFreezeColorStart, c.staminaFill.GetComponent<Image>().color);
        Assert.DoesNotContain(s.HS.astralObjects, o => o.activeSelf);
        Engine.Run(0.5f);
        Assert.True(s.HS.stamina > 60);
        // Once astral ends, the poison still running ticks once: 10 through magic armour 10.
        Assert.Equal(100 - 9.174312f, s.HS.health, 3);
    }

    [Fact]
    public void PoisonTicksEveryHalfSecondThroughMagicArmourWithNumberAndSound()
    {
        Scene s = TestScene.Start();
        // The swamp guard's cloud poisons on contact and also deals an immediate 10, reduced by
        // magic armour.
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", Hit(s.swampGuard.GetComponent<SwampGuardCont>().cloud));
        Assert.True(s.HS.poison);
        Assert.Equal("Poison", s.BAR.textInItems.text);
        // Each tick deals 4, reduced by the same armour-10 factor.
        float tick = 4 * 0.9174312f;
        Assert.Equal(100 - 10 * 0.9174312f, s.HS.health, 3);

        Engine.Run(0.5f);
        Assert.Equal(100 - 10 * 0.9174312f - tick, s.HS.health, 3);
        Assert.Equal("-4", GameObject.Find("PoisonText(Clone)").GetComponent<Text>().text);
        Assert.Equal(1, Played(s, s.HC.CyclePoison));

        Engine.Run(2.6f);
        Assert.False(s.HS.poison);
        Assert.False(s.BAR.barObject.activeSelf);
        Assert.Equal("Normal", s.BAR.textInItems.text);
        // One hit plus six ticks have landed by 3.1 seconds, after which the poison ends and the
        // bar hides.
        Assert.Equal(100 - 10 * 0.9174312f - 6 * tick, s.HS.health, 3);
    }

    [Fact]
    public void BurningLowersArmourAndMagicUntilItEndsAndBleedingGoesThroughArmour()
    {
        Scene s = TestScene.Start();
        GameObject fireball = Hit(s.fireMage.GetComponent<FireMageCont>().bigFireball);
        // A chance of 100 makes the fireball always apply its burn.
        fireball.GetComponent<EnemyDamage>().DebuffChance = 100;
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", fireball);
        float hp = s.HS.health;
        // Burning sets both armour values to 0, so the burn tick of 5 lands at full strength.
        Assert.Equal(0, s.HS.armor);
        Assert.Equal(0, s.HS.mag);
        Assert.True(s.HS.burnEffect.activeSelf);

        Engine.Run(0.5f);
        Assert.Equal(hp - 5, s.HS.health, 3);
        Assert.Equal("-5", GameObject.Find("BurningText(Clone)").GetComponent<Text>().text);
        Assert.Equal(1, Played(s, s.HC.CycleBurning));
        Engine.Run(2.6f);
        Assert.False(s.HS.burning);
        // Both armour values come back to 10 when the burn ends.
        Assert.Equal(10, s.HS.armor);
        Assert.Equal(10, s.HS.mag);
        Assert.False(s.HS.burnEffect.activeSelf);

        hp = s.HS.health;
        // These arguments apply debuff type 3, bleeding, for 2 seconds with ticks of 10.
        s.HC.damage(0, true, 0, 0, true, 0, 3, 2, 10);
        Assert.True(s.HS.bleeding);
        Assert.Equal(1, Played(s, s.HC.Bleeding));
        Engine.Run(0.5f);
        Assert.Equal(hp - 10 * 0.9174312f, s.HS.health, 3);
        // The 9.17 bleed tick after armour is shown as -9.
        Assert.Equal("-9", GameObject.Find("DamageText(Clone)").GetComponent<Text>().text);
        Assert.Equal(1, Played(s, s.HC.CycleBleeding));
    }

    [Fact]
    public void ImmunityClearsTheDebuffAndBlocksNewOnesFor35Seconds()
    {
        Scene s = TestScene.Start();
        s.HS.debuff(3, 10, 10);
        // Passing true clears the running debuff and starts 35 seconds of immunity.
        s.HS.DebuffOff(true);
        Assert.False(s.HS.bleeding);
        Assert.True(s.HS.Immunity);
        Assert.Equal("Immunity", s.BAR.textInItems.text);

        s.HS.debuff(2, 10, 10);
        Assert.False(s.HS.poison);
        // Uses 0.1-second steps to cover the long wait, and checks that the immunity is still on
        // just before it ends.
        Engine.Run(34.9f, 0.1f);
        Assert.True(s.HS.Immunity);
        Assert.Equal(100, s.HS.health);
        Engine.Run(0.2f, 0.1f);
        Assert.False(s.HS.Immunity);
        Assert.False(s.BAR.barObject.activeSelf);
        Assert.Equal("Normal", s.BAR.textInItems.text);
        // Once immunity is gone, poison can be applied again.
        s.HS.debuff(2, 10, 10);
        Assert.True(s.HS.poison);
    }

    [Fact]
    public void AFreezeEndsThroughIceDestroyAndResetsTheStatusText()
    {
        Scene s = TestScene.Start();
        GameObject spikes = Hit(s.frostbitten.GetComponent<FrostbittenCont>().SpikeObj);
        // The spikes' linked object is what carries the freezing hit.
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", spikes.GetComponent<LinkToObjects>().Obj_1);
        Assert.True(s.HC.ice);
        Assert.Equal("Frozen", s.BAR.textInItems.text);

        // The freeze lasts between 1.98 and 2.02 seconds, then shatters with the ice effect.
        Engine.Run(1.98f);
        Assert.True(s.HC.ice);
        Engine.Run(0.04f);
        Assert.False(s.HC.ice);
        Assert.False(s.BAR.barObject.activeSelf);
        Assert.Equal("Normal", s.BAR.textInItems.text);
        Assert.NotNull(GameObject.Find("IceDestroyEffect(Clone)"));

        // A freeze during a poison keeps its own time and leaves the poison and its bar running.
        s.HS.debuff(2, 4f, 1);
        Engine.Run(1f);
        // Freeze (type 1) for 1.5 seconds, starting 1 second into a 4-second poison.
        s.HC.damage(0, true, 0, 0, true, 0, 1, 1.5f, 0);
        Engine.Run(1.2f);
        Assert.True(s.HC.ice && s.HS.poison);
        Engine.Run(0.4f);
        // The freeze ends around 2.5 seconds while the poison, due at 4, still runs.
        Assert.True(!s.HC.ice && s.HS.poison && s.BAR.barObject.activeSelf);
    }

    [Fact]
    public void SavedStatsComeBackInANewSceneAtFullHealth()
    {
        Scene s = TestScene.Start();
        s.HS.giveExp(150);
        s.HS.Increase(5);
        s.HS.Buff(2, 10, 3, 4);
        // Stats are saved while a buff is running and health is at 53 of 103.
        s.HS.healthChange(-50);
        s.HS.kills = 7;
        s.HS.saveStats();

        s = Scene.Build();
        Engine.Frame();
        Assert.Equal(2, s.HS.level);
        Assert.Equal(50, s.HS.exp);
        Assert.Equal(224, s.HS.maxExp);
        Assert.Equal(1, s.HS.expPoint);
        // The reload restores level-2 base values plus the armour point (15.75), without the buff
        // and with full health and stamina.
        Assert.Equal(new[] { 103f, 103f, 102f, 21f, 2.5f, 15.75f, 10.75f }, new[] { s.HS.health, s.HS.maxHealth, s.HS.stamina, s.HS.damage, s.HS.runes, s.HS.armor, s.HS.mag });
        Assert.Equal("103/103", s.HS.healthText.text);
        Assert.Equal("50/224", s.HS.ExpCounterInMenu.text);
        Assert.True(s.HS.upButtons.All(b => b.interactable));
        Assert.Equal(7, s.HS.kills);
    }

    [Fact]
    public void PlayTimeCountsOnAndComesBackWithTheEquipSetAndStrongRunes()
    {
        Scene s = TestScene.Start();
        s.HS.hours = 9;
        s.HS.minutes = 59;
        s.HS.seconds = 58;
        s.HS.kills = 3;
        // 9:59:58 plus 2 seconds rolls both minutes and hours over.
        Engine.Run(2.02f);
        s.HS.updateMenu();
        Assert.Equal("10 : 00 : 00", s.HS.timeTextInMenu.text);
        Assert.Equal("3", s.HS.killsTextInMenu.text);
        s.HS.saveTime();
        // Switching from equip set 1 clears isEquip_1.
        s.canv.switchEquip(true);
        s.HS.strongRunesOpen();
        s.HS.saveStats();
        Assert.False(s.HS.isEquip_1);

        s = Scene.Build();
        Engine.Frame();
        Assert.Equal(10, s.HS.hours);
        Assert.False(s.HS.isEquip_1);
        Assert.True(s.HS.strongRunes);
        // No save follows this switch, yet the next scene sees it, so switchEquip stores the
        // choice itself.
        s.canv.switchEquip(true);

        s = Scene.Build();
        Engine.Frame();
        Assert.True(s.HS.isEquip_1);
        Assert.True(s.HS.strongRunes);
    }
}
