/*
 * Tests that spawn each skill object as the game would, drive it with simulated frames, timed runs
 * and trigger contacts, then check what it leaves behind: which objects appear, where they are,
 * which way they face, what damage data they carry and which sounds play. Place sets up a spawned
 * object, All counts live objects by name, Angle reads facing, Played counts clips and Spell
 * checks damage fields and room parenting. Each test begins from TestScene.Start. Destruction is
 * checked only after Engine.Frame, since a destroyed Unity object compares equal to null only once
 * its frame has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Each skill object, placed as the game spawns it, run through frames and contacts.</summary>
public class SkillObjectTests
{
    /// <summary>A skill object spawned by the game: hero, damage 10 and level 2 set on its script.</summary>
    static GameObject Place(Scene s, GameObject prefab, float x, float y, float z = 0)
    {
        // The z argument is a rotation about the z axis, not a depth; the position's z is always
        // 0, so z = -90 turns the object's right vector to point straight down.
        GameObject go = Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, z));
        // Each name selects its value in the ternary: the hero object, the float 10 or the boxed
        // int 2. The types must match the script's fields. Only the first MonoBehaviour found on
        // the object is set.
        foreach (string field in new[] { "hero", "damage", "level" })
            Scene.Set(go.GetComponent<MonoBehaviour>(), field, field == "hero" ? s.hero : field == "damage" ? 10f : (object)2);
        return go;
    }

    /// <summary>Every live object of that name.</summary>
    static List<GameObject> All(string name)
    {
        var list = new List<GameObject>();
        // GameObject.Find returns only the first match, so each found object is renamed "counted"
        // to hide it from the next search. The loop ends when no object of that name is left,
        // which gives an empty list if there were none.
        for (GameObject go; (go = GameObject.Find(name)) != null; go.name = "counted") list.Add(go);
        // The original names are restored so later Find and All calls still see these objects.
        foreach (GameObject go in list) go.name = name;
        return list;
    }

    /// <summary>
    /// The null-conditional skips null entries in the played list instead of throwing on them.
    /// </summary>
    static int Played(Scene s, string clip) { return s.canvas.GetComponent<AudioSource>().played.Count(c => c?.name == clip); }

    /// <summary>
    /// Atan2 gives -180 to 180 degrees; adding 360 and taking the remainder maps this to [0, 360).
    /// For example, right = (0, -1) gives -90, then 270, which is the value the tests use for
    /// pointing down.
    /// </summary>
    static float Angle(GameObject go) { Vector3 r = go.transform.right; return (float)((Math.Atan2(r.y, r.x) * 180 / Math.PI + 360) % 360); }

    static void Spell(Scene s, GameObject go, float damage, int level)
    {
        SpellDamage sd = go.GetComponent<SpellDamage>();
        // The tuple comparison checks hero, damage and level together, so a failure shows all
        // three values at once.
        Assert.Equal((s.hero, damage, level), (sd.hero, sd.damage, sd.SkillLevel));
        // Spawned spells must be parented to the current room's transform.
        Assert.Same(s.room.transform, go.transform.parent);
    }

    [Fact]
    public void FireSwordSkill2FliesLeavesABonefireOnGroundUnlessACloneAndBurstsOnAnEnemyWithHamLight()
    {
        Scene s = TestScene.Start();
        GameObject skill = Place(s, s.fireSwordSkill_2, 0, 5, -90);
        // The skill points down and falls from y = 5 to y = 1 in 0.1 s of run time.
        Engine.Run(0.1f);
        Assert.Equal(1, skill.transform.position.y, 3);
        // Touching ground must leave a Bonefire at the contact height, an explosion and one
        // DestroySound, and the skill must be destroyed.
        Scene.Contact(skill, "OnTriggerEnter2D", s.ground);
        Engine.Frame();
        Spell(s, GameObject.Find("Bonefire(Clone)"), 10, 2);
        Assert.Equal(1, GameObject.Find("Bonefire(Clone)").transform.position.y, 3);
        Assert.True(skill == null && GameObject.Find("FireSwordExplosion(Clone)") != null);
        Assert.Equal(1, Played(s, "DestroySound"));

        GameObject clone = Place(s, s.fireSwordSkill_2, 0, 5);
        // A clone leaves no Bonefire on ground, and an enemy contact alone does not end it.
        clone.GetComponent<FireSwordSkill_2>().fireClone = true;
        Scene.Contact(clone, "OnTriggerEnter2D", s.ground);
        Scene.Contact(s.archer, "OnTriggerEnter2D", clone);
        Engine.Frame();
        Assert.Single(All("Bonefire(Clone)"));
        // With hamLight_1 set, the next enemy contact bursts the clone and adds a second Bonefire,
        // so the clone flag suppresses only the ground Bonefire.
        clone.GetComponent<FireSwordSkill_2>().hamLight_1 = true;
        Scene.Contact(s.archer, "OnTriggerEnter2D", clone);
        Engine.Frame();
        Assert.True(clone == null);
        Assert.Equal(2, All("Bonefire(Clone)").Count);

        GameObject far = Place(s, s.fireSwordSkill_2, 0, 5);
        // Leaving the destroy zone removes the skill without adding a Bonefire.
        Scene.Contact(far, "OnTriggerExit2D", s.destrZone);
        Engine.Frame();
        Assert.True(far == null);
        Assert.Equal(2, All("Bonefire(Clone)").Count);
    }

    [Fact]
    public void TyphoonsAndIceDaggerEmitterMoveShootOnTheirCyclesAndEndOnTime()
    {
        Scene s = TestScene.Start();
        GameObject fire = Place(s, s.fireTyphoon, 0, 0);
        GameObject ice = Place(s, s.typhIce, 0, 10);
        GameObject dagger = Place(s, s.iceDagSkill_1, 0, 20);
        Engine.Run(1);
        // After 1 s both typhoons have moved to x = 10 and the dagger emitter to x = 20, with
        // values rounded to 3 places to absorb float drift.
        Assert.Equal((10f, 10f, 20f), ((float)Math.Round(fire.transform.position.x, 3), (float)Math.Round(ice.transform.position.x, 3), (float)Math.Round(dagger.transform.position.x, 3)));
        List<GameObject> fireballs = All("TyphoonFireball(Clone)");
        fireballs.ForEach(f => Spell(s, f, 10, 2));
        // The fireballs alternate sides in the order Find returns them: left, right, left.
        Assert.Equal(new[] { true, false, true }, fireballs.Select(f => f.transform.right.x < 0));
        List<GameObject> spears = All("TyphIceSpear(Clone)");
        // 18 spears are 3 volleys of 6. Their angle set is 11 degrees either side of horizontal
        // (0, 180) on both sides: 349 and 11, 169 and 191.
        Assert.Equal(18, spears.Count);
        Assert.Equal(new[] { 0, 11, 169, 180, 191, 349 }, spears.Select(t => (int)Math.Round(Angle(t))).Distinct().OrderBy(a => a));
        Assert.All(spears, t => Assert.Equal((45f, SpellDamage.MissileType.onlyEnemy), (t.GetComponent<SpellDamage>().speed, t.GetComponent<SpellDamage>().type)));
        Assert.Equal(4, All("IceDagThorn(Clone)").Count);
        Assert.All(All("IceDagThorn(Clone)"), t => Assert.Equal(270, Angle(t), 2));

        // By 2.2 s the dagger emitter has ended after 5 thorns. The ice typhoon ends by 3.2 s with
        // 42 spears (7 volleys of 6), and the fire typhoon by 5.4 s with 15 fireballs.
        Engine.Run(1.2f);
        Assert.True(dagger == null);
        Assert.Equal(5, All("IceDagThorn(Clone)").Count);
        Engine.Run(1);
        Assert.True(ice == null && fire != null);
        Assert.Equal(42, All("TyphIceSpear(Clone)").Count);
        Engine.Run(2.2f);
        Assert.True(fire == null);
        fireballs = All("TyphoonFireball(Clone)");
        Assert.Equal(15, fireballs.Count);
        // The sound count is one per fireball, one per 6-spear volley and one per thorn: 15 + 7 +
        // 5.
        Assert.Equal(15 + 7 + 5, Played(s, "spawnSound"));
        // The slope y/|x| keeps each fireball within roughly 15 degrees of horizontal on either
        // side, with half a degree of slack. More than 3 distinct slopes shows that the angles
        // vary.
        Assert.All(fireballs, f => Assert.InRange(f.transform.right.y / Math.Abs(f.transform.right.x), Math.Tan(-14.5 * Math.PI / 180), Math.Tan(15.5 * Math.PI / 180)));
        Assert.True(fireballs.Select(f => Math.Round(f.transform.right.y, 3)).Distinct().Count() > 3);
    }

    [Fact]
    public void EarthTyphoonFireRainAndIceSpearVolleyShootFromWhereTheyStandAndEndOnTime()
    {
        Scene s = TestScene.Start();
        GameObject earth = Place(s, s.earthTyphoon, 0, 0);
        GameObject rain = Place(s, s.fireSpear_3, 0, 20);
        GameObject volley = Place(s, s.spearIce_2, 0, -40);
        Engine.Run(1);
        List<GameObject> thorns = All("EarthThorn(Clone)");
        Assert.Equal(10, thorns.Count);
        // Thorn i lies in the 72-degree sector numbered i % 5. The first 10 thorns are therefore
        // two rounds of five, one in each fifth of the circle.
        for (int i = 0; i < 10; i++) Assert.InRange(Angle(thorns[i]), i % 5 * 72, i % 5 * 72 + 72);
        List<GameObject> fireballs = All("FireRain(Clone)");
        Assert.Equal(8, fireballs.Count);
        Assert.All(fireballs, f => Assert.Equal(270, Angle(f), 2));
        // Rain x positions are whole numbers from -18 to 17 around a spawner at x = 0.
        Assert.All(fireballs, f => Assert.True(f.transform.position.x % 1 == 0 && f.transform.position.x >= -18 && f.transform.position.x <= 17));
        List<GameObject> spears = All("IceSpearThorn(Clone)");
        Assert.Equal(4, spears.Count);
        // Volley spears sit at whole-number heights from -49 to -32 around a spawner at y = -40.
        Assert.All(spears, t => Assert.True(t.transform.position.y % 1 == 0 && t.transform.position.y >= -49 && t.transform.position.y <= -32));
        thorns.Concat(fireballs).Concat(spears).ToList().ForEach(t => Spell(s, t, 10, 2));

        // At 3.2 s the rain and the volley have ended with 18 and 9 objects, while the earth
        // typhoon keeps going until 5.4 s and reaches 40 thorns.
        Engine.Run(2.2f);
        Assert.True(rain == null && volley == null && earth != null);
        Assert.Equal((18, 9), (All("FireRain(Clone)").Count, All("IceSpearThorn(Clone)").Count));
        Engine.Run(2.2f);
        Assert.True(earth == null);
        Assert.Equal(40, All("EarthThorn(Clone)").Count);
        Assert.Equal(8 + 9 + 9, Played(s, "spawnSound"));
    }

    [Fact]
    public void IceSpear3LinesSpearsAboveFromTheSideTheHeroFacesAtSpawn()
    {
        Scene s = TestScene.Start();
        foreach (bool left in new[] { false, true })
        {
            // The hero's facing is set before the spawn and flipped after every frame, so the
            // expected order shows that the side is fixed when the object spawns.
            s.HC.RotateLeft = left;
            GameObject skill = Place(s, s.iceSpear_3, 0, 0);
            var xs = new List<float>();
            for (int i = 0; i < 40; i++)
            {
                Engine.Frame();
                s.HC.RotateLeft = !left;
                // Only spears still at the spawn height y = 16 are taken, so each spear is
                // collected in the frame it appears.
                List<GameObject> spawned = All("IceRainSpear(Clone)").Where(t => t.transform.position.y == 16).ToList();
                spawned.ForEach(t => Assert.Equal((left ? 240 : 300, 63f, 5f), ((int)Math.Round(Angle(t)), t.GetComponent<SpellDamage>().speed, t.transform.localScale.x)));
                xs.AddRange(spawned.Select(t => t.transform.position.x));
            }
            // Six spears are spaced 8 apart from -20 to 20, starting on the side opposite the
            // facing; one spawn sound per spear gives 12 over both runs.
            Assert.Equal(left ? new float[] { 20, 12, 4, -4, -12, -20 } : new float[] { -20, -12, -4, 4, 12, 20 }, xs);
            Assert.True(skill == null);
        }
        Assert.Equal(12, Played(s, "spawnSound"));
    }

    [Fact]
    public void EarthballIceDaggerAndTurretMissilesTurnIntoTheirObjectsOnGround()
    {
        Scene s = TestScene.Start();
        GameObject ball = Place(s, s.earthball, 0, 2);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -20);
        GameObject dagger = Place(s, s.iceDagSkill_2, 5, 2, 45);
        GameObject missile = Place(s, s.iceTurMissile, 10, 2);
        // The earthball ignores the destroy zone and stays alive until it touches ground.
        Scene.Contact(ball, "OnTriggerEnter2D", s.destrZone);
        Assert.True(ball != null);
        foreach (GameObject go in new[] { ball, dagger, missile }) Scene.Contact(go, "OnTriggerEnter2D", s.ground);
        Engine.Frame();
        // Ground turns all three missiles into their objects: one explosion sound for the
        // earthball and an install sound for each of the other two.
        Assert.True(ball == null && dagger == null && missile == null);
        Assert.Equal((1, 2), (Played(s, "expSound"), Played(s, "instSound")));

        GameObject blast = GameObject.Find("EarthExplosion(Clone)");
        // The explosion carries damage 112, not the 10 set by Place.
        Spell(s, blast, 112, 2);
        Assert.Equal(0, blast.transform.position.x);
        GameObject trap = GameObject.Find("IceTrap(Clone)");
        Spell(s, trap, 10, 2);
        // The trap faces angle 0 even though its dagger was spawned at 45 degrees.
        Assert.Equal((5f, 0f), (trap.transform.position.x, Angle(trap)));
        GameObject turret = GameObject.Find("IceTurret(Clone)");
        Assert.Equal((s.hero, 10f, 2, 10f), (turret.GetComponent<iceTurret>().hero, turret.GetComponent<iceTurret>().damage, turret.GetComponent<iceTurret>().level, turret.transform.position.x));

        // After 0.6 s the turret has fired one pair of shards, one facing each way. By 3.5 s it
        // has ended with 12 shards, which is 6 pairs.
        Engine.Run(0.6f);
        List<GameObject> shards = All("IceTurretShard(Clone)");
        Assert.Equal(2, shards.Count);
        Spell(s, shards[0], 10, 2);
        Spell(s, shards[1], 10, 2);
        Assert.Equal((0, 180), ((int)Angle(shards[0]), (int)Math.Round(Angle(shards[1]))));
        Engine.Run(2.9f);
        Assert.True(turret == null);
        Assert.Equal(12, All("IceTurretShard(Clone)").Count);
    }

    [Fact]
    public void PoisonSnakeLocksOnTheFirstEnemyFacesItSpitsAndLetsGoOfTheDead()
    {
        Scene s = TestScene.Start();
        // The rotation turns the hero to face left, and the snake spawns facing the same way.
        s.hero.transform.rotation = Quaternion.Euler(0, 180, 0);
        GameObject missile = Place(s, s.snakeMissile, 100, 0);
        Scene.Contact(missile, "OnTriggerEnter2D", s.ground);
        Engine.Frame();
        GameObject snake = GameObject.Find("PoisonSnake(Clone)");
        Assert.True(missile == null && snake.transform.right.x < 0);
        Assert.Equal((s.hero, s.hero, 10f), (snake.GetComponent<poisonSnake>().hero, snake.GetComponent<playSoundEvent>().hero, snake.GetComponent<poisonSnake>().damage));
        Assert.Equal(1, Played(s, "instSound"));

        // The ground is ignored, the giant is taken as the first enemy, and the later archer
        // contact does not replace it. The snake turns to face the giant.
        Scene.Contact(snake, "OnTriggerStay2D", s.ground);
        Scene.Contact(snake, "OnTriggerStay2D", s.giant);
        Scene.Contact(snake, "OnTriggerStay2D", s.archer);
        Assert.Same(s.giant, snake.GetComponent<poisonSnake>().enemy);
        Assert.True(snake.transform.right.x > 0);
        snake.SendMessage("spawnMissile");
        GameObject spit = GameObject.Find("SnakeSpit(Clone)");
        Spell(s, spit, 10, 0);
        // The spit starts at (101, 1), one unit ahead of and above the snake, faces right and
        // carries level 0.
        Assert.Equal((101f, 1f, 1f), (spit.transform.position.x, spit.transform.position.y, spit.transform.right.x));
        Assert.Equal(1, Played(s, "spawnSound"));

        // Once the giant's health is 0, the snake lets it go after a frame, takes the archer and
        // turns back to face left.
        s.giant.GetComponent<EnemyStats>().health = 0;
        Engine.Frame();
        Scene.Contact(snake, "OnTriggerStay2D", s.archer);
        Assert.Same(s.archer, snake.GetComponent<poisonSnake>().enemy);
        Assert.True(snake.transform.right.x < 0);
    }

    [Fact]
    public void LightningSpearFiresOneBoltAtTheEnemyAndPoisonBallsExplodeAtOnce()
    {
        Scene s = TestScene.Start();
        GameObject spear = Place(s, s.spearLight_5, 0, 0);
        GameObject poison = Place(s, s.poisonSkill_3, 50, 0);
        Engine.Frame();
        // A ground contact fires no bolt. The first enemy fires one, and the giant's contact that
        // follows adds none.
        Scene.Contact(spear, "OnTriggerEnter2D", s.ground);
        Assert.Null(GameObject.Find("LightningBolt(Clone)"));
        Scene.Contact(spear, "OnTriggerEnter2D", s.archer);
        Scene.Contact(spear, "OnTriggerEnter2D", s.giant);
        GameObject bolt = GameObject.Find("LightningBolt(Clone)");
        Spell(s, bolt, 10, 0);
        // The bolt's direction is (15, 2) normalized: 15 squared plus 2 squared is 229.
        Assert.Equal(15 / Math.Sqrt(229), bolt.transform.right.x, 4);
        Assert.Equal(2 / Math.Sqrt(229), bolt.transform.right.y, 4);
        Assert.Equal((0f, 1f), (bolt.transform.position.x, bolt.transform.position.y));
        Assert.Equal(1, Played(s, "FireSword_1_Sound"));
        Engine.Frame();
        Assert.True(spear == null);
        Assert.Single(All("LightningBolt(Clone)"));

        Assert.True(poison == null);
        List<GameObject> blasts = All("PoisonExplosion(Clone)");
        // The poison ball bursts on the first frame into four blasts 4 apart, at offsets -6, -2, 2
        // and 6 from x = 50, with a single explosion sound.
        Assert.Equal(new[] { 44f, 48f, 52f, 56f }, blasts.Select(b => b.transform.position.x));
        blasts.ForEach(b => Spell(s, b, 10, 0));
        Assert.Equal(1, Played(s, "expSound"));
    }

    [Fact]
    public void HammerDustRisesOncePerSwingInItsWindowAndCastsTheLevel5RuneSpell()
    {
        Scene s = TestScene.Start();
        BoxCollider2D box = s.hammerDust.GetComponent<BoxCollider2D>();
        s.HC.attack = true;
        s.HC.attackAnim = 0.1f;
        Engine.Frame();
        // At attackAnim 0.1 the collider is off, so the ground contact below spawns nothing. At
        // 0.4 it is on.
        Assert.False(box.enabled);
        Scene.Contact(s.hammerDust, "OnTriggerStay2D", s.ground);
        s.HC.attackAnim = 0.4f;
        Engine.Frame();
        Assert.True(box.enabled);
        // Two contacts in the same swing give one dust at (6, -1) with scale 3, and one sound.
        Scene.Contact(s.hammerDust, "OnTriggerStay2D", s.ground);
        Scene.Contact(s.hammerDust, "OnTriggerStay2D", s.ground);
        GameObject dust = GameObject.Find("WeaponDust(Clone)");
        Assert.Equal((6f, -1f, 3f), (dust.transform.position.x, dust.transform.position.y, dust.transform.localScale.x));
        Assert.Single(All("WeaponDust(Clone)"));
        Assert.Equal(1, Played(s, "sound"));
        Assert.Null(GameObject.Find("hamIce_5(Clone)"));

        s.HS.Runes_1 = s.runes[5];
        s.runes[5].GetComponent<runeScript>().runeLevel = 5;
        s.runes[5].GetComponent<runeScript>().Skill_5_Chance = 100;
        // A frame at 0.1 rearms the swing. With the slot-1 rune at level 5 and a 100 chance, the
        // next contact also casts hamIce_5, whose spike has damage 6 and level 3.
        s.HC.attackAnim = 0.1f;
        Engine.Frame();
        s.HC.attackAnim = 0.4f;
        Scene.Contact(s.hammerDust, "OnTriggerStay2D", s.ground);
        GameObject ice = GameObject.Find("hamIce_5(Clone)");
        SpellDamage spike = ice.GetComponent<LinkToObjects>().Obj_1.GetComponent<SpellDamage>();
        Assert.Equal((s.hero, 6f, 3, s.room.transform), (spike.hero, spike.damage, spike.SkillLevel, ice.transform.parent));
        Assert.Same(s.hero, ice.GetComponent<playSoundEvent>().hero);

        // Turning slot 1 off and putting rune 6 in slot 2 swaps the cast for two hamLight_5 bolts
        // facing 0 and 180 degrees. The count of 3 dusts shows one dust per swing.
        s.HS.isEquip_1 = false;
        s.HS.Runes_2 = s.runes[6];
        s.runes[6].GetComponent<runeScript>().runeLevel = 5;
        s.runes[6].GetComponent<runeScript>().Skill_5_Chance = 100;
        s.HC.attackAnim = 0.1f;
        Engine.Frame();
        s.HC.attackAnim = 0.4f;
        Scene.Contact(s.hammerDust, "OnTriggerStay2D", s.ground);
        List<GameObject> bolts = All("hamLight_5(Clone)");
        bolts.ForEach(b => Spell(s, b, 6, 0));
        Assert.Equal(new[] { 0, 180 }, bolts.Select(b => (int)Math.Round(Angle(b))));
        Assert.Equal((3, 1), (All("WeaponDust(Clone)").Count, Played(s, "hamLightCast_5")));
    }

    [Fact]
    public void LaserDebuffBlastFollowsTheEnemyAndHitsIt()
    {
        Scene s = TestScene.Start();
        EnemyStats es = s.archer.GetComponent<EnemyStats>();
        // The debuff spawns one blast on the next frame, which carries damage 4 and targets the
        // enemy's DamagePosition.
        es.RuneDebuff(4, 2, 7);
        Engine.Frame();
        GameObject blast = GameObject.Find("laserDebExp(Clone)");
        Spell(s, blast, 4, 0);
        Assert.Same(es.DamagePosition, blast.GetComponent<debLas>().enemy);
        Assert.Equal(1, Played(s, "laserDebExpSound"));
        s.archer.transform.position = new Vector3(30, 0, 0);
        Engine.Frame();
        // The blast follows the moved enemy to x = 30, at y = 3.
        Assert.Equal((30f, 3f), (blast.transform.position.x, blast.transform.position.y));
        Scene.Contact(s.archer, "OnTriggerEnter2D", blast);
        // Health reads 96 after the blast's contact with damage 4.
        Assert.Equal(96, es.health);
    }
}
