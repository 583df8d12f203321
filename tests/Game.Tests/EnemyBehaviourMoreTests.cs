/*
 * Drives the frostbitten, giant, swamp guard, toxic and werewolf through a fresh scene from
 * TestScene.Start, stepping time with Engine.Frame and Engine.Run. Trigger contacts are faked with
 * Scene.Contact, and animation events are fired with SendMessage. Controller state is read by
 * field name through reflection. Most facts share one order: NewRoom comes first, so that later
 * spawns can be checked against the cloned room. Wake comes next, then the attacks, StaggerAndStun
 * and DiesOnce. Run and Fight keep the hero pinned at a fixed x offset before every frame, so the
 * distance to the enemy stays fixed while it moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Enemy behaviour of the frostbitten, the giant, the swamp guard, the toxic and the werewolf.</summary>
public class EnemyBehaviourMoreTests
{
    static Animator An(GameObject e) { return e.GetComponent<Animator>(); }

    static Vector2 Vel(GameObject e) { return e.GetComponent<Rigidbody2D>().velocity; }

    /// <summary>
    /// Sound assertions look in the played list of the AudioSource on the scene canvas.
    /// </summary>
    static List<AudioClip> Played(Scene s) { return s.canvas.GetComponent<AudioSource>().played; }

    static MonoBehaviour Ctl(GameObject e)
    {
        // The ?? chain groups to the right, so the cast on the last operand makes every step, and
        // the whole chain, MonoBehaviour; it gives the first of the five controllers the enemy
        // has.
        return e.GetComponent<FrostbittenCont>() ?? e.GetComponent<GiantCont>() ?? e.GetComponent<SwampGuardCont>() ?? e.GetComponent<ToxicCont>() ?? (MonoBehaviour)e.GetComponent<WerewolfCont>();
    }

    /// <summary>
    /// Type.GetField(string) finds only public fields, so a name that is not public gives null, and
    /// GetValue then throws.
    /// </summary>
    static object Get(MonoBehaviour c, string field) { return c.GetType().GetField(field).GetValue(c); }

    /// <summary>
    /// The hero keeps the enemy's y and z; a negative dx puts the hero on the enemy's left.
    /// </summary>
    static void Place(Scene s, GameObject e, float dx) { s.hero.transform.position = e.transform.position + new Vector3(dx, 0, 0); }

    /// <summary>Runs frames with the hero kept dx from the enemy until done or max seconds; returns the time it took.</summary>
    static float Run(Scene s, GameObject e, float dx, Func<bool> done, float max = 30)
    {
        float t = 0;
        // Done is checked before each frame, and t grows by 0.02 per frame; reaching max ends the
        // loop without failing, so callers that need done must assert it themselves.
        for (; !done() && t < max; t += 0.02f) { Place(s, e, dx); Engine.Frame(); }
        return t;
    }

    /// <summary>Runs frames with the hero dx from the enemy until each named Animator bool has been on; each time one turns on, the host fires its events.</summary>
    static void Fight(Scene s, GameObject e, float dx, Dictionary<string, Action> events)
    {
        // Seen records every bool that has been on at least once; on holds the bools that are on
        // right now, so each action fires only when its bool turns on, not on every frame it stays
        // on.
        var seen = new HashSet<string>();
        var on = new HashSet<string>();
        Run(s, e, dx, () =>
        {
            foreach (var ev in events)
                if (!An(e).GetBool(ev.Key)) on.Remove(ev.Key);
                else if (on.Add(ev.Key)) { seen.Add(ev.Key); ev.Value(); }
            return seen.Count == events.Count;
        }, 90);
        // Both key sets are sorted before comparing, so after a 90 s timeout the failure shows
        // which attack bools never came on.
        Assert.Equal(events.Keys.OrderBy(k => k), seen.OrderBy(k => k));
    }

    /// <summary>On its feet, the enemy wakes facing the hero dx from it: by its aggro trigger, which only the hero sets off, or else by a blow.</summary>
    static void Wake(Scene s, GameObject e, float dx)
    {
        // Either object may be missing; the enemy's name plus Ground or Agr finds its feet trigger
        // and its aggro trigger.
        GameObject feet = GameObject.Find(e.name + "Ground"), agr = GameObject.Find(e.name + "Agr");
        // The feet touching the ground put the enemy on its feet before it wakes.
        if (feet != null) Scene.Contact(feet, "OnTriggerStay2D", s.ground);
        Place(s, e, dx);
        if (agr == null)
        {
            s.HC.attack = true;
            Scene.Contact(e, "OnTriggerEnter2D", s.weapon);
            s.HC.attack = false;
            // Kinds without an aggro trigger must show health 80 after the one weapon blow.
            Assert.Equal(80, e.GetComponent<EnemyStats>().health);
        }
        else
        {
            // The ground entering the aggro trigger must leave agr off; only the hero's touch at
            // the next line wakes it.
            Scene.Contact(agr, "OnTriggerEnter2D", s.ground);
            Assert.False((bool)Get(Ctl(e), "agr"));
            Scene.Contact(agr, "OnTriggerEnter2D", s.hero);
        }
        // A woken enemy is either in its cooldown or, when the waking blow staggered it, showing
        // DmgTaken.
        Assert.True((bool)Get(Ctl(e), "agr") && ((bool)Get(Ctl(e), "cooldown") || An(e).GetBool("DmgTaken")));
        Assert.Equal(dx < 0, Get(Ctl(e), "rotateLeft"));
    }

    /// <summary>The room the hero moves on to, as TransRoom spawns it; roomUpdate points the enemy's spawns at it.</summary>
    static Transform NewRoom(Scene s, GameObject e)
    {
        // The next room is a clone of s.room, named with (Clone); the tests compare spawn parents
        // with this clone's transform.
        s.HS.nextRoomObjects = UnityEngine.Object.Instantiate(s.room);
        e.SendMessage("roomUpdate");
        return s.HS.nextRoomObjects.transform;
    }

    /// <summary>An enemy's hit box or missile touches the hero, once the hero can be hit again: the health it takes.</summary>
    static float Hurt(Scene s, GameObject hit)
    {
        while (s.HC.damageTaken || s.HC.damageTakenCD) Engine.Frame();
        float h = s.HS.health;
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", hit);
        // The hero's velocity is zeroed after the contact, so later Place calls start from rest.
        s.hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        return h - s.HS.health;
    }

    /// <summary>DMG pushes it away from the hero into its stagger; EnemyStats' stun then holds it still, attacking nothing, until it ends.</summary>
    static void StaggerAndStun(Scene s, GameObject e)
    {
        Scene.Set(Ctl(e), "dmgChance", 100f);
        // With the hero 5 to the left, a push away from the hero is toward +x, so the velocity
        // checked below is +20.
        Place(s, e, -5);
        e.SendMessage("DMG", 100);
        Assert.True(An(e).GetBool("DmgTaken"));
        Assert.Equal(20, Vel(e).x);

        EnemyStats es = e.GetComponent<EnemyStats>();
        es.debuff(0, 1, 1);
        // The assertions that follow time the stun: x is unchanged over one frame and 0.9 s, and
        // the stun and DmgTaken are gone 0.1 s later.
        Engine.Frame();
        float x = e.transform.position.x;
        Engine.Run(0.9f);
        Assert.Equal(x, e.transform.position.x);
        Assert.Equal(1, An(e).GetFloat("dType"));
        // While stunned it is still shown staggered, but neither cooldown nor runBack may be on.
        Assert.True(An(e).GetBool("DmgTaken") && !(bool)Get(Ctl(e), "cooldown") && !(bool)Get(Ctl(e), "runBack"));
        Engine.Run(0.1f);
        Assert.False(es.stun || An(e).GetBool("DmgTaken"));
    }

    static void DiesOnce(Scene s, GameObject e)
    {
        e.GetComponent<EnemyStats>().health = 0;
        // Kills must be exactly 1, so the death may not be counted again on each frame of the 0.2
        // s.
        Engine.Run(0.2f);
        Assert.True(An(e).GetBool("Dead"));
        Assert.Equal(1, s.HS.kills);
    }

    static GameObject Trophy(string name)
    {
        // A drop may be either of two trophy prefabs; it is found by its clone name.
        return GameObject.Find(name + "Trophy_1(Clone)") ?? GameObject.Find(name + "Trophy_2(Clone)");
    }

    [Fact]
    public void FrostbittenSpikesLungesStaggersAndDies()
    {
        Scene s = TestScene.Start();
        GameObject e = s.frostbitten;
        FrostbittenCont c = e.GetComponent<FrostbittenCont>();
        // NewRoom comes before Wake so that the spike's parent can be checked against the cloned
        // room.
        Transform room = NewRoom(s, e);
        Wake(s, e, -25);

        // 25 away only the spike attack reaches, after 3.5 times its wait; the spikes ride above it as it charges.
        Assert.InRange(Run(s, e, -25, () => An(e).GetBool("Attack_3")), 3.5f, 7.2f);
        GameObject spike = GameObject.Find("IceSpike(Clone)");
        Assert.Same(room, spike.transform.parent);
        LinkToObjects parts = spike.GetComponent<LinkToObjects>();
        // Each of the spike's four parts must already point its EnemyDamage at the hero when it
        // spawns.
        Assert.All(new[] { parts.Obj_1, parts.Obj_2, parts.Obj_3, parts.Obj_4 }, p => Assert.Same(s.hero, p.GetComponent<EnemyDamage>().hero));
        e.SendMessage("SPIKES");
        Assert.Contains(c.spikes, Played(s));
        // X is taken before the hit and the 2 s wait, so the check after cooldown measures the
        // whole charge: 46.5 to 48.5 units to the left.
        float x = e.transform.position.x;
        Assert.Equal(18.35, Hurt(s, parts.Obj_1), 2);
        Assert.True(s.HC.ice);
        Run(s, e, -25, () => false, 2);
        Assert.Equal(e.transform.position.x, spike.transform.position.x);
        Run(s, e, -25, () => c.cooldown);
        Assert.InRange(x - e.transform.position.x, 46.5f, 48.5f);

        // Close by it lunges at the hero.
        Run(s, e, -5, () => An(e).GetBool("Attack_1") || An(e).GetBool("Attack_2"));
        // Whichever lunge was chosen, its push goes toward the hero on the left: PUSH_1 gives -62
        // and PUSH_2 gives -40.
        e.SendMessage(c.attack_1 ? "PUSH_1" : "PUSH_2");
        Assert.Equal(c.attack_1 ? -62 : -40, Vel(e).x);
        e.SendMessage("WHOOSHSOUND");
        e.SendMessage("STOPVELOCITY");
        Assert.Equal(0, Vel(e).x);
        Assert.Contains(c.whoosh, Played(s));
        Assert.Equal(18.35, Hurt(s, GameObject.Find("FrostbittenHit")), 2);

        StaggerAndStun(s, e);
        // Once the stun ends it must be in a back jump or in its cooldown.
        Assert.True(c.backJump || c.cooldown);
        DiesOnce(s, e);
    }

    [Fact]
    public void GiantChasesSmashesAndDies()
    {
        Scene s = TestScene.Start();
        GameObject e = s.giant;
        GiantCont c = e.GetComponent<GiantCont>();
        // Set to 100 so that the Trophy lookup at the end finds a drop.
        c.chanceToDrop = 100;
        Transform room = NewRoom(s, e);

        // It wakes on a blow, which does not stagger it.
        Wake(s, e, -10);
        Assert.True(c.cooldown);

        // Beyond 25 it only walks at the hero.
        float x = e.transform.position.x;
        Run(s, e, -30, () => false, 3);
        Assert.False(c.attack_1 || c.attack_2 || c.attack_3 || c.runBack);
        // Held 30 away for 3 s, it covers 30 units to one decimal, so it walks 10 units a second
        // and starts no attack and no run back.
        Assert.Equal(x - 30, e.transform.position.x, 1);

        // Each attack bool, as it turns on, gets the sound and dust events named for it.
        Fight(s, e, -10, new Dictionary<string, Action> {
            ["Attack_1"] = () => { e.SendMessage("whooshSound"); e.SendMessage("smallWeapDust"); },
            ["Attack_2"] = () => { e.SendMessage("RUBBING"); e.SendMessage("smallWeapDust"); },
            ["Attack_3"] = () => { e.SendMessage("JUMPSOUND"); e.SendMessage("BigWeapDust"); } });
        Assert.Contains(c.whoosh, Played(s));
        Assert.Contains(c.bgWeapDust, Played(s));
        Assert.Contains(c.jumpSound, Played(s));
        Assert.Equal(18.35, Hurt(s, GameObject.Find("GiantHit")), 2);

        DiesOnce(s, e);
        Assert.Same(room, Trophy("Giant").transform.parent);
    }

    [Fact]
    public void SwampGuardWadesLeapsPoisonsSpinsStaggersAndDies()
    {
        Scene s = TestScene.Start();
        GameObject e = s.swampGuard, feet = GameObject.Find("SwampGuardGround");
        SwampGuardCont c = e.GetComponent<SwampGuardCont>();
        // At 100 the DMG sent inside Attack_1 always staggers it, which the Attack_1_2 check after
        // it relies on.
        c.dmgChance = 100;
        Transform room = NewRoom(s, e);

        // Its feet splash at the water line going in, once its first 0.2 s are over, and always coming out.
        Scene.Contact(feet, "OnTriggerEnter2D", s.swampWater);
        // An entry within the first 0.2 s makes no splash.
        Assert.Null(GameObject.Find("EnemyWaterSplash(Clone)"));
        Engine.Run(0.2f);
        Scene.Contact(feet, "OnTriggerEnter2D", s.swampWater);
        Assert.Equal(new Vector3(180, 1, 0), GameObject.Find("EnemyWaterSplash(Clone)").transform.position);
        Scene.Contact(feet, "OnTriggerExit2D", s.swampWater);
        // Two splash sounds: one from the second entry and one from the exit; the first entry made
        // none.
        Assert.Equal(2, Played(s).Count(a => a == s.HC.waterSplash));

        Wake(s, e, -10);
        int clouds = 0;
        Fight(s, e, -10, new Dictionary<string, Action> {
            ["Attack_1"] = () =>
            {
                // 0.9 s into Attack_1 it has leapt toward the hero at (-51, 37).
                Engine.Run(0.9f);
                Assert.Equal(new Vector2(-51, 37), Vel(e));
                // Its feet leave the ground, then attack_1_down drives it down at (-18, -85).
                Scene.Contact(feet, "OnTriggerExit2D", s.ground);
                e.SendMessage("attack_1_down");
                Assert.Equal(new Vector2(-18, -85), Vel(e));
                Engine.Frame();
                // Touching the ground again switches it to Attack_1_2 and stops it dead.
                Scene.Contact(feet, "OnTriggerStay2D", s.ground);
                Engine.Frame();
                Assert.True(An(e).GetBool("Attack_1_2"));
                Assert.Equal(new Vector2(0, 0), Vel(e));
                e.SendMessage("attack_1_2_sound");
                // A staggering DMG cuts the smash off and clears Attack_1_2.
                e.SendMessage("DMG", 100);
                Assert.False(An(e).GetBool("Attack_1_2"));
            },
            ["Attack_2"] = () =>
            {
                e.SendMessage("attack_2_rdySound");
                e.SendMessage("InstPoisCloud");
                GameObject cloud = GameObject.Find("PoisonCloud(Clone)");
                Assert.Same(room, cloud.transform.parent);
                // The cloud spawns 2 units to the enemy's left, on the hero's side, to 3 decimals.
                Assert.Equal(e.transform.position.x - 2, cloud.transform.position.x, 3);
                // Clouds counts the casts, so only the first cloud is checked for damage and
                // poison; later casts only check where the cloud is.
                if (clouds++ > 0) return;
                Assert.Equal(9.17, Hurt(s, cloud), 2);
                Assert.True(s.HS.poison);
            },
            ["Attack_3"] = () =>
            {
                e.SendMessage("attack_3_1");
                // The spin pushes toward the hero twice: -47 at attack_3_1, then -33 at
                // attack_3_2.
                Assert.Equal(-47, Vel(e).x);
                e.SendMessage("attack_3_2");
                Assert.Equal(-33, Vel(e).x);
                e.SendMessage("SCREWSound");
            } });
        Assert.Contains(c.attack_1_smash, Played(s));
        Assert.Contains(c.ScrewSound, Played(s));
        Assert.Equal(18.35, Hurt(s, GameObject.Find("SwampGuardHit")), 2);

        StaggerAndStun(s, e);
        DiesOnce(s, e);
    }

    [Fact]
    public void ToxicShootsTwoMissilesStaggersAndDies()
    {
        Scene s = TestScene.Start();
        GameObject e = s.toxic;
        ToxicCont c = e.GetComponent<ToxicCont>();
        Transform room = NewRoom(s, e);
        // Woken 30 away, which is inside the 12 to 55 shooting band, so it only shoots.
        Wake(s, e, -30);

        // 12 to 55 away it only shoots, once its wait and 0.6 s more are over: a flat missile, then a lobbed one.
        Assert.InRange(Run(s, e, -30, () => GameObject.Find("ToxicMissile(Clone)") != null), 1.6f + 1.35f, 2.6f + 1.4f);
        Assert.True(An(e).GetBool("Attack"));
        Assert.Contains(c.attack_1_rdy, Played(s));
        GameObject m = GameObject.Find("ToxicMissile(Clone)");
        Assert.Same(room, m.transform.parent);
        Assert.Same(s.hero, m.GetComponent<EnemyDamage>().hero);
        // The first missile flies almost flat toward the hero at (-37, 5).
        Assert.Equal(new Vector2(-37, 5), Vel(m));
        Assert.Equal(13.76, Hurt(s, m), 2);
        Engine.Run(0.1f);
        // Looked up by the same name 0.1 s later, the missile is expected to be the lobbed one:
        // (-22, 23) with gravityScale 7.
        m = GameObject.Find("ToxicMissile(Clone)");
        Assert.Equal(new Vector2(-22, 23), Vel(m));
        Assert.Equal(7, m.GetComponent<Rigidbody2D>().gravityScale);
        Run(s, e, -30, () => c.cooldown);

        StaggerAndStun(s, e);
        Assert.True(c.cooldown);
        DiesOnce(s, e);
    }

    [Fact]
    public void WerewolfLeapsDashesStaggersAndDies()
    {
        Scene s = TestScene.Start();
        GameObject e = s.werewolf;
        WerewolfCont c = e.GetComponent<WerewolfCont>();
        // Set to 100 so that the Trophy lookup at the end finds a drop.
        c.chanceToDrop = 100;
        Transform room = NewRoom(s, e);
        Wake(s, e, -10);

        Fight(s, e, -10, new Dictionary<string, Action> {
            ["Attack_1"] = () => { e.SendMessage("AT_1"); Assert.Equal(new Vector2(-110, 30), Vel(e)); },
            ["Attack_1_1"] = () => { e.SendMessage("AT_1_1"); Assert.Equal(new Vector2(-75, 55), Vel(e)); },
            ["Attack_2"] = () =>
            {
                e.SendMessage("AT_2");
                Assert.Equal(-72, Vel(e).x);
                e.SendMessage("WHOOSHSOUND");
                e.SendMessage("STOPVELOCITY");
                Assert.Equal(0, Vel(e).x);
            },
            ["Attack_3"] = () =>
            {
                e.SendMessage("AT_3_RUN");
                float x = e.transform.position.x;
                Engine.Run(0.2f);
                // Over 0.2 s of the run, x must move by 0.2 times the current x velocity less 25,
                // to one decimal.
                Assert.Equal(x + 0.2f * (Vel(e).x - 25), e.transform.position.x, 1);
                e.SendMessage("AT_3_RUN_OFF");
            } });
        Assert.Contains(c.whoosh, Played(s));
        Assert.Equal(18.35, Hurt(s, GameObject.Find("WerewolfHit")), 2);

        StaggerAndStun(s, e);
        // After the stun it must be in its back dash.
        Assert.True(c.backDash);
        DiesOnce(s, e);
        Assert.Same(room, Trophy("Werewolf").transform.parent);
        // The werewolf's trophy carries equipment Number 2.
        Assert.Equal(2, Trophy("Werewolf").GetComponent<GetEquip>().Number);
    }

    [Fact]
    public void DifficultyScalesWaitsAndStaggerChance()
    {
        Scene s = TestScene.Start();
        foreach (int diff in new[] { 1, 3 })
        {
            // The setting is written before the copies are made, and the frame after it lets the
            // copies start under it.
            PlayerPrefs.SetInt("Diff", diff);
            // The method group Instantiate is used as the Select lambda, giving one fresh copy of
            // each kind.
            GameObject[] copies = new[] { s.frostbitten, s.giant, s.swampGuard, s.toxic, s.werewolf }.Select(UnityEngine.Object.Instantiate).ToArray();
            Engine.Frame();
            foreach (MonoBehaviour c in copies.Select(Ctl))
            {
                // Difficulty 1 gives waits of 1.3 to 2.6 s; difficulty 3 gives waits of 0.5 to 1
                // s.
                Assert.Equal(diff == 1 ? 1.3f : 0.5f, (float)Get(c, "MinCooldownDuration"), 4);
                Assert.Equal(diff == 1 ? 2.6f : 1f, (float)Get(c, "MaxCooldownDuration"), 4);
                // The giant is left out of the stagger-chance check; the others must have 50 at
                // difficulty 1 and 40 at difficulty 3.
                if (!(c is GiantCont)) Assert.Equal(diff == 1 ? 50 : 40, (float)Get(c, "dmgChance"), 4);
            }
        }
    }

    [Fact]
    public void StaggersEndInBackJumpsAndAttacksByTheirOdds()
    {
        Scene s = TestScene.Start();
        // Per stagger: the frostbitten back-jumps 62 in 100, else waits; the werewolf back-dashes 65 in 100; the swamp
        // guard by the hero leaps 2, clouds 1, spins 2 and back-jumps 13 in 18, from afar it always back-jumps; the toxic
        // waits, shoots or runs back, 1 in 3 each.
        // The frostbitten's BACKJUMPAFT chains a back jump 42 in 100 within 12 of the hero, never farther (a hit clears it between tries).
        var odds = new (GameObject e, float dx, string ev, string[] flags, float[] p)[] {
            (s.frostbitten, -5, null, new[] { "backJump", "cooldown" }, new[] { .62f, .38f }),
            (s.frostbitten, -5, "BACKJUMPAFT", new[] { "backJump" }, new[] { .42f }),
            (s.frostbitten, -20, "BACKJUMPAFT", new[] { "backJump" }, new[] { 0f }),
            (s.werewolf, -5, null, new[] { "backDash", "cooldown" }, new[] { .65f, .35f }),
            (s.swampGuard, -5, null, new[] { "attack_1", "attack_2", "attack_3", "backJump" }, new[] { 2 / 18f, 1 / 18f, 2 / 18f, 13 / 18f }),
            (s.swampGuard, -30, null, new[] { "backJump" }, new[] { 1f }),
            (s.toxic, -5, null, new[] { "cooldown", "runBack" }, new[] { 1 / 3f, 1 / 3f }) };
        foreach (var (e, dx, ev, flags, p) in odds)
        {
            MonoBehaviour c = Ctl(e);
            Scene.Set(c, "dmgChance", 100f);
            // Rows without an event give the stagger zero length, so one frame ends it and its
            // outcome can be read; rows with an event step no frame and give 9.
            Scene.Set(c, "dmgTakenDuration", ev == null ? 0f : 9f);
            Scene.Contact(GameObject.Find(e.name + "Ground"), "OnTriggerStay2D", s.ground);
            // AGR wakes it with no blow, so the only DMG calls are the 300 below.
            e.SendMessage("AGR");
            int[] n = new int[flags.Length];
            for (int i = 0; i < 300; i++)
            {
                Place(s, e, dx);
                e.SendMessage("DMG", 100);
                // Just after DMG, neither the BackJump nor the BackDash animation is on yet; each
                // outcome shows only after the frame or the event.
                Assert.False(An(e).GetBool("BackJump") || An(e).GetBool("BackDash"));
                if (ev == null) Engine.Frame(); else e.SendMessage(ev);
                for (int f = 0; f < flags.Length; f++) if ((bool)Get(c, flags[f])) n[f]++;
            }
            // Each rate must land within 0.1 of its odds over 300 tries; for 0.62 that is 156 to
            // 216 back jumps.
            for (int f = 0; f < flags.Length; f++) Assert.InRange(n[f] / 300f, p[f] - .1f, p[f] + .1f);
            // A stun ends whatever the stagger led to.
            e.GetComponent<EnemyStats>().debuff(0, 0.1f, 1);
            Engine.Frame();
            Assert.All(flags, f => Assert.False((bool)Get(c, f)));
            Assert.False(An(e).GetBool("BackJump") || An(e).GetBool("BackDash"));
            // The 0.1 s lets the stun run out before the next row starts.
            Engine.Run(0.1f);
        }
    }

    [Fact]
    public void TurnsToTheHeroOnlyAfterItsDelay()
    {
        Scene s = TestScene.Start();
        foreach (GameObject e in new[] { s.frostbitten, s.giant, s.swampGuard, s.toxic, s.werewolf })
        {
            MonoBehaviour c = Ctl(e);
            Place(s, e, -5);
            e.SendMessage("AGR");
            // With the hero 5 to the left, AGR faces it left at once.
            Assert.Equal(-1, e.transform.right.x, 4);
            Place(s, e, 5);
            Engine.Run(0.4f);
            // The hero has moved to the right, yet 0.4 s later it still faces left; by 0.5 s it
            // has turned.
            Assert.Equal(-1, e.transform.right.x, 4);
            Engine.Run(0.1f);
            Assert.Equal(1, e.transform.right.x, 4);
            Assert.False((bool)Get(c, "rotateLeft"));
        }
    }
}
