using System.Linq;
using UnityEngine;
using Xunit;

public class HeroCombatTests
{
    static string Last(Scene s) { return s.canvas.GetComponent<AudioSource>().played.Last()?.name; }

    //-------------------------------6. УДАР ПО ГЕРОЮ---------------------------------
    [Fact]
    public void ArrowHurtsPushesStaggersAndAHitLandsAgainAfterTheCooldown()
    {
        Scene s = TestScene.Start();
        s.archer.SendMessage("ATTACK_1_SHOT");
        GameObject box = GameObject.Find("ArcherHit");
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", GameObject.Find("Arrow(Clone)"));

        Assert.Equal(77.06f, s.HS.health, 2);
        Assert.Equal(-20, s.hero.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(10, s.hero.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(1, s.hero.GetComponent<Animator>().GetFloat("dm"));
        Assert.True(s.HC.damageTaken);
        Assert.Contains(s.canvas.GetComponent<AudioSource>().played, c => c?.name == "ArrowHit");
        Engine.Frame();
        Assert.Null(GameObject.Find("Arrow(Clone)"));

        Scene.Contact(s.damageTaken, "OnTriggerStay2D", box);
        Engine.Run(0.5f);
        Assert.True(!s.HC.damageTaken && s.HC.damageTakenCD);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", box);
        Assert.Equal(77.06f, s.HS.health, 2);
        Engine.Run(0.6f);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", box);
        Assert.Equal(58.72f, s.HS.health, 2);
    }

    /// <summary>Health lost to one contact of the box with the hero at full health, earlier staggers over.</summary>
    static float Hit(Scene s, GameObject box)
    {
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
        Assert.Equal(0, Hit(s, s.archer));

        s.HC.roll = true;
        Assert.Equal(0, Hit(s, arrow));
        Assert.Equal(18.35f, Hit(s, box), 2);
        s.HC.roll = false;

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
        Assert.True(s.HS.burning && s.HS.MinusArmor == 10 && s.HS.armor == 0);
        ed.DebuffChance = -1;
        ed.debuff = EnemyDamage.Debuff.Poison;
        Hit(s, box);
        Assert.True(s.HS.burning && !s.HS.poison);

        ed.lightningDamage = true;
        ed.damage = 30;
        Hit(s, box);
        Assert.Equal(80, s.HS.stamina);
        ed.damageOnRoll = true;
        Hit(s, box);
        Assert.Equal(65, s.HS.stamina);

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
        s.hero.transform.position = new Vector3(18, 0, 0);
        s.HC.RotateLeft = true;
        Hit(s, box);
        Assert.Equal((20f, 10f, 1f), (body.velocity.x, body.velocity.y, anim.GetFloat("dm")));
        s.hero.transform.position = new Vector3(30, 0, 0);
        s.HC.RotateLeft = false;
        Hit(s, box);
        Assert.Equal((20f, 0f), (body.velocity.x, anim.GetFloat("dm")));

        s.hero.transform.position = new Vector3(150, 0, 0);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", s.giantHead);
        Assert.Equal(149.5f, s.hero.transform.position.x, 3);
        s.hero.transform.position = new Vector3(170, 0, 0);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", s.giantHead);
        Assert.Equal(170.5f, s.hero.transform.position.x, 3);
        s.cam.transform.rotation = Quaternion.Euler(0, 180, 0);
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", s.giantHead);
        Assert.Equal(170f, s.hero.transform.position.x, 3);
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
        s.HC.cooldownAttackBool = s.HC.kickDown = s.HC.highJump = s.HC.HJcd = true;
        s.hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -60);
        Scene.Contact(s.groundCheck, "OnTriggerEnter2D", s.ground);
        Scene.Contact(s.groundCheck, "OnTriggerStay2D", s.ground);
        Scene.Contact(s.groundCheck, "OnTriggerStay2D", s.ground);
        Assert.Single(speaker.played, c => c == s.HC.landing);
        Assert.True(s.HC.OnGround && !s.HC.cooldownAttackBool && !s.HC.kickDown && !s.HC.highJump && !s.HC.HJcd);
        Assert.Equal(0, s.hero.GetComponent<Rigidbody2D>().velocity.y);
        Assert.False(s.hero.GetComponent<Animator>().GetBool("Sneak"));

        Scene.Contact(s.groundCheck, "OnTriggerExit2D", s.ground);
        Assert.True(!s.HC.OnGround && s.HC.OnG);
        Scene.Contact(s.groundCheck, "OnTriggerStay2D", s.ground);
        Assert.True(s.HC.OnGround && !s.HC.OnG);

        Scene.Contact(s.steps, "OnTriggerEnter2D", s.stepSurface);
        Scene.Contact(s.steps, "OnTriggerEnter2D", s.stepSurface);
        Assert.Matches("^step_[123]$", speaker.played.Last().name);
        Assert.Equal(3, speaker.played.Count);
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
        Scene.Contact(s.groundCheck, "OnTriggerExit2D", s.ground);
        Assert.False(s.HC.OnG);

        body.velocity = new Vector2(0, 0);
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
        s.HC.startWatSplash = false;
        Engine.Frame();
        Scene.Contact(s.groundCheck, "OnTriggerExit2D", s.swamp);
        Assert.NotNull(GameObject.Find("WaterSplash(Clone)"));
    }
}
