/*
 * Checks how EnemyStats and the enemy controllers react to the hero's attacks: weapon swings with
 * their runes and perks, difficulty scaling, damage over time, health bars and icons, deaths with
 * their rewards, saved bestiary entries, aggro and the ice slow. Each test builds its own scenes,
 * sets the hero controller's attack fields, delivers trigger contacts through Scene.Contact and
 * advances time with Engine.Frame or Engine.Run. Swing, EndSwing and Hit reproduce one weapon hit.
 * TakeText, Cont, ContTypes and Field use reflection and lookups to reach UI texts and controller
 * fields whose types differ per enemy, and InCulture runs a block under a chosen UI culture so
 * localised texts can be compared.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Type = HeroController.AttackType;

public class EnemyStatsTests
{
    static EnemyStats Stats(GameObject e) { return e.GetComponent<EnemyStats>(); }

    /// <summary>A swing of the hero reaching the enemies: the attack animation is on while the weapon touches them.</summary>
    static void Swing(Scene s, Type type, params GameObject[] enemies)
    {
        // Sets the attack type and arms the hit with attack on and attackAnim at 0.5 before the
        // weapon touches each enemy; no frame runs, so the caller decides when the swing ends.
        s.HC.type = type;
        s.HC.attack = true;
        s.HC.attackAnim = 0.5f;
        foreach (GameObject e in enemies) Scene.Contact(e, "OnTriggerEnter2D", s.weapon);
    }

    /// <summary>The attack animation ends.</summary>
    static void EndSwing(Scene s)
    {
        // Clearing both fields and running a frame ends the swing, so a later Swing counts as a
        // new attack rather than the same one touching again.
        s.HC.attack = false;
        s.HC.attackAnim = 0;
        Engine.Frame();
    }

    /// <summary>
    /// A whole hit in one call, so consecutive calls each deal damage.
    /// </summary>
    static void Hit(Scene s, Type type, params GameObject[] enemies) { Swing(s, type, enemies); EndSwing(s); }

    /// <summary>The text of the first live clone of that name, which is then removed.</summary>
    static string TakeText(string name)
    {
        // The clone is destroyed so that the next call with the same name finds a newer number.
        // Its text is still read after Destroy because Unity destroys objects later in the frame,
        // not at once; a missing clone throws.
        GameObject t = GameObject.Find(name + "(Clone)");
        UnityEngine.Object.Destroy(t);
        return t.GetComponent<Text>().text;
    }

    /// <summary>The enemy's behaviour controller: the component with a startSpeed.</summary>
    static Component Cont(GameObject e)
    {
        // Calls GetComponent<T> by reflection for each controller type in turn and returns the
        // first one the enemy carries; First throws when the enemy has none, which fails the test.
        return ContTypes().Select(t => (Component)typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(t).Invoke(e, null)).First(c => c != null);
    }

    /// <summary>
    /// Any type in the game assembly with a public startSpeed field counts as a controller; the ice
    /// slow test checks that its enemies cover this whole set.
    /// </summary>
    static System.Type[] ContTypes() { return typeof(EnemyStats).Assembly.GetTypes().Where(t => t.GetField("startSpeed") != null).ToArray(); }

    /// <summary>
    /// Reads the first of the given public field names that exists on the component's runtime type,
    /// so one call covers controllers that name the same value differently, such as speed and
    /// moveObjSpeed; it throws when none exists.
    /// </summary>
    static object Field(Component c, params string[] names) { return names.Select(n => c.GetType().GetField(n)).First(f => f != null).GetValue(c); }

    static void InCulture(string name, Action a)
    {
        // Only the UI culture is swapped, and finally restores it, so a failing assertion inside
        // the block does not leak the culture into later tests.
        CultureInfo saved = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(name);
        try { a(); } finally { CultureInfo.CurrentUICulture = saved; }
    }

    //-------------------------------ЗАДАНИЕ 11---------------------------------
    [Fact]
    public void SwordSwingHitsOnceWithItsFireRuneUntilTheAttackAnimationRearms()
    {
        // Each landed hit here costs 22: the archer goes to 78 after the first and to 56 after the
        // second.
        Scene s = TestScene.Start();
        EnemyStats es = Stats(s.archer);

        Swing(s, Type.Sword, s.archer);
        Assert.Equal(78, es.health);
        // Another contact in a later frame while attackAnim is still 0.5 must not hit again, so
        // one swing damages an enemy only once.
        Engine.Frame();
        Scene.Contact(s.archer, "OnTriggerEnter2D", s.weapon);
        Assert.Equal(78, es.health);

        // Dropping attackAnim to 0.05 and running a frame rearms the hit, so the next contact of
        // the same held swing lands.
        s.HC.attackAnim = 0.05f;
        Engine.Frame();
        Scene.Contact(s.archer, "OnTriggerEnter2D", s.weapon);
        Assert.Equal(56, es.health);
        // The health bar spawned by the first hit has max 100 and follows health down to 56.
        Slider bar = es.currentHealthBar.GetComponent<Slider>();
        Assert.Equal((100f, 56f), (bar.maxValue, bar.value));
        // After a frame the bar sits on HealthBarPosition, and the hit has put the archer into
        // aggro.
        Engine.Frame();
        Assert.Equal(es.HealthBarPosition.position, bar.transform.position);
        Assert.True(s.archer.GetComponent<ArcherCont>().agr);
    }

    [Fact]
    public void EachAttackTypeTakesTheHeroDamageThroughItsOwnResistance()
    {
        Scene s = TestScene.Start();
        EnemyStats es = Stats(s.citizen);
        (es.SWORD_damage, es.HAMMER_damage, es.DAGGER_damage, es.SPEAR_damage) = (50, 60, 70, 80);
        // With no rune and perkChance -1, only the bare weapon hit is left to measure.
        s.HS.Runes_1 = null;
        s.sword.GetComponent<Equipment>().perkChance = -1;
        // Expected loss per type index: Default 20, then 20 times each resistance percent, for
        // example sword 20 × 50 / 100 = 10 and spear 20 × 80 / 100 = 16.
        float[] expected = { 20, 10, 12, 14, 16 };
        AudioClip[] sounds = { s.HC.PunchDamage, s.HC.SwordDamage, s.HC.HammerDamage, s.HC.DaggerDamage, s.HC.SpearDamage };
        // Indexes 0 to 4 run Default, Sword, Hammer, Dagger and Spear, in the same order as the
        // sounds array.
        for (int t = 0; t < 5; t++)
        {
            float before = es.health;
            Hit(s, (Type)t, s.citizen);
            Assert.Equal(expected[t], before - es.health, 3);
            // Each hit's sound is the last clip the canvas AudioSource played.
            Assert.Equal(sounds[t], s.canvas.GetComponent<AudioSource>().played.Last());
        }
    }

    [Fact]
    public void EveryRuneOnItsWeaponHitsAGhostThroughItsElementFromEitherSlot()
    {
        Scene s = TestScene.Start();
        EnemyStats es = Stats(s.giant);
        // With ghost set, the expected loss in the loop depends only on the rune's element
        // resistance, never on the weapon's.
        es.ghost = true;
        (es.FIRE_damage, es.ICE_damage, es.LIGHTNING_damage) = (110, 120, 130);
        (es.POISON_damage, es.OTHER_damage, es.BLOOD_damage, es.LASER_damage) = (140, 150, 160, 170);
        // Resistance for the fourth rune of each of the four weapons: poison, other, blood and
        // laser.
        float[] unique = { 140, 150, 160, 170 };
        for (int slot = 1; slot <= 2; slot++)
        {
            // In the second pass the equipment is switched, so the same runes are tested through
            // Runes_2.
            if (slot == 2) s.canv.switchEquip(false);
            // Rune i belongs to weapon type i / 4 + 1, and i % 4 picks the element: 0 fire, 1 ice,
            // 2 lightning, 3 the weapon's own element from unique.
            for (int i = 0; i < 16; i++)
            {
                if (slot == 1) s.HS.Runes_1 = s.runes[i]; else s.HS.Runes_2 = s.runes[i];
                float before = es.health;
                Hit(s, (Type)(i / 4 + 1), s.giant);
                // The loss is 2 scaled by the element percent, in float arithmetic because unique
                // is a float array. For i = 5, the hammer's ice rune, 2 × 120 / 100 = 2.4; for i =
                // 15, the spear's laser rune, 2 × 170 / 100 = 3.4.
                Assert.Equal(2 * (i % 4 < 3 ? 110 + 10 * (i % 4) : unique[i / 4]) / 100, before - es.health, 3);
            }
        }
    }

    [Fact]
    public void DifficultyAndNewGamePlusScaleTheEnemyAtStart()
    {
        // Each tuple holds difficulty, NG+ count, expected health and maxHealth, expected giveExp
        // and expected fire resistance after start-up scaling.
        foreach (var (diff, ng, health, exp, resist) in new[] { (1, 2, 150f, 180f, 130f), (3, 4, 450f, 540f, 65f) })
        {
            // Prefs are wiped before each round, so only the two keys set here shape the new
            // scene.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Diff", diff);
            PlayerPrefs.SetInt("NG+", ng);
            // Building and running one frame lets the enemies apply the scaling at start.
            Scene s = Scene.Build();
            Engine.Frame();
            EnemyStats es = Stats(s.archer);
            Assert.Equal((health, health, exp, resist), (es.health, es.maxHealth, es.giveExp, es.FIRE_damage));

            s.HS.Runes_1 = null;
            Equipment sword = s.sword.GetComponent<Equipment>();
            (sword.perkChance, sword.perkDamage) = (-1, 30);
            // A Default hit and a sword hit with no rune and no perk each cost resist / 5: 2 × 130
            // / 5 = 52 in the first round and 2 × 65 / 5 = 26 in the second.
            Hit(s, Type.Default, s.archer);
            Hit(s, Type.Sword, s.archer);
            Assert.Equal(health - 2 * resist / 5, es.health, 3);

            // A sure spear perk with perkDamage 30 breaks armour. The resistance rises by 30
            // percent, for example 130 to 169, and returns to the scaled value within two seconds.
            sword.perkChance = 100;
            Hit(s, Type.Spear, s.archer);
            Assert.Equal(resist * 1.3f, es.LASER_damage, 3);
            Engine.Run(2);
            Assert.Equal(resist, es.LASER_damage);
        }
    }

    [Fact]
    public void WeaponPerksCritStunBleedAndBreakArmourThenEnd()
    {
        Scene s = TestScene.Start();
        Equipment sword = s.sword.GetComponent<Equipment>();
        (sword.perkChance, sword.perkDuration) = (100, 1);
        s.HS.Runes_1 = null;
        EnemyStats es = Stats(s.fencer);

        // The sword perk shows as a crit of 30. Its floating number follows the UI culture, with a
        // space and a Russian label under ru-RU.
        InCulture("ru-RU", () => Hit(s, Type.Sword, s.fencer));
        Assert.Equal("- 30 (КРИТ)", TakeText("DamageText"));
        InCulture("en-US", () => Hit(s, Type.Sword, s.fencer));
        Assert.Equal("-30 (CRIT)", TakeText("DamageText"));
        // Two crits of 30 leave the fencer at 40.
        Assert.Equal(40, es.health);

        // The spear perk breaks armour: with perkDamage 30 the sword and laser resistances go from
        // 100 to 130 and a minus-armour icon appears.
        es.health = 1000;
        sword.perkDamage = 30;
        Hit(s, Type.Spear, s.fencer);
        Assert.Equal((true, 130f, 130f), (es.armorReduce, es.SWORD_damage, es.LASER_damage));
        Assert.NotNull(GameObject.Find("MinusArmorIcon(Clone)"));
        // A hammer perk stuns and replaces the armour break, putting both resistances back to 100
        // and swapping the icon.
        Hit(s, Type.Hammer, s.fencer);
        Assert.Equal((true, false, 100f, 100f), (es.stun, es.armorReduce, es.SWORD_damage, es.LASER_damage));
        Assert.Null(GameObject.Find("MinusArmorIcon(Clone)"));
        Assert.NotNull(GameObject.Find("StunIcon(Clone)"));
        // With perkDuration 1, one second ends the stun, the weapon debuff and the stun icon.
        Engine.Run(1);
        Assert.False(es.stun || es.weapDebuff);
        Assert.Null(GameObject.Find("StunIcon(Clone)"));
        // dontStun keeps the hammer perk from stunning this enemy.
        Stats(s.citizen).dontStun = true;
        Hit(s, Type.Hammer, s.citizen);
        Assert.False(Stats(s.citizen).stun);

        // The second equipment slot holds the dagger, whose perk bleeds; rune 11 is on that weapon
        // by the i / 4 + 1 rule and is raised to level 5 here.
        s.canv.switchEquip(false);
        Equipment dagger = s.dagger.GetComponent<Equipment>();
        (dagger.perkChance, dagger.perkDuration) = (100, 1);
        s.runes[11].GetComponent<runeScript>().runeLevel = 5;
        Hit(s, Type.Dagger, s.fencer);
        float after = es.health;
        Assert.True(es.bleeding && es.weapDebuff);
        Assert.Equal(35, s.HC.speed);
        // after is read once the hit has landed, so the 16 is what one second of bleeding costs;
        // the bleed then ends and its icon goes.
        Engine.Run(1);
        Assert.Equal(16, after - es.health, 3);
        Assert.False(es.bleeding);
        Assert.Null(GameObject.Find("BleedIcon(Clone)"));
    }

    [Fact]
    public void EachRuneElementTicksAndEndsWithItsIcon()
    {
        Scene s = TestScene.Start();
        EnemyStats es = Stats(s.berserk);
        (es.health, es.FIRE_damage, es.POISON_damage) = (1000, 50, 150);
        // Each case holds a rune index, its icon prefab name, the enemy flag for that element and
        // a tick value whose double is the health lost over one second. Only fire and poison lose
        // anything over time.
        var cases = new (int rune, string icon, Func<bool> on, float tick)[] {
            (0, "fireDebObj", () => es.fire, 2), (1, "iceDebObj", () => es.ice, 0), (2, "lightningDebObj", () => es.lightning, 0),
            (3, "poisonDebObj", () => es.poison, 6), (7, "earthDebObj", () => es.earth, 0), (11, "bloodDebObj", () => es.blood, 0),
            (15, "laserDebObj", () => es.laser, 0) };
        foreach (var c in cases)
        {
            // Level 4 with a sure one-second skill 4 makes every rune hit apply its element's
            // debuff; the hit uses the rune's own weapon type, rune / 4 + 1.
            runeScript rs = s.runes[c.rune].GetComponent<runeScript>();
            (rs.runeLevel, rs.Skill_4_Chance, rs.Skill_4_Duration) = (4, 100, 1);
            s.HS.Runes_1 = s.runes[c.rune];
            Hit(s, (Type)(c.rune / 4 + 1), s.berserk);
            Assert.True(c.on() && es.runeDebuff);
            Assert.NotNull(GameObject.Find(c.icon + "(Clone)"));
            float before = es.health;
            // For the blood rune, OpenWound runs after before is read, so its damage is the extra
            // 4 expected below.
            if (c.rune == 11) es.OpenWound();
            Engine.Run(1);
            Assert.False(c.on() || es.runeDebuff);
            Assert.Null(GameObject.Find(c.icon + "(Clone)"));
            // Fire loses 2 × 2 = 4 and poison 6 × 2 = 12 over the second; the blood case adds 4
            // for the wound.
            Assert.Equal(c.tick * 2 + (c.rune == 11 ? 4 : 0), before - es.health, 3);
        }
        // Across the whole run the laser explosion sound plays three times, and the explosion it
        // leaves deals 4.
        Assert.Equal(3, s.canvas.GetComponent<AudioSource>().played.Count(a => a == s.HC.laserDebExpSound));
        Assert.Equal(4, GameObject.Find("laserDebExp(Clone)").GetComponent<SpellDamage>().damage);
    }

    [Fact]
    public void HealthBarAndIconsLeaveWithTheEnemy()
    {
        Scene s = TestScene.Start();
        EnemyStats es = Stats(s.toxic);
        s.sword.GetComponent<Equipment>().perkChance = 100;
        // Rune 4 is on the hammer and sits first in its group, so it is a fire rune. One hammer
        // hit with a sure perk and a sure skill 4 gives the toxic enemy both a stun icon and a
        // fire icon.
        runeScript rs = s.runes[4].GetComponent<runeScript>();
        (rs.runeLevel, rs.Skill_4_Chance) = (4, 100);
        s.HS.Runes_1 = s.runes[4];
        Hit(s, Type.Hammer, s.toxic);
        // After the enemy moves 5 to the right and a frame passes, both icons follow
        // DebuffPosition, 1.75 to its left and right, and the bar follows HealthBarPosition.
        s.toxic.transform.position += new Vector3(5, 0, 0);
        Engine.Frame();
        GameObject stun = GameObject.Find("StunIcon(Clone)"), fire = GameObject.Find("fireDebObj(Clone)");
        Vector3 at = es.DebuffPosition.position;
        Assert.Equal((at.x - 1.75f, at.x + 1.75f), (stun.transform.position.x, fire.transform.position.x));
        Assert.Equal(es.HealthBarPosition.position, es.currentHealthBar.transform.position);
        // Health at 0 for one frame removes both icons and the bar. The == null checks rely on
        // Unity treating destroyed objects as equal to null.
        es.health = 0;
        Engine.Frame();
        Assert.True(stun == null && fire == null && es.currentHealthBar == null);

        Hit(s, Type.Sword, s.citizen);
        GameObject bar = Stats(s.citizen).currentHealthBar;
        // Destroying the enemy itself also removes its health bar within 0.04 seconds.
        UnityEngine.Object.Destroy(s.citizen);
        Engine.Run(0.04f);
        Assert.True(bar == null);
    }

    //-------------------------------ЗАДАНИЕ 12---------------------------------
    [Fact]
    public void ArcherCutDownDiesOnceWithKillExpBestiaryAndTrophy()
    {
        Scene s = TestScene.Start();
        ArcherCont ac = s.archer.GetComponent<ArcherCont>();
        // A drop chance of 100 makes a trophy certain.
        ac.chanceToDrop = 100;
        EnemyStats es = Stats(s.archer);
        // Sword hits continue until health reaches 0, then half a second lets the death play out;
        // en-US gives the English bestiary texts.
        InCulture("en-US", () => { while (es.health > 0) Hit(s, Type.Sword, s.archer); Engine.Run(0.5f); });

        // One kill, and the reward leaves the hero at level 2 with 20 exp.
        Assert.Equal((1, 2, 20f), (s.HS.kills, s.HS.level, s.HS.exp));
        EnemyBestiary entry = es.bestiaryButton.GetComponent<EnemyBestiary>();
        Assert.True(entry.IsOpen && es.bestiaryButton.interactable);
        Assert.Equal("Archer", entry.buttonText.text);
        Assert.Equal(1, s.fightZone.GetComponent<FightZone>().deadEnemies);
        // Either trophy may drop, and the one that did decides which trophy script and text entry
        // are expected.
        GameObject trophy = GameObject.Find("ArcherTrophy_1(Clone)") ?? GameObject.Find("ArcherTrophy_2(Clone)");
        bool first = trophy.name == "ArcherTrophy_1(Clone)";
        Assert.Equal(first ? ac.trophyScript_1 : ac.trophyScript_2, trophy.GetComponent<GetEquip>().itemScript);
        Assert.Equal(first ? "Archer: trophy 1" : "Archer: trophy 2", (first ? es.trophyText_1 : es.trophyText_2).text);
    }

    [Fact]
    public void EveryControllerDiesOnceWithKillExpRussianBestiaryAndTrophy()
    {
        // Each dies mid-stagger in the first scene and mid-stun in the second, and stays down once either would end.
        foreach (bool stunned in new[] { false, true })
        {
            Scene s = TestScene.Start();
            // A high maxExp lets the exp check below compare plain sums across all eleven kills.
            s.HS.maxExp = 100000;
            GameObject[] enemies = { s.archer, s.citizen, s.eliteExec, s.eliteMage, s.fencer, s.fireMage, s.frostbitten, s.giant, s.swampGuard, s.toxic, s.werewolf };
            InCulture("ru-RU", () =>
            {
                for (int i = 0; i < enemies.Length; i++)
                {
                    GameObject e = enemies[i];
                    EnemyStats es = Stats(e);
                    Component c = Cont(e);
                    // The controllers share no type here, so drop chance and stagger chance are
                    // set by reflection, and dmgChance only where that field exists.
                    c.GetType().GetField("chanceToDrop").SetValue(c, 100);
                    c.GetType().GetField("dmgChance")?.SetValue(c, 100f);
                    if (stunned) es.debuff(0, 1, 1); else e.SendMessage("DMG", 100);
                    Engine.Frame();
                    float exp = s.HS.exp;
                    es.health = 0;
                    Engine.Run(0.6f);
                    // No stagger or disabled animation may remain after death, and the debuffOff
                    // that ends the stun must not bring any behaviour back.
                    if (stunned)
                    {
                        Assert.False(e.GetComponent<Animator>().GetBool("DmgTaken") || e.GetComponent<Animator>().GetBool("Disabled"), e.name);
                        es.debuffOff();
                        Engine.Frame();
                    }
                    // None of the controller's attack or movement flags may stay true; the is true
                    // pattern passes over fields a controller lacks.
                    Assert.DoesNotContain(new[] { "attack_1", "attack_2", "attack_3", "backJump", "backDash", "jump", "runBack", "cooldown" }, f => c.GetType().GetField(f)?.GetValue(c) is true);
                    // Kills rise by one per enemy and exp rises by exactly that enemy's giveExp,
                    // so no enemy is rewarded twice.
                    Assert.Equal(i + 1, s.HS.kills);
                    Assert.Equal(exp + es.giveExp, s.HS.exp);
                    // Under ru-RU the bestiary button shows its entry's stateText.
                    Assert.Equal(es.bestiaryButton.GetComponent<EnemyBestiary>().stateText, es.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text);
                    GameObject trophy = GameObject.Find(e.name + "Trophy_1(Clone)") ?? GameObject.Find(e.name + "Trophy_2(Clone)");
                    int n = trophy.name.Contains("_1") ? 1 : 2;
                    Assert.Equal(Field(c, "trophyScript_" + n), trophy.GetComponent<GetEquip>().itemScript);
                    Text label = n == 1 ? es.trophyText_1 : es.trophyText_2;
                    Assert.True(label.GetComponent<EnemyBestiary>().IsOpen);
                    Assert.Equal(label.GetComponent<EnemyBestiary>().stateText, label.text);
                }
            });
            // The fight zone counts 10 dead while the hero's kills reach 11.
            Assert.Equal(10, s.fightZone.GetComponent<FightZone>().deadEnemies);
            Assert.Equal(11, s.HS.kills);
        }
    }

    [Fact]
    public void SavedBestiaryAndTrophyEntriesComeBackInANewScene()
    {
        Scene s = TestScene.Start();
        s.archer.GetComponent<ArcherCont>().chanceToDrop = 100;
        // Killing the archer with a sure drop opens one trophy entry at random, so first records
        // which one for the checks after loading.
        Stats(s.archer).health = 0;
        Engine.Frame();
        bool first = Stats(s.archer).trophyText_1.GetComponent<EnemyBestiary>().IsOpen;
        s.archer.SendMessage("enemySave");
        // The citizen has no bestiary button, as enemyLoad allows, and still saves its open trophy entry.
        Stats(s.citizen).bestiaryButton = null;
        Stats(s.citizen).trophyText_1.GetComponent<EnemyBestiary>().IsOpen = true;
        s.citizen.SendMessage("enemySave");

        // A new scene loads both enemies' saved entries under ru-RU, so the texts come back in
        // Russian.
        Scene n = Scene.Build();
        Engine.Frame();
        InCulture("ru-RU", () => { n.archer.SendMessage("enemyLoad"); n.citizen.SendMessage("enemyLoad"); });
        EnemyStats es = Stats(n.archer);
        Assert.True(es.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen && es.bestiaryButton.interactable);
        Assert.Equal("Лучник", es.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text);
        Assert.Equal(first, es.trophyText_1.GetComponent<EnemyBestiary>().IsOpen);
        Assert.Equal(!first, es.trophyText_2.GetComponent<EnemyBestiary>().IsOpen);
        Assert.Equal(first ? "Лучник: трофей 1" : "Лучник: трофей 2", (first ? es.trophyText_1 : es.trophyText_2).text);
        // In the new scene the citizen's own bestiary button stays closed, while its trophy entry
        // is restored open.
        Assert.False(Stats(n.citizen).bestiaryButton.GetComponent<EnemyBestiary>().IsOpen);
        Assert.True(Stats(n.citizen).trophyText_1.GetComponent<EnemyBestiary>().IsOpen);
    }

    //-------------------------------ЗАДАНИЕ 14---------------------------------
    [Fact]
    public void AggroTriggersWakeTheEnemiesKeptElsewhereOnlyForTheHero()
    {
        Scene s = TestScene.Start();
        // Each of these enemies has a separate aggro trigger named after it with Agr appended. The
        // weapon touching that trigger does nothing, while the hero wakes the enemy.
        foreach (GameObject e in new[] { s.berserk, s.dissected, s.eliteWar, s.fireGolem, s.warGolem })
        {
            GameObject agr = GameObject.Find(e.name + "Agr");
            Scene.Contact(agr, "OnTriggerEnter2D", s.weapon);
            Assert.False((bool)Field(Cont(e), "agr"));
            Scene.Contact(agr, "OnTriggerEnter2D", s.hero);
            Assert.True((bool)Field(Cont(e), "agr"));
        }
    }

    [Fact]
    public void IceRuneSlowHalvesEveryNamedControllerOnceAndItsEndRestoresIt()
    {
        Scene s = TestScene.Start();
        runeScript rs = s.runes[1].GetComponent<runeScript>();
        (rs.runeLevel, rs.Skill_4_Chance, rs.Skill_4_Duration) = (4, 100, 1);
        // A level 4 ice rune with a sure one-second skill 4 slows every enemy it hits.
        s.HS.Runes_1 = s.runes[1];
        // All named enemies plus those in s.elsewhere; the count check below shows they carry
        // every controller type.
        GameObject[] all = new[] { s.archer, s.citizen, s.eliteExec, s.eliteMage, s.fencer, s.fireMage, s.frostbitten, s.giant, s.swampGuard,
            s.toxic, s.werewolf, s.berserk, s.dissected, s.eliteWar, s.fireGolem, s.warGolem }.Concat(s.elsewhere).ToArray();
        Component[] conts = all.Select(Cont).ToArray();
        Assert.Equal(ContTypes().Length, conts.Select(c => c.GetType()).Distinct().Count());

        // After two hits in a row, speed or moveObjSpeed must be 5, halved once from 10 rather
        // than twice to 2.5.
        Hit(s, Type.Sword, all);
        Hit(s, Type.Sword, all);
        Assert.All(conts, c => Assert.Equal(5f, Field(c, "speed", "moveObjSpeed")));
        // One second ends the slow and restores 10.
        Engine.Run(1);
        Assert.All(conts, c => Assert.Equal(10f, Field(c, "speed", "moveObjSpeed")));
    }
}
