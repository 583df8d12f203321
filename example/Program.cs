using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then plays the engine's part in a short fight (frames, contacts,
/// animation events, button presses) and prints each step with the numbers the game computed.
/// </summary>
public static class Program
{
    public static int Main()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Scene s = Scene.Build();
        EnemyStats archer = s.archer.GetComponent<EnemyStats>();
        AudioSource speaker = s.canvas.GetComponent<AudioSource>();
        Engine.Frame();
        Console.WriteLine($"Scene built: hero level {s.HS.level}, health {s.HS.health}/{s.HS.maxHealth}, stamina {s.HS.stamina}; archer health {archer.health}");

        // The hero falls onto the ground.
        s.hero.transform.position = new Vector3(0, 4, 0);
        s.hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -40);
        Engine.Run(0.1f);
        s.hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        Scene.Contact(s.groundCheck, "OnTriggerEnter2D", s.ground);
        Scene.Contact(s.groundCheck, "OnTriggerStay2D", s.ground);
        Scene.Contact(GameObject.Find("ArcherGround"), "OnTriggerStay2D", s.ground);
        Console.WriteLine($"The hero lands at y {s.hero.transform.position.y:0.##}: on ground {s.HC.OnGround}, sound '{Last(speaker)}'");

        // A sword swing reaches the archer.
        s.HC.type = HeroController.AttackType.Sword;
        Swing(s);
        Console.WriteLine($"The hero strikes the archer with a sword: archer health {archer.health:0.##}/{archer.maxHealth}, awake {s.archer.GetComponent<ArcherCont>().agr}, health bar {(archer.currentHealthBar != null ? archer.currentHealthBar.GetComponent<UnityEngine.UI.Slider>().value.ToString("0.##") : "none")}");

        // The archer draws; its animation fires the shot when Attack_1 turns on.
        Animator archerAnim = s.archer.GetComponent<Animator>();
        float waited = 0;
        while (!archerAnim.GetBool("Attack_1") && waited < 10) { Engine.Frame(); waited += 0.02f; }
        s.archer.SendMessage("ATTACK_1_SHOT");
        GameObject arrow = GameObject.Find("Arrow(Clone)");
        Console.WriteLine($"The archer shoots after {waited:0.##} s: arrow at x {arrow.transform.position.x:0.##}");
        float before = s.HS.health;
        Scene.Contact(s.damageTaken, "OnTriggerStay2D", arrow);
        Engine.Frame();
        Console.WriteLine($"The arrow hits the hero: health {before:0.##} -> {s.HS.health:0.##}, staggered {s.HC.damageTaken}, arrow gone {GameObject.Find("Arrow(Clone)") == null}");

        // Once the stagger is over, the hero casts the fire spear of slot 1.
        Engine.Run(1.2f);
        float stamina = s.HS.stamina;
        s.HM.UseFireSpear_1();
        GameObject spear = GameObject.Find("spearFire_1(Clone)");
        Console.WriteLine($"The hero casts fire spear 1: stamina {stamina:0.##} -> {s.HS.stamina:0.##}, spear damage {spear.GetComponent<SpellDamage>().damage:0.##}, slot 1 cooling {s.HM.Skill_1_CD}, pistol shows it {s.pistol.GetComponent<PistolSkills>().Skill_1_CooldownImage.gameObject.activeSelf}");
        before = archer.health;
        Scene.Contact(s.archer, "OnTriggerEnter2D", spear);
        Console.WriteLine($"The spear burns the archer: health {before:0.##} -> {archer.health:0.##}");
        s.hero.SendMessage("OffMagic");

        // The hero strikes until the archer falls.
        int swings = 1;
        while (archer.health > 0 && swings < 20) { Swing(s); swings++; }
        Engine.Frame();
        EnemyBestiary entry = archer.bestiaryButton.GetComponent<EnemyBestiary>();
        Console.WriteLine($"The archer dies after {swings} swings: kills {s.HS.kills}, hero level {s.HS.level}, exp {s.HS.exp:0.##}/{s.HS.maxExp:0.##}, points {s.HS.expPoint}, level-up text {GameObject.Find("LevelUpText(Clone)") != null}");
        Console.WriteLine($"Bestiary entry open {entry.IsOpen}: '{entry.buttonText.text}'");
        return 0;
    }

    /// <summary>One swing: the attack animation runs while the weapon touches the archer, then ends.</summary>
    static void Swing(Scene s)
    {
        s.HC.attack = true;
        s.HC.attackAnim = 0.5f;
        Scene.Contact(s.archer, "OnTriggerEnter2D", s.weapon);
        Engine.Run(0.2f);
        s.HC.attack = false;
        s.HC.attackAnim = 0;
        Engine.Run(0.2f);
    }

    static string Last(AudioSource speaker)
    {
        return speaker.played.Count > 0 ? speaker.played[speaker.played.Count - 1].name : "";
    }
}
