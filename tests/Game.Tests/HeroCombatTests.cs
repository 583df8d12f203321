/*
 * Checks the hero's side of combat: hits taken from enemy damage boxes and missiles, landing and
 * footsteps, spell casting with its cooldown slots, and the hero's own missiles striking enemies.
 * Tests build a scene with TestScene.Start and feed trigger contacts through Scene.Contact to the
 * hero's DamageTaken, ground check and steps objects or to enemies. They advance time with
 * Engine.Frame and Engine.Run. The Hit helper restores full health and clears the stagger flags
 * before each contact, so every call measures one hit alone. Last reads the name of the newest
 * clip on the canvas AudioSource for the sound checks.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class HeroCombatTests
{
    /// <summary>
    /// Throws if nothing has been played yet; yields null when the last entry is a null clip.
    /// </summary>
    static string Last(Scene s) { return s.canvas.GetComponent<AudioSource>().played.Last()?.name; }

    //-------------------------------6. УДАР ПО ГЕРОЮ---------------------------------
    [Fact]
    public void ArrowHurtsPushesStaggersAndAHitLandsAgainAfterTheCooldown()
    {
        Scene s = TestScene.Start();
        // The shot message makes the archer spawn an Arrow clone, which is then brought into the
        // hero's damage trigger.
        s.archer.SendMessage("ATTACK_1_SHOT");
        GameObject box = GameObject.Find("ArcherHit");
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", GameObject.Find("Arrow(Clone)"));

        // An arrow hit leaves 77.06 health, pushes the hero to (-20, 10), sets the dm animator
        // float to 1 and starts the stagger.
        Assert.Equal(77.06f, s.HS.health, 2);
        Assert.Equal(-20, s.hero.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(10, s.hero.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(1, s.hero.GetComponent<Animator>().GetFloat("dm"));
        Assert.True(s.HC.damageTaken);
        Assert.Contains(s.canvas.GetComponent<AudioSource>().played, c => c?.name == "ArrowHit");
        // The hit uses the arrow up, and it is gone after a frame.
        Engine.Frame();
        Assert.Null(GameObject.Find("Arrow(Clone)"));

        // A melee box contact during the stagger deals nothing. After 0.5 s the stagger is over,
        // but its cooldown still blocks another contact.
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", box);
        Engine.Run(0.5f);
        Assert.True(!s.HC.damageTaken && s.HC.damageTakenCD);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", box);
        Assert.Equal(77.06f, s.HS.health, 2);
        // Another 0.6 s clears the cooldown, so the box lands and brings health to 58.72.
        Engine.Run(0.6f);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", box);
        Assert.Equal(58.72f, s.HS.health, 2);
    }

    /// <summary>Health lost to one contact of the box with the hero at full health, earlier staggers over.</summary>
    static float Hit(Scene s, GameObject box)
    {
        // Resetting health and both stagger flags first makes each call independent of earlier
        // hits; stamina and debuffs are not reset.
        s.HS.health = 100;
        s.HC.damageTaken = s.HC.damageTakenCD = false;
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", box);
        return 100 - s.HS.health;
    }

    [Fact]
    public void OnlyEnemyDamageHurtsRollDodgesNoRollSourcesIframesBlockPlainHitsOnly()
    {
        Scene s = TestScene.Start();
        GameObject box = GameObject.Find("ArcherHit");
        EnemyDamage ed = box.GetComponent<EnemyDamage>();
        GameObject arrow = Object.Instantiate(s.arrow);
        // Contact with the archer's own body deals nothing.
        Assert.Equal(0, Hit(s, s.archer));

        // While rolling, the hero takes nothing from the arrow but still takes 18.35 from the
        // melee box.
        s.HC.roll = true;
        Assert.Equal(0, Hit(s, arrow));
        Assert.Equal(18.35f, Hit(s, box), 2);
        s.HC.roll = false;

        // Iframes block the plain box hit. Once the box damages on roll and is not physical, it
        // lands through iframes, and through a roll as well.
        s.damageTaken.GetComponent<DamageTaken>().iframes = true;
        Assert.Equal(0, Hit(s, box));
        ed.damageOnRoll = true;
        ed.physical = false;
        Assert.Equal(18.35f, Hit(s, box), 2);
        s.HC.roll = true;
        Assert.Equal(18.35f, Hit(s, box), 2);
    }

    [Fact]
    public void DebuffRollPassesItsCodeLightningDrainsStaminaOnlyDestroyAndOnlyHeroAreRemoved()
    {
        Scene s = TestScene.Start();
        GameObject box = GameObject.Find("ArcherHit");
        EnemyDamage ed = box.GetComponent<EnemyDamage>();
        // A sure debuff lasting 3 with DebuffDamage 6 and 10 armour removed. Each debuff type set
        // in turn replaces the hero's previous one.
        ed.DebuffChance = 100;
        ed.DebuffTime = 3;
        ed.DebuffDamage = 6;
        ed.minusArmor = 10;
        ed.debuff = EnemyDamage.Debuff.Frozen;
        Hit(s, box);
        Assert.True(s.HC.ice);
        ed.debuff = EnemyDamage.Debuff.Poison;
        Hit(s, box);
        Assert.True(s.HS.poison && !s.HC.ice && s.HS.debDamage == 6 && s.HS.debuffTime == 3);
        ed.debuff = EnemyDamage.Debuff.Bleeding;
        Hit(s, box);
        Assert.True(s.HS.bleeding && !s.HS.poison);
        ed.debuff = EnemyDamage.Debuff.Burning;
        Hit(s, box);
        // Burning also applies minusArmor: MinusArmor becomes 10 and armor 0.
        Assert.True(s.HS.burning && s.HS.MinusArmor == 10 && s.HS.armor == 0);
        // With DebuffChance -1 the poison never applies, so burning stays.
        ed.DebuffChance = -1;
        ed.debuff = EnemyDamage.Debuff.Poison;
        Hit(s, box);
        Assert.True(s.HS.burning && !s.HS.poison);

        // Lightning damage of 30 drains stamina to 80. Hit does not restore stamina, so the
        // damage-on-roll hit after it takes stamina further down to 65.
        ed.lightningDamage = true;
        ed.damage = 30;
        Hit(s, box);
        Assert.Equal(80, s.HS.stamina);
        ed.damageOnRoll = true;
        Hit(s, box);
        Assert.Equal(65, s.HS.stamina);

        // An arrow that hits the hero is removed only for the destroy and onlyHero missile types;
        // none and onlyGround survive the contact.
        foreach (EnemyDamage.mt type in new[] { EnemyDamage.mt.none, EnemyDamage.mt.destroy, EnemyDamage.mt.onlyGround, EnemyDamage.mt.onlyHero })
        {
            GameObject arrow = Object.Instantiate(s.arrow);
            arrow.GetComponent<EnemyDamage>().MissileType = type;
            Hit(s, arrow);
            Engine.Frame();
            Assert.Equal(type == EnemyDamage.mt.destroy || type == EnemyDamage.mt.onlyHero, arrow == null);
        }
    }

    [Fact]
    public void HitPushesAwayFromTheEnemySideAndAnEnemyHeadNudgesAlongTheCameraRight()
    {
        Scene s = TestScene.Start();
        GameObject box = GameObject.Find("ArcherHit");
        Rigidbody2D body = s.hero.GetComponent<Rigidbody2D>();
        Animator anim = s.hero.GetComponent<Animator>();
        // Facing left at x 18, the hero is pushed to (20, 10) with dm 1. Facing right at x 30, the
        // x push is still 20 and dm is 0, so the x push does not follow RotateLeft.
        s.hero.transform.position = new Vector3(18, 0, 0);
        s.HC.RotateLeft = true;
        Hit(s, box);
        Assert.Equal((20f, 10f, 1f), (body.velocity.x, body.velocity.y, anim.GetFloat("dm")));
        s.hero.transform.position = new Vector3(30, 0, 0);
        s.HC.RotateLeft = false;
        Hit(s, box);
        Assert.Equal((20f, 0f), (body.velocity.x, anim.GetFloat("dm")));

        // The giant's head nudges the hero by half a unit: from 150 to 149.5 and from 170 to
        // 170.5.
        s.hero.transform.position = new Vector3(150, 0, 0);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", s.giantHead);
        Assert.Equal(149.5f, s.hero.transform.position.x, 3);
        s.hero.transform.position = new Vector3(170, 0, 0);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", s.giantHead);
        Assert.Equal(170.5f, s.hero.transform.position.x, 3);
        // Turning the camera 180 degrees about y flips its right axis, so the same contact at
        // 170.5 now moves the hero back to 170.
        s.cam.transform.rotation = Quaternion.Euler(0, 180, 0);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", s.giantHead);
        Assert.Equal(170f, s.hero.transform.position.x, 3);
        // Neither a kick-down contact nor a roll contact moves the hero, so x stays 170 across
        // both.
        s.HC.kickDown = true;
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", s.giantHead);
        s.HC.kickDown = false;
        s.HC.roll = true;
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", s.giantHead);
        Assert.Equal(170f, s.hero.transform.position.x, 3);
    }

    //-------------------------------7. ЗЕМЛЯ И ШАГИ---------------------------------
    [Fact]
    public void LandingEndsKickDownAndHighJumpOnceLeavingGroundsAndStepsSoundBySurface()
    {
        Scene s = TestScene.Start();
        AudioSource speaker = s.canvas.GetComponent<AudioSource>();
        // All four flags are raised and the hero falls at 60 before touching ground. One Enter and
        // two Stay contacts must clear the flags and play the landing sound only once.
        s.HC.cooldownAttackBool = s.HC.kickDown = s.HC.highJump = s.HC.HJcd = true;
        s.hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -60);
        Scene.Contact(s.groundCheck, "OnTriggerEnter2D", s.ground);
        Scene.Contact(s.groundCheck, "OnTriggerStay2D", s.ground);
        Scene.Contact(s.groundCheck, "OnTriggerStay2D", s.ground);
        Assert.Single(speaker.played, c => c == s.HC.landing);
        Assert.True(s.HC.OnGround && !s.HC.cooldownAttackBool && !s.HC.kickDown && !s.HC.highJump && !s.HC.HJcd);
        // Landing zeroes vertical velocity. A fall at 60 is below the hard landing speed, so Sneak
        // stays off.
        Assert.Equal(0, s.hero.GetComponent<Rigidbody2D>().velocity.y);
        Assert.False(s.hero.GetComponent<Animator>().GetBool("Sneak"));

        // Leaving the ground clears OnGround and sets OnG; a Stay contact reverses both.
        Scene.Contact(s.groundCheck, "OnTriggerExit2D", s.ground);
        Assert.True(!s.HC.OnGround && s.HC.OnG);
        Scene.Contact(s.groundCheck, "OnTriggerStay2D", s.ground);
        Assert.True(s.HC.OnGround && !s.HC.OnG);

        // The played list holds the landing and both step contacts, 3 entries, the last being a
        // random step_1 to step_3.
        Scene.Contact(s.steps, "OnTriggerEnter2D", s.stepSurface);
        Scene.Contact(s.steps, "OnTriggerEnter2D", s.stepSurface);
        Assert.Matches("^step_[123]$", speaker.played.Last().name);
        Assert.Equal(3, speaker.played.Count);
        // After 0.3 s, one plain step and two stone steps bring the list to 6 entries, and the
        // last two come from the stone set.
        Engine.Run(0.3f);
        Scene.Contact(s.steps, "OnTriggerEnter2D", s.stepSurface);
        Scene.Contact(s.steps, "OnTriggerEnter2D", s.stoneSurface);
        Scene.Contact(s.steps, "OnTriggerEnter2D", s.stoneSurface);
        Assert.Equal(6, speaker.played.Count);
        Assert.All(speaker.played.Skip(4), c => Assert.Matches("^stoneStep_[123]$", c.name));
    }

    [Fact]
    public void HardLandingAt70LocksSneakAndSwampSplashesAtTheWaterLine()
    {
        Scene s = TestScene.Start();
        Animator anim = s.hero.GetComponent<Animator>();
        Rigidbody2D body = s.hero.GetComponent<Rigidbody2D>();
        // A fall at 69.9 stays soft. (42, -56) has a magnitude of √(42² + 56²) = 70, which locks
        // Sneak unless the hero is staggered.
        body.velocity = new Vector2(0, -69.9f);
        Scene.Contact(s.groundCheck, "OnTriggerEnter2D", s.ground);
        Assert.False(anim.GetBool("Sneak"));
        body.velocity = new Vector2(42, -56);
        s.HC.damageTaken = true;
        Scene.Contact(s.groundCheck, "OnTriggerEnter2D", s.ground);
        Assert.False(anim.GetBool("Sneak"));
        s.HC.damageTaken = false;
        Scene.Contact(s.groundCheck, "OnTriggerEnter2D", s.ground);
        Assert.True(anim.GetBool("Sneak"));
        // Leaving the ground after a hard landing leaves OnG false.
        Scene.Contact(s.groundCheck, "OnTriggerExit2D", s.ground);
        Assert.False(s.HC.OnG);

        body.velocity = new Vector2(0, 0);
        // The hero stands in the swamp at (-55, -2) with the splash flag cleared. The first entry
        // makes no splash; after 0.2 s the next one spawns it at x -55, y 1 and plays waterSplash.
        s.hero.transform.position = new Vector3(-55, -2, 0);
        s.HC.startWatSplash = false;
        Scene.Contact(s.groundCheck, "OnTriggerEnter2D", s.swamp);
        Assert.Null(GameObject.Find("WaterSplash(Clone)"));
        Engine.Run(0.2f);
        Scene.Contact(s.groundCheck, "OnTriggerEnter2D", s.swamp);
        GameObject splash = GameObject.Find("WaterSplash(Clone)");
        Assert.Equal((-55f, 1f), (splash.transform.position.x, splash.transform.position.y));
        Assert.Equal("waterSplash", Last(s));
        Object.Destroy(splash);
        // With the flag cleared again, leaving the swamp also splashes.
        s.HC.startWatSplash = false;
        Engine.Frame();
        Scene.Contact(s.groundCheck, "OnTriggerExit2D", s.swamp);
        Assert.NotNull(GameObject.Find("WaterSplash(Clone)"));
    }

    //-------------------------------8. МАГИЯ---------------------------------
    [Fact]
    public void FireSpear1SpawnsRunesTimesDamageChargesStaminaAndLocksSlot1ForEveryWeapon()
    {
        Scene s = TestScene.Start();
        // leftM makes the cast face left, so the spell spawns at x -4, parented to the hero.
        s.HC.leftM = true;
        s.HM.UseFireSpear_1();
        GameObject fire = GameObject.Find("spearFire_1(Clone)");
        SpellDamage sd = fire.GetComponent<SpellDamage>();
        // The fire spear carries damage 20, skill level 1 and the caster, and leaves stamina at
        // 75.
        Assert.Equal((20f, 1, s.hero), (sd.damage, sd.SkillLevel, sd.hero));
        Assert.Same(s.hero.transform, fire.transform.parent);
        Assert.Equal(-4, fire.transform.position.x, 3);
        Assert.Equal(75, s.HS.stamina);
        // Casting locks slot 1: every rune's and the pistol's slot 1 cooldown image shows, while
        // slot 2 stays free.
        Assert.True(s.HM.fireSpear_1 && s.HC.UseMagic && s.HM.Skill_1_CD && s.HC.RotateLeft);
        Assert.All(s.runes, r => Assert.True(r.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.activeSelf));
        Assert.True(s.pistol.GetComponent<PistolSkills>().Skill_1_CooldownImage.gameObject.activeSelf);
        Assert.False(s.runes[0].GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.activeSelf);

        // OffMagic ends the cast and removes its spear. With Skill_1_CD still set, the slot 1 ice
        // sword is refused while the slot 2 one casts.
        s.hero.SendMessage("OffMagic");
        Engine.Frame();
        Assert.True(fire == null);
        s.HM.UseIceSword_1();
        Assert.False(s.HM.IceSword_1 || s.HC.UseMagic);
        s.HM.UseIceSword_2();
        Assert.True(s.HM.IceSword_2);

        s.HM.OffMagic();
        // Clearing the slot 1 cooldown lets the laser spear cast, again with damage 20, leaving
        // stamina at 50. OffMagic then removes its object and clears its flags.
        s.HM.Skill_1_CD = false;
        s.HM.UseLaserSpear_1();
        GameObject laser = GameObject.Find("LaserSkill_1(Clone)");
        Assert.Equal(20f, laser.GetComponent<SpellDamage>().damage);
        Assert.Equal(50, s.HS.stamina);
        s.HM.OffMagic();
        Engine.Frame();
        Assert.True(laser == null && !s.HM.LaserSpear_1 && !s.HC.UseMagic);
    }

    [Fact]
    public void CastGuardWalksEachConditionWarnsOnNoStaminaAndTurnsTheHero()
    {
        Scene s = TestScene.Start();
        PistolSkills pistol = s.pistol.GetComponent<PistolSkills>();
        GameObject warning = s.canv.staminaLowWarning;
        // The hero's magic holds the scene's pistol as pistolScript.
        Assert.Same(s.pistol, s.HM.pistolScript);
        var conditions = new Action<bool>[] {
            v => s.HC.attack = v, v => s.HC.cooldownAttackBool = v, v => s.HC.roll = v, v => s.HC.HJcd = v,
            v => s.HC.damageTaken = v, v => s.HC.ice = v, v => s.HC.Dead = v, v => s.HC.UseMagic = v,
            v => s.HC.kickDown = v, v => s.HM.Skill_3_CD = v };
        // At zero stamina, each condition on its own must stop the cast before the stamina check,
        // so neither the cast nor the low stamina warning appears.
        s.HS.stamina = 0;
        foreach (Action<bool> set in conditions)
        {
            set(true);
            pistol.Skill_3();
            set(false);
            Assert.False(s.HM.pistol_3 || warning.activeSelf);
        }
        // With no blocker left, zero stamina shows the warning and casts nothing.
        pistol.Skill_3();
        Assert.True(warning.activeSelf && !s.HM.pistol_3 && !s.HC.UseMagic);

        // Any stamina above zero is enough: 0.1 casts. Facing left puts LaserSkill_1_spawn at x
        // -4, facing right at x 4.
        s.HS.stamina = 0.1f;
        s.HC.leftM = true;
        pistol.Skill_3();
        Assert.True(s.HM.pistol_3 && s.HC.UseMagic && s.HC.RotateLeft);
        Assert.Equal(-4, s.HM.LaserSkill_1_spawn.position.x, 3);
        s.HM.OffMagic();
        s.HC.leftM = false;
        s.HC.rightM = true;
        pistol.Skill_1();
        Assert.True(s.HM.pistol_1 && !s.HC.RotateLeft);
        Assert.Equal(4, s.HM.LaserSkill_1_spawn.position.x, 3);
        s.HM.OffMagic();
        pistol.Skill_2();
        Assert.True(s.HM.pistol_2);
    }

    [Fact]
    public void EveryCastRaisesOnlyItsOwnFlagIsLockedOnlyByItsSlotAndOffMagicClearsAll()
    {
        Scene s = TestScene.Start();
        // Index 0 is null so that slot digits 1 to 3 index their own cooldown fields; flags are
        // every other bool that HeroMagic declares.
        FieldInfo[] cds = { null, typeof(HeroMagic).GetField("Skill_1_CD"), typeof(HeroMagic).GetField("Skill_2_CD"), typeof(HeroMagic).GetField("Skill_3_CD") };
        FieldInfo[] flags = typeof(HeroMagic).GetFields().Where(f => f.FieldType == typeof(bool) && f.DeclaringType == typeof(HeroMagic) && !cds.Contains(f)).ToArray();
        // Every public HeroMagic method whose name starts with Use or use counts as a cast, and
        // there must be 51.
        MethodInfo[] casts = typeof(HeroMagic).GetMethods().Where(m => m.Name.StartsWith("Use") || m.Name.StartsWith("use")).ToArray();
        Assert.Equal(51, casts.Length);
        foreach (MethodInfo cast in casts)
        {
            // The slot is the name's last digit, for example 1 for UseFireSpear_1.
            int slot = cast.Name.Last() - '0';
            // Only the cast's own slot is put on cooldown, and that alone must refuse it, so the
            // other two slots never block it.
            for (int i = 1; i <= 3; i++) cds[i].SetValue(s.HM, i == slot);
            cast.Invoke(s.HM, null);
            Assert.False(s.HC.UseMagic, cast.Name);
            cds[slot].SetValue(s.HM, false);
            cast.Invoke(s.HM, null);
            Assert.True(s.HC.UseMagic, cast.Name);
            // Exactly one flag is raised, named like the cast without its three-letter prefix and
            // compared ignoring case, so UseFireSpear_1 raises fireSpear_1.
            Assert.Equal(cast.Name.Substring(3).ToLower(), flags.Single(f => (bool)f.GetValue(s.HM)).Name.ToLower());
            s.HM.OffMagic();
            // Stamina is refilled so that cost never stops a later cast.
            s.HS.stamina = 100;
        }
        // OffMagic must clear every flag even when all are set at once.
        foreach (FieldInfo f in flags) f.SetValue(s.HM, true);
        s.HM.OffMagic();
        Assert.DoesNotContain(flags, f => (bool)f.GetValue(s.HM));
    }

    //-------------------------------9. СНАРЯДЫ ГЕРОЯ---------------------------------
    [Fact]
    public void MissileFliesAlongItsRightAxisIntoTheArcherAndIsUsedUp()
    {
        Scene s = TestScene.Start();
        EnemyStats archer = s.archer.GetComponent<EnemyStats>();
        // A missile taken from the ice turret's prefab starts at (5, 2), carrying damage 30 for
        // the hero.
        GameObject shard = Object.Instantiate(s.iceTurMissile.GetComponent<iceTurMissile>().IceTurret.GetComponent<iceTurret>().missile, new Vector3(5, 2, 0), Quaternion.identity);
        shard.GetComponent<SpellDamage>().hero = s.hero;
        shard.GetComponent<SpellDamage>().damage = 30;
        // It moves along its right axis: after 0.2 s it is at x 13, 8 units on, or 40 per second.
        Engine.Run(0.2f);
        Assert.Equal(13, shard.transform.position.x, 3);

        // Touching the archer costs 30 and leaves 70. It shows -30 at the missile's x 13, moves
        // the bar, wakes the archer and plays the destroy sound, then the damage sound.
        Scene.Contact(s.archer, "OnTriggerEnter2D", shard);
        Assert.Equal(70, archer.health);
        Text number = GameObject.Find("IceText(Clone)").GetComponent<Text>();
        Assert.Equal(("-30", 13f), (number.text, (float)Math.Round(number.transform.position.x, 3)));
        Assert.Equal(70, archer.currentHealthBar.GetComponent<Slider>().value);
        Assert.True(s.archer.GetComponent<ArcherCont>().agr);
        Assert.Equal(new[] { "IceTurretShardDestroy", "IceTurretShardDamage" }, s.canvas.GetComponent<AudioSource>().played.Select(c => c.name));
        // The shard is used up and gone after a frame.
        Engine.Frame();
        Assert.True(shard == null);
    }

    [Fact]
    public void EachDamageTypeTakesItsResistAndNumberPureScalesByDifficulty()
    {
        Scene s = TestScene.Start();
        EnemyStats es = s.archer.GetComponent<EnemyStats>();
        (es.FIRE_damage, es.ICE_damage, es.LIGHTNING_damage, es.POISON_damage) = (50, 60, 70, 80);
        (es.OTHER_damage, es.BLOOD_damage, es.LASER_damage, es.health) = (90, 110, 120, 1000);
        GameObject missile = Object.Instantiate(s.HM.spearFire_1, new Vector3(14, 2, 0), Quaternion.identity);
        SpellDamage sd = missile.GetComponent<SpellDamage>();
        sd.damage = 10;
        // Pure damage ignores resistance and scales by difficulty: 10 at 0, 13 at 1, 6.5 at 3. The
        // other types take damage × resist / 100, and fire at difficulty 3 still gives 10 × 50 /
        // 100 = 5; earth uses OTHER_damage for 9.
        var cases = new (SpellDamage.DamageType, int, float, string)[] {
            (SpellDamage.DamageType.Pure, 0, 10, "DamageText"), (SpellDamage.DamageType.Pure, 1, 13, "DamageText"),
            (SpellDamage.DamageType.Pure, 3, 6.5f, "DamageText"), (SpellDamage.DamageType.Fire, 3, 5, "BurningText"),
            (SpellDamage.DamageType.Ice, 0, 6, "IceText"), (SpellDamage.DamageType.Lightning, 0, 7, "LightningText"),
            (SpellDamage.DamageType.Poison, 0, 8, "PoisonText"), (SpellDamage.DamageType.Earth, 0, 9, "EarthText"),
            (SpellDamage.DamageType.Blood, 0, 11, "DamageText"), (SpellDamage.DamageType.Laser, 0, 12, "LaserText") };
        foreach ((SpellDamage.DamageType type, int diff, float lost, string text) in cases)
        {
            // The difficulty is read from PlayerPrefs when the hit lands, so setting it for each
            // case is enough without rebuilding the scene.
            PlayerPrefs.SetInt("Diff", diff);
            sd.damageType = type;
            float before = es.health;
            Scene.Contact(s.archer, "OnTriggerEnter2D", missile);
            Assert.Equal(lost, before - es.health, 3);
            GameObject number = GameObject.Find(text + "(Clone)");
            // The number is the loss rounded by Mathf.RoundToInt, which rounds halves to even, so
            // 6.5 shows as -6; it sits at the missile's x 14.
            Assert.Equal(("-" + Mathf.RoundToInt(lost), 14f), (number.GetComponent<Text>().text, number.transform.position.x));
            Assert.Equal("spearFire_1Damage", Last(s));
            // Removing the number lets the next Find reach the new one.
            Object.Destroy(number);
            Engine.Frame();
        }
    }

    [Fact]
    public void NumberPlaceAndUseOfMissilesOnLiveAndDeadEnemies()
    {
        Scene s = TestScene.Start();
        EnemyStats es = s.archer.GetComponent<EnemyStats>();
        es.health = 1000;
        // Fires a copy of the fire spear at the archer with a given missile type, damagePosition
        // flag and ice variant, then runs a frame. The copy is returned, so == null shows whether
        // the hit used it up.
        GameObject Shot(SpellDamage.MissileType type, bool place, bool spearIce)
        {
            GameObject m = Object.Instantiate(s.HM.spearFire_1, new Vector3(14, 2, 0), Quaternion.identity);
            (m.GetComponent<SpellDamage>().type, m.GetComponent<SpellDamage>().damagePosition) = (type, place);
            m.GetComponent<SpellDamage>().SpearIce_1 = spearIce;
            m.GetComponent<SpellDamage>().damageType = spearIce ? SpellDamage.DamageType.Ice : SpellDamage.DamageType.Fire;
            m.GetComponent<SpellDamage>().damage = 10;
            Scene.Contact(s.archer, "OnTriggerEnter2D", m);
            Engine.Frame();
            return m;
        }
        // With damagePosition, the number is placed at (15, 3) for fire and at (15, 2) for the ice
        // spear.
        Shot(SpellDamage.MissileType.none, true, false);
        Assert.Equal(new Vector3(15, 3, 0).ToString(), GameObject.Find("BurningText(Clone)").transform.position.ToString());
        Shot(SpellDamage.MissileType.none, true, true);
        Assert.Equal(new Vector3(15, 2, 0).ToString(), GameObject.Find("IceText(Clone)").transform.position.ToString());
        // none and onlyGround missiles survive hitting an enemy, while destroy and onlyEnemy are
        // used up; six shots of 10 leave 940.
        Assert.NotNull(Shot(SpellDamage.MissileType.none, false, false));
        Assert.NotNull(Shot(SpellDamage.MissileType.onlyGround, false, false));
        Assert.True(Shot(SpellDamage.MissileType.destroy, false, false) == null);
        Assert.True(Shot(SpellDamage.MissileType.onlyEnemy, false, false) == null);
        Assert.Equal(940, es.health, 3);

        // A missile already marked destroyed deals nothing.
        GameObject used = Object.Instantiate(s.HM.spearFire_1);
        used.GetComponent<SpellDamage>().destroyed = true;
        used.GetComponent<SpellDamage>().damage = 10;
        Scene.Contact(s.archer, "OnTriggerEnter2D", used);
        Assert.Equal(940, es.health, 3);
        // At 0 health the archer no longer uses up a destroy missile, and a kick-down does not
        // push health below 0.
        es.health = 0;
        Assert.NotNull(Shot(SpellDamage.MissileType.destroy, false, false));
        Scene.Contact(s.archer, "OnTriggerEnter2D", s.kickDownHit);
        Assert.Equal(0, es.health);
    }

    [Fact]
    public void KickDownAddsItsBonusByDifficultyStaggersAtAFifthAndSkipsGhosts()
    {
        Scene s = TestScene.Start();
        EnemyStats es = s.archer.GetComponent<EnemyStats>();
        Animator anim = s.archer.GetComponent<Animator>();
        // dmgChance 100 makes every qualifying hit stagger.
        s.archer.GetComponent<ArcherCont>().dmgChance = 100;
        es.health = es.maxHealth = 1000;
        // The kick-down loses 110 at difficulty 0, 153 at 1 and 64 at 3. Its number shows at x 15
        // with the punch sound.
        foreach ((int diff, float lost) in new[] { (0, 110f), (1, 153f), (3, 64f) })
        {
            PlayerPrefs.SetInt("Diff", diff);
            float before = es.health;
            Scene.Contact(s.archer, "OnTriggerEnter2D", s.kickDownHit);
            Assert.Equal(lost, before - es.health, 3);
            GameObject number = GameObject.Find("DamageText(Clone)");
            Assert.Equal(("-" + lost, 15f, "PunchDamage"), (number.GetComponent<Text>().text, number.transform.position.x, Last(s)));
            Object.Destroy(number);
            Engine.Frame();
        }
        PlayerPrefs.SetInt("Diff", 0);
        // At difficulty 0 a kick costs 110 and staggers only when that reaches a fifth of
        // maxHealth. 551 / 5 = 110.2 is out of reach, while 550 / 5 = 110 is reached.
        es.maxHealth = 551;
        Scene.Contact(s.archer, "OnTriggerEnter2D", s.kickDownHit);
        Assert.False(anim.GetBool("DmgTaken"));
        es.maxHealth = 550;
        Scene.Contact(s.archer, "OnTriggerEnter2D", s.kickDownHit);
        Assert.True(anim.GetBool("DmgTaken"));
        // A ghost takes no kick damage, so health stays at 1000 minus the three difficulty kicks
        // (327) minus the two threshold kicks (220).
        es.ghost = true;
        Scene.Contact(s.archer, "OnTriggerEnter2D", s.kickDownHit);
        Assert.Equal(1000 - 327 - 220, es.health, 3);
    }

    [Fact]
    public void GroundEndsDestroyAndOnlyGroundMissilesLeavingTheZoneRemovesMarkedOnes()
    {
        Scene s = TestScene.Start();
        // Touching ground removes only destroy and onlyGround missiles.
        foreach (SpellDamage.MissileType type in Enum.GetValues<SpellDamage.MissileType>())
        {
            GameObject m = Object.Instantiate(s.HM.spearFire_1);
            m.GetComponent<SpellDamage>().type = type;
            Scene.Contact(m, "OnTriggerEnter2D", s.ground);
            Engine.Frame();
            Assert.Equal(type == SpellDamage.MissileType.destroy || type == SpellDamage.MissileType.onlyGround, m == null);
        }
        GameObject missile = Object.Instantiate(s.HM.spearFire_1);
        GameObject arrow = Object.Instantiate(s.arrow);
        // Leaving the destroy zone removes the missile only once destrMissile is set. The arrow is
        // removed on leaving without the test setting any flag on it.
        Scene.Contact(missile, "OnTriggerEnter2D", s.destrZone);
        Scene.Contact(arrow, "OnTriggerEnter2D", s.destrZone);
        Scene.Contact(missile, "OnTriggerExit2D", s.destrZone);
        Engine.Frame();
        Assert.True(missile != null && arrow != null);
        missile.GetComponent<SpellDamage>().destrMissile = true;
        Scene.Contact(missile, "OnTriggerExit2D", s.destrZone);
        Scene.Contact(arrow, "OnTriggerExit2D", s.destrZone);
        Engine.Frame();
        Assert.True(missile == null && arrow == null);
    }
}
