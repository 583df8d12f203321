/*
 * Tests the archer, citizen, elite executioner, elite mage, fencer and fire mage in a fresh scene
 * from TestScene.Start. Every step goes through Frame, which applies gravity, ground friction and
 * ground-trigger contacts by hand for all six kinds before it calls Engine.Frame. Until steps
 * those frames and fails the test if its condition never holds. Wake, Event and Hurt give most
 * facts their order: a sword blow wakes the enemy, frames pass until an attack's Animator bool is
 * on, its animation event is fired, and the health its hit box or missile takes is measured.
 * Controller fields are read by name through reflection.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Enemy behaviour of the archer, citizen, elite executioner, elite mage, fencer and fire mage.</summary>
public class EnemyBehaviourTests
{
    static MonoBehaviour[] Kinds(Scene s)
    {
        // The order is fixed; later tests index into it, where 2 is the elite executioner and the
        // rolls use 0, 1, 3, 4 and 5.
        return new MonoBehaviour[] { s.archer.GetComponent<ArcherCont>(), s.citizen.GetComponent<CitizenCont>(), s.eliteExec.GetComponent<EliteExecCont>(),
            s.eliteMage.GetComponent<EliteMageCont>(), s.fencer.GetComponent<FencerCont>(), s.fireMage.GetComponent<FireMageCont>() };
    }

    /// <summary>
    /// ?. gives null when the kind has no public field of that name, which Busy relies on.
    /// </summary>
    static object Field(MonoBehaviour c, string f) { return c.GetType().GetField(f)?.GetValue(c); }

    /// <summary>
    /// One frame, after the host has done the physics the stand-in leaves out: gravity brings a
    /// jumping enemy down to the ground at y 0, where friction slows it and its ground trigger
    /// reports the contact (or its end while it is in the air).
    /// </summary>
    static void Frame(Scene s)
    {
        foreach (MonoBehaviour c in Kinds(s))
        {
            Rigidbody2D body = c.GetComponent<Rigidbody2D>();
            Vector3 p = c.transform.position;
            // An enemy counts as grounded at or below y 0 while not moving up.
            bool grounded = p.y <= 0 && body.velocity.y <= 0;
            if (grounded)
            {
                c.transform.position = new Vector3(p.x, 0, p.z);
                // On the ground, x speed keeps 80% each frame and snaps to 0 below 1: a push of 20
                // goes 16, 12.8, and so on, reaching 0 after 14 frames.
                body.velocity = new Vector2(Math.Abs(body.velocity.x) < 1 ? 0 : body.velocity.x * 0.8f, 0);
            }
            else body.velocity -= new Vector2(0, 2);
            // Every frame reports either Stay or Exit on the enemy's Ground trigger, so the ground
            // state follows y.
            Scene.Contact(GameObject.Find(c.gameObject.name + "Ground"), grounded ? "OnTriggerStay2D" : "OnTriggerExit2D", s.ground);
        }
        Engine.Frame();
    }

    static void Run(Scene s, float seconds)
    {
        // Starting at 0.01 runs seconds / 0.02 frames without float drift adding one: 0.5 gives 25
        // frames and 0.04 gives 2.
        for (float t = 0.01f; t < seconds; t += 0.02f) Frame(s);
    }

    static float Until(Scene s, Func<bool> done, float max = 60)
    {
        float t = 0;
        // The done check comes after each Frame, so asserted velocities are as the enemy left
        // them, before the next friction step.
        for (; !done() && t < max; t += 0.02f) Frame(s);
        Assert.True(done());
        return t;
    }

    /// <summary>The hero, 10 units to the enemy's left, wakes it with a sword hit.</summary>
    static void Wake(Scene s, GameObject e)
    {
        s.hero.transform.position = e.transform.position - new Vector3(10, 0, 0);
        s.HC.type = HeroController.AttackType.Sword;
        s.HC.attack = true;
        // The sword type, the attack flag and attackAnim are set only for the contact, then
        // cleared.
        s.HC.attackAnim = 0.5f;
        Scene.Contact(e, "OnTriggerEnter2D", s.weapon);
        s.HC.attack = false;
        s.HC.attackAnim = 0;
    }

    /// <summary>Runs frames until the attack's Animator bool is on, then fires the animation event.</summary>
    static void Event(Scene s, GameObject e, string attack, string ev)
    {
        Until(s, () => e.GetComponent<Animator>().GetBool(attack));
        e.SendMessage(ev);
    }

    /// <summary>The enemy's hit box or missile touches the hero once the hero can be hit: the health it takes.</summary>
    static float Hurt(Scene s, GameObject hit)
    {
        // The hit must already point its EnemyDamage at the hero.
        Assert.Same(s.hero, hit.GetComponent<EnemyDamage>().hero);
        Until(s, () => !s.HC.damageTaken && !s.HC.damageTakenCD);
        float before = s.HS.health;
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", hit);
        s.hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        return before - s.HS.health;
    }

    /// <summary>The hero's next room, as TransRoom hands it on, and the enemy told of it.</summary>
    static GameObject NewRoom(Scene s, GameObject e)
    {
        GameObject next = Scene.Obj("NextRoom");
        // Unlike a cloned room, the next room here is a bare object whose LinkToObjects has a
        // NextAnchor object as its Obj_1.
        next.AddComponent<LinkToObjects>().Obj_1 = Scene.Obj("NextAnchor", next);
        s.HS.nextRoomObjects = next;
        e.SendMessage("roomUpdate");
        return next;
    }

    /// <summary>
    /// Gives -1 when the hero is to the left, +1 to the right and 0 at the same x.
    /// </summary>
    static float Side(Scene s, GameObject e) { return Math.Sign(s.hero.transform.position.x - e.transform.position.x); }

    [Fact]
    public void ArcherShootsArrowsAndVolleysIntoTheHerosRoom()
    {
        Scene s = TestScene.Start();
        Wake(s, s.archer);
        Assert.True(s.archer.GetComponent<ArcherCont>().agr);
        Event(s, s.archer, "Attack_1", "ATTACK_1_SHOT");
        GameObject arrow = GameObject.Find("Arrow(Clone)");
        // Before any roomUpdate, arrows are parented to the scene's own room.
        Assert.Same(s.room.transform, arrow.transform.parent);
        Assert.Equal(22.94f, Hurt(s, arrow), 2);

        GameObject next = NewRoom(s, s.archer);
        // 30 units away, the volley attack is the one that comes.
        s.hero.transform.position = s.archer.transform.position - new Vector3(30, 0, 0);
        Event(s, s.archer, "Attack_2", "ATTACK_2_SHOT");
        Assert.Same(next.transform, GameObject.Find("ArrowVolley(Clone)").transform.parent);
        Assert.Equal(18.35f, Hurt(s, GameObject.Find("VolleyArrow_2")), 2);
    }

    [Fact]
    public void CitizenDashesAndLeapsAtTheHeroAndItsHitBoxHurts()
    {
        Scene s = TestScene.Start();
        Wake(s, s.citizen);
        CitizenCont cc = s.citizen.GetComponent<CitizenCont>();
        Rigidbody2D body = s.citizen.GetComponent<Rigidbody2D>();
        // The dash is told apart from slower moves by an x speed above 50; it must be exactly 55
        // toward the hero.
        Until(s, () => cc.attack_2 && Math.Abs(body.velocity.x) > 50);
        Assert.Equal(new Vector2(55 * Side(s, s.citizen), 0), body.velocity);
        Assert.Equal(18.35f, Hurt(s, GameObject.Find("CitizenHit")), 2);

        // From 30 units, kept while it runs at the hero, it leaps.
        Until(s, () =>
        {
            // The hero is pinned 30 to the left only until the leap starts, so the leap goes left
            // at (-86, 21).
            if (!cc.attack_1) s.hero.transform.position = s.citizen.transform.position - new Vector3(30, 0, 0);
            return cc.attack_1 && body.velocity.y > 0;
        });
        Assert.Equal(new Vector2(-86, 21), body.velocity);
    }

    [Fact]
    public void EliteExecutionerLungesJumpsAndWaitsForItsEndEvent()
    {
        Scene s = TestScene.Start();
        Wake(s, s.eliteExec);
        EliteExecCont ec = s.eliteExec.GetComponent<EliteExecCont>();
        Animator anim = s.eliteExec.GetComponent<Animator>();
        Rigidbody2D body = s.eliteExec.GetComponent<Rigidbody2D>();
        Assert.True(ec.agr);
        Event(s, s.eliteExec, "Attack_1", "AT_1_MOVE_ON");
        float x = s.eliteExec.transform.position.x;
        Frame(s);
        // One frame of the lunge moves it 0.8 toward the hero.
        Assert.Equal(x + 0.8f * Side(s, s.eliteExec), s.eliteExec.transform.position.x, 3);
        // A stun cuts the lunge off for good: it stands still through the stun and after it.
        s.eliteExec.GetComponent<EnemyStats>().debuff(0, 1, 1);
        Frame(s);
        x = s.eliteExec.transform.position.x;
        // The hero stays 10 to the left, so nothing but the cut-off lunge could explain staying
        // still.
        s.hero.transform.position = new Vector3(x - 10, 0, 0);
        Run(s, 1.5f);
        Assert.Equal(x, s.eliteExec.transform.position.x);

        Event(s, s.eliteExec, "Attack_1", "AT_1_JUMP");
        // The jump goes toward the hero at x speed 40 with 50 upward.
        Assert.Equal(new Vector2(40 * Side(s, s.eliteExec), 50), body.velocity);
        Run(s, 3);
        Assert.True(ec.attack_1);
        s.eliteExec.SendMessage("AT_1_END");
        // After AT_1_END it stays in attack_1 for 49 frames (0.98 s); two frames more and it is in
        // cooldown.
        Run(s, 0.98f);
        Assert.True(ec.attack_1);
        Run(s, 0.04f);
        Assert.True(ec.cooldown);
        Assert.Equal(18.35f, Hurt(s, GameObject.Find("EliteExecutionerHit")), 2);

        // Any Attack_1 that starts meanwhile is ended with AT_1_END, so the loop reaches Attack_2.
        Until(s, () => { if (anim.GetBool("Attack_1")) s.eliteExec.SendMessage("AT_1_END"); return anim.GetBool("Attack_2"); });
        s.eliteExec.SendMessage("AT_2_JUMP");
        Assert.Equal(new Vector2(0, 60), body.velocity);
        // Frame's gravity brings the straight-up jump back down until OnGround.
        Until(s, () => ec.OnGround);
        s.eliteExec.SendMessage("SLAM");
        // ^1 reads the most recent sound played.
        Assert.Equal(ec.slamSound, s.canvas.GetComponent<AudioSource>().played[^1]);
    }

    [Fact]
    public void EliteMageWokenByItsTriggerCastsLightningAndPillars()
    {
        Scene s = TestScene.Start();
        s.hero.transform.position = s.eliteMage.transform.position - new Vector3(10, 0, 0);
        // The elite mage is woken by its aggro trigger touching the hero, not by a blow.
        Scene.Contact(GameObject.Find("EliteMageAgr"), "OnTriggerEnter2D", s.hero);
        Assert.True(s.eliteMage.GetComponent<EliteMageCont>().agr);
        Event(s, s.eliteMage, "Attack_1", "LGHTMISSILE");
        GameObject missile = GameObject.Find("LightningMissile(Clone)");
        Assert.Same(s.room.transform, missile.transform.parent);
        Assert.Equal(18.35f, Hurt(s, missile), 2);

        GameObject next = NewRoom(s, s.eliteMage);
        Event(s, s.eliteMage, "Attack_2", "PILLARSPAWN");
        GameObject pillar = GameObject.Find("Pillar(Clone)");
        Assert.Same(next.transform, pillar.transform.parent);
        // The pillar spawns at the hero's position, in the next room.
        Assert.Equal(s.hero.transform.position, pillar.transform.position);
        Assert.Same(s.hero, pillar.GetComponent<playSoundEvent>().hero);
        Assert.Equal(27.52f, Hurt(s, pillar), 2);
    }

    [Fact]
    public void FencerJumpsThrowsAShurikenAndRunsFromAFrozenHero()
    {
        Scene s = TestScene.Start();
        Wake(s, s.fencer);
        FencerCont fc = s.fencer.GetComponent<FencerCont>();
        Event(s, s.fencer, "Attack_2", "AT_2_JUMP");
        float side = Side(s, s.fencer);
        Assert.Equal(new Vector2(40 * side, 30), s.fencer.GetComponent<Rigidbody2D>().velocity);
        s.fencer.SendMessage("INSTSURIK");
        GameObject surik = GameObject.Find("Shuriken(Clone)");
        Assert.Same(s.room.transform, surik.transform.parent);
        // The shuriken faces the hero's side.
        Assert.Equal(side, surik.transform.right.x, 3);
        Assert.Equal(13.76f, Hurt(s, surik), 2);

        Until(s, () => s.fencer.GetComponent<Animator>().GetBool("Attack_1"));
        // The hero takes a hit through HC.damage; per the assertions after it, at_2_ice then drops
        // attack_1 and turns on runBack.
        s.HC.damage(0, true, 0, 0, false, 0, 1, 5, 0);
        s.fencer.SendMessage("at_2_ice");
        Assert.False(fc.attack_1);
        Assert.True(fc.runBack);
    }

    [Fact]
    public void FireMageThrowsItsFireballs()
    {
        Scene s = TestScene.Start();
        Wake(s, s.fireMage);
        // NewRoom comes before the wait, so both fireballs must spawn into the next room.
        GameObject next = NewRoom(s, s.fireMage);
        Until(s, () => GameObject.Find("Fireball(Clone)") != null);
        GameObject ball = GameObject.Find("Fireball(Clone)");
        // The small fireball is lobbed toward the hero at x speed 15 and 30 upward.
        Assert.Equal(new Vector2(15 * Side(s, s.fireMage), 30), ball.GetComponent<Rigidbody2D>().velocity);
        Assert.Same(next.transform, ball.transform.parent);
        Until(s, () => GameObject.Find("BigFireball(Clone)") != null);
        GameObject big = GameObject.Find("BigFireball(Clone)");
        Assert.Same(next.transform, big.transform.parent);
        Assert.Equal(27.52f, Hurt(s, big), 2);
    }

    /// <summary>Whether any of the enemy's states is on.</summary>
    static bool Busy(MonoBehaviour c)
    {
        foreach (string f in new[] { "attack_1", "attack_2", "attack_3", "backJump", "runBack", "jump", "cooldown" })
            if (Field(c, f) is bool on && on) return true;
        return false;
    }

    [Fact]
    public void EachKindStaggersOnDmgStandsStunnedAndDiesOnce()
    {
        Scene s = TestScene.Start();
        foreach (MonoBehaviour c in Kinds(s))
        {
            GameObject e = c.gameObject;
            Animator anim = e.GetComponent<Animator>();
            Wake(s, e);
            Frame(s);
            Scene.Set(c, "dmgChance", 100f);
            e.SendMessage("DMG", 100);
            // The elite executioner does not stagger: it shows no DmgTaken, takes no push and
            // stays busy.
            bool staggers = e != s.eliteExec;
            Assert.Equal(staggers, anim.GetBool("DmgTaken"));
            Assert.Equal(staggers ? 20 : 0, e.GetComponent<Rigidbody2D>().velocity.x);
            // Staggered kinds have every state off.
            Assert.Equal(staggers, !Busy(c));
            Run(s, 0.5f);
            Assert.False(anim.GetBool("DmgTaken"));

            // Frame's friction must bring it to rest before the stun, so the x check below sees no
            // sliding.
            Until(s, () => e.GetComponent<Rigidbody2D>().velocity.Equals(new Vector2(0, 0)));
            e.GetComponent<EnemyStats>().debuff(0, 1, 1);
            Frame(s);
            float x = e.transform.position.x;
            Run(s, 0.9f);
            Assert.False(Busy(c));
            // A stunned kind shows DmgTaken if it staggers, or Disabled if it does not.
            Assert.True(anim.GetBool(staggers ? "DmgTaken" : "Disabled"));
            Assert.Equal(x, e.transform.position.x);
            Run(s, 0.2f);
            // Being busy again 0.2 s after the stun shows it has taken up its behaviour; a failure
            // names the kind.
            Assert.True(Busy(c), e.name);
        }
        // All six die in the same frames; both the kill count and FightZone's count must be 6.
        foreach (MonoBehaviour c in Kinds(s)) c.GetComponent<EnemyStats>().health = 0;
        Run(s, 0.5f);
        Assert.Equal(6, s.HS.kills);
        Assert.Equal(6, s.fightZone.GetComponent<FightZone>().deadEnemies);
        foreach (MonoBehaviour c in Kinds(s))
        {
            Animator anim = c.GetComponent<Animator>();
            Assert.True(anim.GetBool("Dead"));
            // A dead enemy must have every other Animator bool off.
            foreach (string b in new[] { "Idle", "Run", "Attack_1", "Attack_2", "Attack_3", "DmgTaken" }) Assert.False(anim.GetBool(b));
        }
    }

    [Fact]
    public void DifficultyScalesCooldownsAndStaggerChanceBeforeTheFirstWait()
    {
        Scene s = TestScene.Start();
        Frame(s);
        foreach (int diff in new[] { 1, 3 })
        {
            PlayerPrefs.SetInt("Diff", diff);
            float min = diff == 1 ? 1.3f : 0.5f, max = diff == 1 ? 2.6f : 1f;
            foreach (MonoBehaviour kind in Kinds(s))
            {
                // The next room's set spawns a copy, which starts under the difficulty.
                MonoBehaviour c = UnityEngine.Object.Instantiate(kind);
                Engine.Frame();
                Assert.Equal(min, (float)Field(c, "MinCooldownDuration"), 4);
                Assert.Equal(max, (float)Field(c, "MaxCooldownDuration"), 4);
                // Kinds builds a new array but holds the same components, so index 2 skips the
                // elite executioner's stagger chance.
                if (kind != Kinds(s)[2]) Assert.Equal(diff == 1 ? 50f : 40f, (float)Field(c, "dmgChance"), 4);
                s.hero.transform.position = c.transform.position - new Vector3(10, 0, 0);
                c.gameObject.SendMessage("AGR");
                // The first wait must end within the difficulty's range, give or take 0.03: at
                // difficulty 1 that is 1.27 to 2.63 s, and Until fails past 2.7 s.
                Assert.InRange(Until(s, () => !(bool)Field(c, "cooldown"), max + 0.1f), min - 0.03f, max + 0.03f);
                // The copy is destroyed so that it takes no part in later frames.
                UnityEngine.Object.Destroy(c.gameObject);
            }
        }
    }

    [Fact]
    public void AStaggerEndsInItsBackJumpOrCounterByItsRollUnlessEarthOrLightningHolds()
    {
        Scene s = TestScene.Start();
        MonoBehaviour[] k = Kinds(s);
        Frame(s);
        // Each row gives the state a stagger may end in, its expected percent, and the third
        // argument RuneDebuff gets in the held pass.
        var rolls = new (MonoBehaviour c, string state, int percent, int element)[] {
            (k[0], "backJump", 55, 5), (k[1], "attack_2", 100, 3), (k[3], "backJump", 70, 5), (k[4], "attack_3", 40, 3), (k[5], "jump", 50, 5) };
        foreach (var (c, state, percent, element) in rolls)
        {
            GameObject e = c.gameObject;
            Vector3 at = e.transform.position;
            s.hero.transform.position = at - new Vector3(10, 0, 0);
            e.SendMessage("AGR");
            Scene.Set(c, "dmgChance", 100f);
            // A stagger of 0.01 s ends within the one frame after each DMG, so its outcome can be
            // read.
            Scene.Set(c, "dmgTakenDuration", 0.01f);
            foreach (bool held in new[] { false, true })
            {
                if (held) e.GetComponent<EnemyStats>().RuneDebuff(0, 100, element);
                int n = 0;
                for (int i = 0; i < 100; i++)
                {
                    // Its position is reset before each try, so the distance to the hero stays 10.
                    e.transform.position = at;
                    e.SendMessage("DMG", 100);
                    Engine.Frame();
                    if ((bool)Field(c, state)) n++;
                }
                // Without the debuff the count must be within 20 of the percent (the archer's 55
                // allows 35 to 75); with it, the count must be 0.
                Assert.InRange(n, held ? 0 : percent - 20, held ? 0 : percent + 20);
            }
        }

        // The archer's BACKJUMPAFT event jumps back 45 times in 100 while the hero is within 14 units.
        ArcherCont ac = s.archer.GetComponent<ArcherCont>();
        var played = s.canvas.GetComponent<AudioSource>().played;
        foreach (float range in new[] { 10f, 15f })
        {
            s.hero.transform.position = s.archer.transform.position - new Vector3(range, 0, 0);
            // The list is cleared for each range, so only this range's 100 events are counted.
            played.Clear();
            for (int i = 0; i < 100; i++) s.archer.SendMessage("BACKJUMPAFT");
            int jumps = played.FindAll(c => c == ac.jumpSound).Count;
            // At 10 units, 30 to 60 of the 100 events must play the jump sound; at 15, none may.
            Assert.InRange(jumps, range < 14 ? 30 : 0, range < 14 ? 60 : 0);
        }
    }

    [Fact]
    public void LightningKeepsEachKindFromItsMidRangeAttackOnEitherSide()
    {
        Scene s = TestScene.Start();
        foreach (float side in new[] { -30f, 30f })
        {
            foreach (MonoBehaviour c in Kinds(s))
            {
                c.transform.position = new Vector3(200, 0, 0);
                // Every kind starts at x 200 under the same RuneDebuff call before AGR.
                c.GetComponent<EnemyStats>().RuneDebuff(0, 20, 3);
                c.gameObject.SendMessage("AGR");
            }
            // The hero keeps 30 units away while they run at it side by side, for 5 s.
            for (int i = 0; i < 250; i++)
            {
                // The hero is placed from the archer's x; the others start at that x too.
                s.hero.transform.position = s.archer.transform.position + new Vector3(side, 0, 0);
                Frame(s);
                // Every kind must stay in cooldown on each of the 250 frames; a failure names the
                // kind and the side.
                foreach (MonoBehaviour c in Kinds(s)) Assert.True((bool)Field(c, "cooldown"), c.gameObject.name + side);
            }
        }
    }

    [Fact]
    public void EachKindTurnsToTheHeroOnlyAfterItsDelay()
    {
        Scene s = TestScene.Start();
        s.hero.transform.position = new Vector3(-50, 0, 0);
        foreach (MonoBehaviour c in Kinds(s)) c.gameObject.SendMessage("AGR");
        s.hero.transform.position = new Vector3(250, 0, 0);
        // 20 frames after the hero moves to the far right, every kind still has rotateLeft on.
        Run(s, 0.4f);
        foreach (MonoBehaviour c in Kinds(s)) Assert.True((bool)Field(c, "rotateLeft"));
        // Three frames later every kind has turned, so the delay lies between 20 and 23 frames.
        Run(s, 0.06f);
        foreach (MonoBehaviour c in Kinds(s))
        {
            Assert.False((bool)Field(c, "rotateLeft"));
            Assert.Equal(1, c.transform.right.x, 4);
        }
    }
}
