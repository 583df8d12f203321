using UnityEngine;
using UnityEngine.UI;

public class EnemyStats : MonoBehaviour
{
    /// <summary>
    /// Hero object whose HeroController, HeroStats and StatusBarScript components the combat code
    /// reads. Start dereferences it straight away, so it has to be assigned before the enemy
    /// becomes active.
    /// </summary>
    public GameObject hero;
    /// <summary>
    /// Current hit points. Damage in this class is subtracted straight from it with no clamp, so it
    /// can end below zero, and most entry points do nothing once it is 0 or less. It is the value
    /// multiplied for NG+ before maxHealth is copied from it.
    /// </summary>
    public float health;
    /// <summary>
    /// Bar maximum and the base for the kick-down 20% threshold. It is copied from health once,
    /// after NG+ scaling, by Start or ngPlusHealth, whichever runs first.
    /// </summary>
    public float maxHealth;
    /// <summary>
    /// Health factor applied when the NG+ key exists. From NG+ 3 upward it is first multiplied by
    /// (NG+ − 1): a factor of 1.5 at NG+ 4 becomes 1.5 × 3 = 4.5, so 200 health turns into 900.
    /// Below 3 the inspector factor applies as it is.
    /// </summary>
    public float health_NG_Multiplier;
    public string enemyKey;
    /// <summary>
    /// Anchor for the numbers from periodic ticks, OpenWound and kick-downs. It is also used for
    /// missile numbers when the spell sets damagePosition, and it is the spawn point of
    /// laser-debuff explosions.
    /// </summary>
    public Transform DamagePosition;
    /// <summary>
    /// When set, damage skips melee base damage and the weapon perk procs, and kickDownDmg does
    /// nothing. Rune bonus damage, rune debuffs and missiles still land. GeldarSwitch(3) turns it
    /// on.
    /// </summary>
    public bool ghost;
    /// <summary>
    /// Blocks only the hammer's stun perk; the perks of the other weapons ignore it.
    /// </summary>
    public bool dontStun = false;
    /// <summary>
    /// Blocks the dagger's bleed perk and the ice, earth and blood rune debuffs.
    /// </summary>
    public bool totem;

    [Header("ПОЛУЧЕНИЕ УРОНА")]
    public float SWORD_damage = 100;
    /// <summary>
    /// OTHER_damage is the field used for earth damage, both from the hammer's unique rune and from
    /// missile index 5.
    /// </summary>
    public float HAMMER_damage = 100, DAGGER_damage = 100, SPEAR_damage = 100, FIRE_damage = 100,
    ICE_damage = 100, LIGHTNING_damage = 100, POISON_damage = 100, OTHER_damage = 100, BLOOD_damage = 100, LASER_damage = 100;

    [Header("БЕСТИАРИЙ")]
    public int enemyID;
    /// <summary>
    /// Bestiary entry holding an EnemyBestiary component. enemySave and enemyLoad use it and skip
    /// it when it is unassigned.
    /// </summary>
    public Button bestiaryButton;
    /// <summary>
    /// Experience reward, scaled once by Exp_NG_Multiplier under the same NG+ rule as health.
    /// </summary>
    public float giveExp;
    /// <summary>
    /// Experience counterpart of health_NG_Multiplier; it is multiplied by (NG+ − 1) from NG+ 3
    /// upward in the same step.
    /// </summary>
    public float Exp_NG_Multiplier;
    /// <summary>
    /// Extra bestiary texts. Each must carry an EnemyBestiary component, and either one may be left
    /// empty.
    /// </summary>
    public Text trophyText_1, trophyText_2; //Для восторженного фаната

    /// <summary>
    /// Resistance baseline, taken after difficulty scaling in Start and again after each phase
    /// switch. resetResists copies these values back. Armor reduction is computed from them rather
    /// than from the live fields, so re-applying it replaces the bonus instead of stacking it.
    /// </summary>
    private float startSWORD, startHAMMER, startDAGGER, startSPEAR, startFIRE, startICE, startLIGHTNING, startPOISON, startOTHER, startBLOOD, startLASER;


    [Header("ДЕБАФФЫ")]
    public GameObject CommonEnemy;
    /// <summary>
    /// Spawn point of the health bar, which instHealthBar creates on the first hit rather than at
    /// start.
    /// </summary>
    public Transform HealthBarPosition;
    /// <summary>
    /// Spawn point for the weapon-debuff and element-debuff icons.
    /// </summary>
    public Transform DebuffPosition;
    /// <summary>
    /// Bar prefab. It needs a Slider and a barEnemy component, and both are read right after
    /// instantiation.
    /// </summary>
    public GameObject healthBar;
    /// <summary>
    /// Live bar instance. While it is null, for instance after being destroyed, the next
    /// instHealthBar call makes a new one.
    /// </summary>
    public GameObject currentHealthBar;
    /// <summary>
    /// Icon prefabs for the weapon debuffs. Each must have a barEnemy component, whose enemy field
    /// is pointed at this object when the icon spawns.
    /// </summary>
    public GameObject stunEffect;
    public GameObject bleedEffect, minusArmorEffect;

    /// <summary>
    /// True while stun, bleeding or armor reduction is running. debuff sets it; expiry in Update or
    /// a call to debuffOff clears it.
    /// </summary>
    public bool weapDebuff;

    //ОГЛУШЕНИЕ
    public bool stun;
    //КРОВОТОЧИВОСТЬ
    public bool bleeding;
    /// <summary>
    /// bleedDamage is the per-tick base, fixed when bleeding is applied. bleedTimer counts up to
    /// the 0.5-second tick.
    /// </summary>
    private float bleedDamage, bleedTimer;

    //УМЕНЬШЕНИЕ ЗАЩИТ
    public bool armorReduce;

    //РУНИЧЕСКИЙ ДЕБАФФ
    private float debuffTimer, debuffDuration;
    /// <summary>
    /// Set by every RuneDebuff branch that runs and cleared only by RuneDebuffOFF.
    /// </summary>
    public bool runeDebuff;
    /// <summary>
    /// Element flags. Each RuneDebuff branch that runs sets its own flag and clears the other six,
    /// so RuneDebuff leaves at most one set.
    /// </summary>
    public bool fire, ice, lightning, poison, earth, blood, laser;
    /// <summary>
    /// Base value for the fire and poison ticks and for OpenWound, stored by RuneDebuff from the
    /// Skill_4_Damage × runes value that RuneDebuffCheck passes. The laser branch stores it too,
    /// but laser ticks recompute their damage from the rune.
    /// </summary>
    public float runeDebDamage;
    /// <summary>
    /// Accumulator for the 0.5-second element ticks. It is reset after each tick and preset to 0.5
    /// for laser.
    /// </summary>
    public float runeDebDamageTimer;
    /// <summary>
    /// Seconds since the current element debuff was applied. Reaching runeDebDuration calls
    /// RuneDebuffOFF.
    /// </summary>
    public float runeDebTimer;
    /// <summary>
    /// Length of the current element debuff. For lightning on a boss it is fixed at 2 seconds.
    /// </summary>
    public float runeDebDuration;

    /// <summary>
    /// Cached in Start from hero. damage, missileDamage and the Update ticks use these without null
    /// checks, so none of them can run before Start.
    /// </summary>
    private HeroController heroCont;
    private HeroStats heroStat;
    /// <summary>
    /// Position where the last hit's number and effect appear. OnTriggerEnter2D sets it from the
    /// colliding weapon or spell before damage or missileDamage reads it; missiles whose numbers
    /// use DamagePosition leave it unchanged.
    /// </summary>
    private Transform weapPos;
    /// <summary>
    /// Makes the NG+ scaling happen once, whether Start or ngPlusHealth runs first. The multiplier
    /// fields are rewritten in place, so a second pass would multiply them again.
    /// </summary>
    private bool oneNG;


    /// <summary>
    /// dmgCd is raised after a melee hit and blocks further Weapon triggers until the hero's
    /// attackAnim is at or below 0.1. theBoss fixes the lightning debuff duration at 2 seconds.
    /// </summary>
    public bool dmgCd, theBoss;

    /// <summary>
    /// Prepares the enemy before its first hit. The NG+ step can already have been done through
    /// ngPlusHealth, in which case it is skipped here.
    /// </summary>
    private void Start()
    {
        // The hit handlers and Update use these two components on every call.
        heroCont = hero.GetComponent<HeroController>();
        heroStat = hero.GetComponent<HeroStats>();

        // Skipped when ngPlusHealth already ran, so the scaling is applied only once.
        if (!oneNG)
        {
            if (PlayerPrefs.HasKey("NG+"))
            {
                if (PlayerPrefs.GetInt("NG+") >= 3)
                {
                    // The factor fields themselves are rewritten here. At NG+ 3 a factor of 1.2
                    // becomes 1.2 × 2 = 2.4, and 100 health then becomes 240 below.
                    health_NG_Multiplier *= PlayerPrefs.GetInt("NG+") - 1;
                    Exp_NG_Multiplier *= PlayerPrefs.GetInt("NG+") - 1;
                }

                health *= health_NG_Multiplier;
                // Experience follows the same factor logic: at NG+ 4 a factor of 2 becomes 6, so
                // the reward is six times the inspector value.
                giveExp *= Exp_NG_Multiplier;
            }

            // Taken after scaling, and also when no NG+ key exists, so the bar's maximum matches
            // the starting health.
            maxHealth = health;
            // Set after maxHealth, so a later ngPlusHealth call does nothing.
            oneNG = true;
        }

        //СЛОЖНОСЕТИ
        if (PlayerPrefs.GetInt("Diff") == 1)
        {
            // Difficulty 1 raises every resistance by 30%: 100 becomes 130 and 50 becomes 65.
            // PlayerPrefs.GetInt returns 0 for a missing key, so without a saved difficulty the
            // values stay as set in the inspector, as they do for any difficulty other than 1 or
            // 3.
            SWORD_damage = (SWORD_damage / 100) * 130;
            HAMMER_damage = (HAMMER_damage / 100) * 130;
            DAGGER_damage = (DAGGER_damage / 100) * 130;
            SPEAR_damage = (SPEAR_damage / 100) * 130;
            FIRE_damage = (FIRE_damage / 100) * 130;
            ICE_damage = (ICE_damage / 100) * 130;
            LIGHTNING_damage = (LIGHTNING_damage / 100) * 130;
            POISON_damage = (POISON_damage / 100) * 130;
            OTHER_damage = (OTHER_damage / 100) * 130;
            BLOOD_damage = (BLOOD_damage / 100) * 130;
            LASER_damage = (LASER_damage / 100) * 130;
        }

        if (PlayerPrefs.GetInt("Diff") == 3)
        {
            // Difficulty 3 keeps 65% of every resistance: 100 becomes 65 and 150 becomes 97.5.
            SWORD_damage = (SWORD_damage / 100) * 65;
            HAMMER_damage = (HAMMER_damage / 100) * 65;
            DAGGER_damage = (DAGGER_damage / 100) * 65;
            SPEAR_damage = (SPEAR_damage / 100) * 65;
            FIRE_damage = (FIRE_damage / 100) * 65;
            ICE_damage = (ICE_damage / 100) * 65;
            LIGHTNING_damage = (LIGHTNING_damage / 100) * 65;
            POISON_damage = (POISON_damage / 100) * 65;
            OTHER_damage = (OTHER_damage / 100) * 65;
            BLOOD_damage = (BLOOD_damage / 100) * 65;
            LASER_damage = (LASER_damage / 100) * 65;
        }


        // Snapshot taken after difficulty scaling, so resets return to the difficulty-adjusted
        // values rather than the inspector ones.
        startSWORD = SWORD_damage;
        startHAMMER = HAMMER_damage;
        startDAGGER = DAGGER_damage;
        startSPEAR = SPEAR_damage;
        startFIRE = FIRE_damage;
        startICE = ICE_damage;
        startLIGHTNING = LIGHTNING_damage;
        startPOISON = POISON_damage;
        startOTHER = OTHER_damage;
        startBLOOD = BLOOD_damage;
        startLASER = LASER_damage;
    }

    // Update is called once per frame
    void Update()
    {
        // Re-arms melee hits. Once the swing animation value drops to 0.1 or less, the next Weapon
        // trigger may deal damage again, which lets each swing land once on this enemy.
        if (heroCont.attackAnim <= 0.1)
        {
            dmgCd = false;
        }

        // No timer advances while the enemy is dead, so any debuff active at death keeps its flag.
        if (health > 0)
        {
            //СТАН
            if (stun)
            {
                // Stun, bleeding and armor reduction share debuffTimer and debuffDuration. debuff
                // switches the other two off whenever it applies one, so a single timer covers
                // whichever is active.
                debuffTimer += Time.deltaTime;

                if (debuffTimer >= debuffDuration)
                {
                    stun = false;
                    // Clearing the shared timer here matters because bleeding and armor reduction
                    // reuse it when they start.
                    debuffTimer = 0;
                    weapDebuff = false;
                }
            }

            //КРОВОТОЧИВОСТЬ
            if (bleeding)
            {
                // Bleeding deals (bleedDamage / 100) × BLOOD_damage every 0.5 seconds. bleedDamage
                // 20 with BLOOD_damage 100 gives 20 per tick, about six ticks over a 3-second
                // bleed.
                debuffTimer += Time.deltaTime;
                bleedTimer += Time.deltaTime;

                // The tick timer and the duration timer run side by side. The first resets every
                // 0.5 seconds; the second resets only when the effect ends or is applied again.
                if (bleedTimer >= 0.5f)
                {
                    float bDmg = (bleedDamage / 100) * BLOOD_damage;
                    health -= bDmg;

                    // The number is parented to the parent of the world canvas's Obj_1 link, which
                    // is where every floating number in this class is placed.
                    Text bText = Instantiate(heroCont.DamageText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    bText.text = "-" + Mathf.RoundToInt(bDmg);

                    // Health is not clamped, so on the killing tick the bar and any CommonEnemy
                    // are handed a value that may be negative.
                    instHealthBar();
                    bleedTimer = 0;
                }

                // Checked after the tick, so a tick that falls due in the final frame still lands
                // before the effect ends.
                if (debuffTimer >= debuffDuration)
                {
                    bleeding = false;
                    debuffTimer = 0;
                    weapDebuff = false;
                }
            }

            //УМЕНЬШЕНИЕ ЗАЩИТЫ
            if (armorReduce)
            {
                debuffTimer += Time.deltaTime;

                if (debuffTimer >= debuffDuration)
                {
                    // Ending armor reduction puts the baseline resistances back.
                    armorReduce = false;
                    resetResists();
                    debuffTimer = 0;
                    weapDebuff = false;
                }
            }

            //РУНИЧЕСКИЙ ДЕБАФФ
            //ОГОНЬ
            if (fire)
            {
                // Fire burns for (runeDebDamage / 100) × FIRE_damage every 0.5 seconds. With
                // runeDebDamage 60 and FIRE_damage 130 that is 78 per tick.
                runeDebTimer += Time.deltaTime;
                runeDebDamageTimer += Time.deltaTime;

                if (runeDebDamageTimer >= 0.5f)
                {
                    float roomDmg = (runeDebDamage / 100) * FIRE_damage;
                    health -= roomDmg;

                    // Shifted 2.5 right and 1.75 up from DamagePosition, so the element number
                    // does not cover numbers shown at the anchor itself.
                    Text dText = Instantiate(heroCont.BurningText, new Vector2(DamagePosition.position.x + 2.5f, DamagePosition.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dText.text = "-" + Mathf.RoundToInt(roomDmg);

                    instHealthBar();
                    runeDebDamageTimer = 0;
                }

                if (runeDebTimer >= runeDebDuration)
                {
                    // Clears every element flag and restores movement speed.
                    RuneDebuffOFF();
                }
            }

            //ЛЁД
            if (ice || lightning || earth || blood)
            {
                // These elements deal no ticks here and only count down. Ice's slow was applied
                // when it started, and blood's damage comes through OpenWound.
                runeDebTimer += Time.deltaTime;

                if (runeDebTimer >= runeDebDuration)
                {
                    RuneDebuffOFF();
                }
            }

            //ЯД
            if (poison)
            {
                runeDebTimer += Time.deltaTime;
                runeDebDamageTimer += Time.deltaTime;

                if (runeDebDamageTimer >= 0.5f)
                {
                    // Poison uses the same formula against POISON_damage: a base of 60 against 65
                    // gives 39 per tick.
                    float roomDmg = (runeDebDamage / 100) * POISON_damage;
                    health -= roomDmg;

                    Text dText = Instantiate(heroCont.PoisonText, new Vector2(DamagePosition.position.x + 2.5f, DamagePosition.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dText.text = "-" + Mathf.RoundToInt(roomDmg);

                    instHealthBar();
                    runeDebDamageTimer = 0;
                }

                if (runeDebTimer >= runeDebDuration)
                {
                    RuneDebuffOFF();
                }
            }

            //ЛАЗЕР
            if (laser)
            {
                // Laser advances both timers, as fire and poison do.
                runeDebTimer += Time.deltaTime;
                runeDebDamageTimer += Time.deltaTime;

                // Every 0.5 seconds the laser debuff spawns an explosion object at DamagePosition
                // instead of subtracting health itself.
                if (runeDebDamageTimer >= 0.5f)
                {
                    GameObject deb = Instantiate(heroCont.laserDebExp, DamagePosition.position, Quaternion.identity, heroStat.nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    // The explosion's SpellDamage gets the hero reference, and its debLas gets
                    // this enemy's DamagePosition.
                    deb.GetComponent<SpellDamage>().hero = hero;
                    deb.GetComponent<debLas>().enemy = DamagePosition.transform;

                    // The explosion's damage is recomputed on every tick from the active slot's
                    // rune, Skill_4_Damage × runes, with isEquip_1 choosing Runes_1 or Runes_2;
                    // runeDebDamage is not read for laser.
                    if (hero.GetComponent<HeroStats>().isEquip_1)
                    {
                        deb.GetComponent<SpellDamage>().damage = heroStat.Runes_1.GetComponent<runeScript>().Skill_4_Damage * heroStat.runes;
                    }

                    else
                    {
                        deb.GetComponent<SpellDamage>().damage = heroStat.Runes_2.GetComponent<runeScript>().Skill_4_Damage * heroStat.runes;
                    }

                    heroCont.play(heroCont.laserDebExpSound);
                    runeDebDamageTimer = 0;
                }

                if (runeDebTimer >= runeDebDuration)
                {
                    RuneDebuffOFF();
                }
            }
        }
    }

    /// <summary>
    /// Dispatches contacts. Weapon-tagged colliders give melee hits and Missile-tagged ones give
    /// spell hits; a collider with FireSwordSkill_2 is handled last, whatever its tag.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col) //РАСЧЕТ УРОНА ПО ВРАГУ
    {
        // Melee hits are ignored while dmgCd is set. The hero's current attack type picks the
        // damage index: Default 0, Sword 1, Hammer 2, Dagger 3, Spear 4. A type outside these five
        // does nothing.
        if (col.tag == "Weapon" && !dmgCd)
        {
            if (heroCont.type == HeroController.AttackType.Default)
            {
                // Unarmed hits use the weapon collider's own position for the number and the hit
                // effect.
                weapPos = col.transform;
                damage(heroStat.damage, 0);
            }

            if (heroCont.type == HeroController.AttackType.Sword)
            {
                // For the sword, the hit point is the object linked by the collider's
                // LinkToObjects Obj_1 rather than the collider itself.
                weapPos = col.GetComponent<LinkToObjects>().Obj_1.transform;
                damage(heroStat.damage, 1);
            }

            if (heroCont.type == HeroController.AttackType.Hammer)
            {
                weapPos = col.transform;
                damage(heroStat.damage, 2);
            }

            if (heroCont.type == HeroController.AttackType.Dagger)
            {
                weapPos = col.transform;
                damage(heroStat.damage, 3);
            }

            if (heroCont.type == HeroController.AttackType.Spear)
            {
                weapPos = col.transform;
                damage(heroStat.damage, 4);
            }
        }

        if (col.tag == "Missile") //рассчет урона различного оружия снарядами
        {
            // Spells of type destroy or onlyEnemy that hit a living enemy are removed by
            // missileDamage through destr(). Other spell types keep destrSkill false and survive
            // the hit.
            bool destrSkill = false;

            // A Missile-tagged collider is expected to carry SpellDamage, because it is fetched
            // without a check in every test below.
            if (col.GetComponent<SpellDamage>().type == SpellDamage.MissileType.destroy || col.GetComponent<SpellDamage>().type == SpellDamage.MissileType.onlyEnemy)
            {
                if (health > 0)
                {
                    destrSkill = true;
                }
            }

            // Each spell damage type maps to a missileDamage index: Pure 0, Fire 1, Ice 2 or 8,
            // Lightning 3, Poison 4, Earth 5, Blood 6, Laser 7. Spells already flagged destroyed
            // are skipped, and so are hits on a dead enemy. When damagePosition is set, the number
            // appears at DamagePosition and weapPos is left unchanged; otherwise weapPos becomes
            // the spell's position.
            if (col.GetComponent<SpellDamage>().damageType == SpellDamage.DamageType.Pure && !col.GetComponent<SpellDamage>().destroyed && health > 0)
            {
                if (!col.GetComponent<SpellDamage>().damagePosition)
                {
                    weapPos = col.transform;
                    missileDamage(col.GetComponent<SpellDamage>().damage, 0, false, destrSkill, col.GetComponent<SpellDamage>());
                }

                if (col.GetComponent<SpellDamage>().damagePosition)
                {
                    missileDamage(col.GetComponent<SpellDamage>().damage, 0, true, destrSkill, col.GetComponent<SpellDamage>());
                }

                // The spell's own hit sound plays through the hero controller once the damage has
                // been applied.
                hero.GetComponent<HeroController>().play(col.GetComponent<SpellDamage>().DamageSound);
            }

            if (col.GetComponent<SpellDamage>().damageType == SpellDamage.DamageType.Fire && !col.GetComponent<SpellDamage>().destroyed && health > 0)
            {
                if (!col.GetComponent<SpellDamage>().damagePosition)
                {
                    weapPos = col.transform;
                    missileDamage(col.GetComponent<SpellDamage>().damage, 1, false, destrSkill, col.GetComponent<SpellDamage>());
                }

                if (col.GetComponent<SpellDamage>().damagePosition)
                {
                    missileDamage(col.GetComponent<SpellDamage>().damage, 1, true, destrSkill, col.GetComponent<SpellDamage>());
                }

                hero.GetComponent<HeroController>().play(col.GetComponent<SpellDamage>().DamageSound);
            }

            if (col.GetComponent<SpellDamage>().damageType == SpellDamage.DamageType.Ice && !col.GetComponent<SpellDamage>().destroyed && health > 0)
            {
                // Regular ice spells make the same damagePosition choice as the other elements.
                if (!col.GetComponent<SpellDamage>().SpearIce_1)
                {
                    if (!col.GetComponent<SpellDamage>().damagePosition)
                    {
                        weapPos = col.transform;
                        missileDamage(col.GetComponent<SpellDamage>().damage, 2, false, destrSkill, col.GetComponent<SpellDamage>());
                    }

                    if (col.GetComponent<SpellDamage>().damagePosition)
                    {
                        missileDamage(col.GetComponent<SpellDamage>().damage, 2, true, destrSkill, col.GetComponent<SpellDamage>());
                    }
                }

                // SpearIce_1 ice spells skip the damagePosition choice and use index 8, which
                // places the number at DamagePosition's x and the spell's y.
                if (col.GetComponent<SpellDamage>().SpearIce_1)
                {
                    weapPos = col.transform;
                    missileDamage(col.GetComponent<SpellDamage>().damage, 8, false, destrSkill, col.GetComponent<SpellDamage>());
                }

                hero.GetComponent<HeroController>().play(col.GetComponent<SpellDamage>().DamageSound);
            }

            if (col.GetComponent<SpellDamage>().damageType == SpellDamage.DamageType.Lightning && !col.GetComponent<SpellDamage>().destroyed && health > 0)
            {
                if (!col.GetComponent<SpellDamage>().damagePosition)
                {
                    weapPos = col.transform;
                    missileDamage(col.GetComponent<SpellDamage>().damage, 3, false, destrSkill, col.GetComponent<SpellDamage>());
                }

                if (col.GetComponent<SpellDamage>().damagePosition)
                {
                    missileDamage(col.GetComponent<SpellDamage>().damage, 3, true, destrSkill, col.GetComponent<SpellDamage>());
                }

                hero.GetComponent<HeroController>().play(col.GetComponent<SpellDamage>().DamageSound);
            }

            if (col.GetComponent<SpellDamage>().damageType == SpellDamage.DamageType.Poison && !col.GetComponent<SpellDamage>().destroyed && health > 0)
            {
                if (!col.GetComponent<SpellDamage>().damagePosition)
                {
                    weapPos = col.transform;
                    missileDamage(col.GetComponent<SpellDamage>().damage, 4, false, destrSkill, col.GetComponent<SpellDamage>());
                }

                if (col.GetComponent<SpellDamage>().damagePosition)
                {
                    missileDamage(col.GetComponent<SpellDamage>().damage, 4, true, destrSkill, col.GetComponent<SpellDamage>());
                }

                hero.GetComponent<HeroController>().play(col.GetComponent<SpellDamage>().DamageSound);
            }

            if (col.GetComponent<SpellDamage>().damageType == SpellDamage.DamageType.Earth && !col.GetComponent<SpellDamage>().destroyed && health > 0)
            {
                if (!col.GetComponent<SpellDamage>().damagePosition)
                {
                    weapPos = col.transform;
                    missileDamage(col.GetComponent<SpellDamage>().damage, 5, false, destrSkill, col.GetComponent<SpellDamage>());
                }

                if (col.GetComponent<SpellDamage>().damagePosition)
                {
                    missileDamage(col.GetComponent<SpellDamage>().damage, 5, true, destrSkill, col.GetComponent<SpellDamage>());
                }

                hero.GetComponent<HeroController>().play(col.GetComponent<SpellDamage>().DamageSound);
            }

            if (col.GetComponent<SpellDamage>().damageType == SpellDamage.DamageType.Blood && !col.GetComponent<SpellDamage>().destroyed && health > 0)
            {
                if (!col.GetComponent<SpellDamage>().damagePosition)
                {
                    weapPos = col.transform;
                    missileDamage(col.GetComponent<SpellDamage>().damage, 6, false, destrSkill, col.GetComponent<SpellDamage>());
                }

                if (col.GetComponent<SpellDamage>().damagePosition)
                {
                    missileDamage(col.GetComponent<SpellDamage>().damage, 6, true, destrSkill, col.GetComponent<SpellDamage>());
                }

                hero.GetComponent<HeroController>().play(col.GetComponent<SpellDamage>().DamageSound);
            }

            if (col.GetComponent<SpellDamage>().damageType == SpellDamage.DamageType.Laser && !col.GetComponent<SpellDamage>().destroyed && health > 0)
            {
                if (!col.GetComponent<SpellDamage>().damagePosition)
                {
                    weapPos = col.transform;
                    missileDamage(col.GetComponent<SpellDamage>().damage, 7, false, destrSkill, col.GetComponent<SpellDamage>());
                }

                if (col.GetComponent<SpellDamage>().damagePosition)
                {
                    missileDamage(col.GetComponent<SpellDamage>().damage, 7, true, destrSkill, col.GetComponent<SpellDamage>());
                }

                hero.GetComponent<HeroController>().play(col.GetComponent<SpellDamage>().DamageSound);
            }

            // Kick-down spells ignore the spell's damage value and its destroyed flag, and use the
            // hero controller's kickDownDamage instead.
            if (col.GetComponent<SpellDamage>().damageType == SpellDamage.DamageType.kickDown && health > 0)
            {
                kickDownDmg(heroCont.kickDownDamage);
            }
        }

        // Runs for any collider carrying FireSwordSkill_2, whatever its tag. It asks that skill to
        // run hamL_2 while the skill's hamLight_1 flag is set and this enemy is alive.
        if (col.GetComponent<FireSwordSkill_2>() && health > 0 && col.GetComponent<FireSwordSkill_2>().hamLight_1)
        {
            col.GetComponent<FireSwordSkill_2>().hamL_2();
        }
    }

    /// <summary>
    /// Applies one melee hit. The physical part is (dmg / 100) × weapon resistance. Each matching
    /// rune adds (runes / 100) × runeMultiplier / 100 × element resistance as a separate number,
    /// and the weapon perk may crit or start a debuff. Nothing happens while the enemy is dead or
    /// the hero controller's attack flag is off.
    /// </summary>
    public void damage(float dmg, int dmgType)//РАССЧЕТ ФИЗИЧЕСКОГО УРОНА
    {
        if (health > 0 && heroCont.attack)
        {
            // Scale of the hit effect. Each weapon sets its own, and a perk proc enlarges it: the
            // sword goes from 3 to 5.5 and the hammer from 4.5 to 9.
            float effctSize = 3;

            // Colour of the hit effect, set by the rune that fired: 1 fire, 2 ice, 3 lightning, 4
            // poison, 5 earth, 6 blood, 7 laser. 0 keeps the prefab colour.
            int runeTint = 0;
            // staggerChance is passed to each behaviour script's DMG. Heavier weapons pass larger
            // values: 13 unarmed, 29 dagger, 40 sword, 47 spear, 70 hammer.
            int staggerChance = -1;

            // Unarmed hits have no resistance field, so difficulty scales the raw value here
            // instead: 40 becomes 52 on difficulty 1 and 26 on difficulty 3. Ghosts take none of
            // it.
            if (dmgType == 0 && !ghost)
            {
                float roomDmg = dmg;

                if (PlayerPrefs.GetInt("Diff") == 1)
                {
                    roomDmg = (dmg / 100) * 130;
                }

                if (PlayerPrefs.GetInt("Diff") == 3)
                {
                    roomDmg = (dmg / 100) * 65;
                }

                staggerChance = 13;
                health -= roomDmg;
                Text tDMG = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                tDMG.text = "-" + Mathf.RoundToInt(roomDmg);

                heroCont.play(heroCont.PunchDamage);
            }

            if (dmgType == 1)
            {
                // Sword path. isEquip_1 picks the active slot, Weapon_1 with Runes_1 or Weapon_2
                // with Runes_2, and the sword's perk is a critical hit rather than a debuff.
                staggerChance = 40;

                if (hero.GetComponent<HeroStats>().isEquip_1)
                {
                    if (!ghost)
                    {
                        // Random.Range with int arguments excludes the upper bound, so the roll is
                        // 0 to 100. A crit happens when the roll is at most perkChance: perkChance
                        // 25 crits on 26 of 101 outcomes, and even perkChance 0 crits on a roll of
                        // 0.
                        int dmg_perkChance = UnityEngine.Random.Range(0, 101);

                        // Rolls above perkChance are normal hits against SWORD_damage.
                        if (dmg_perkChance > (heroStat.Weapon_1.GetComponent<Equipment>().perkChance))
                        {
                            float roomDmg = (dmg / 100) * SWORD_damage;

                            health -= roomDmg;
                            Text tDMG = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                            tDMG.text = "-" + Mathf.RoundToInt(roomDmg);
                        }

                        else
                        {
                            effctSize = 5.5f;
                            // Crit damage is scaled by perkDamage as a percent. dmg 50 with
                            // perkDamage 200 and SWORD_damage 100 gives 0.5 × 200 / 100 × 100 =
                            // 100, twice the normal 50.
                            float roomDmg = (dmg / 100) * heroStat.Weapon_1.GetComponent<Equipment>().perkDamage / 100 * SWORD_damage;

                            health -= roomDmg;
                            Text tDMG = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                            // The suffix follows the system language, with the Russian wording
                            // used for Russian, Ukrainian and Belarusian.
                            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
                            {
                                tDMG.text = "- " + Mathf.RoundToInt(roomDmg) + " (КРИТ)";
                            }

                            else
                            {
                                tDMG.text = "-" + Mathf.RoundToInt(roomDmg) + " (CRIT)";
                            }
                        }

                        // The sword sound plays for normal and critical hits, but not for ghosts.
                        heroCont.play(heroCont.SwordDamage);
                    }

                    // Rune parts run even against ghosts, and only when the equipped rune is a
                    // sword rune. Each first rolls the rune's proc debuff, then adds its own
                    // damage and number.
                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.SwordRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.FireRune)
                    {
                        RuneDebuffCheck(1, 1);
                        // runeMultiplier acts as a percent of the hero's runes stat, and the
                        // element resistance is then applied the same way as for weapons.
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * FIRE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.BurningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 1;
                        heroCont.play(heroCont.FireDamage);
                    }

                    // Ice rune: proc element 2, which slows the enemy, and damage against
                    // ICE_damage.
                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.SwordRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.IceRune)
                    {
                        RuneDebuffCheck(1, 2);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * ICE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.IceText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 2;
                        heroCont.play(heroCont.IceDamage);
                    }

                    // Lightning rune: proc element 3 and damage against LIGHTNING_damage.
                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.SwordRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.LightningRune)
                    {
                        RuneDebuffCheck(1, 3);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * LIGHTNING_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LightningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 3;
                        heroCont.play(heroCont.LightningDamage);

                    }

                    // A sword's unique rune counts as poison: element 4 and POISON_damage, with
                    // the poison text and the fire hit sound.
                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.SwordRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.UniqueRune)
                    {
                        RuneDebuffCheck(1, 4);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * POISON_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.PoisonText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 4;
                        heroCont.play(heroCont.FireDamage);
                    }
                }

                // Same sword logic for the second slot, reading Weapon_2 and Runes_2.
                if (!hero.GetComponent<HeroStats>().isEquip_1)
                {
                    if (!ghost)
                    {
                        int dmg_perkChance = UnityEngine.Random.Range(0, 101);

                        // The same 0-to-100 roll, compared with the second weapon's perkChance.
                        if (dmg_perkChance > (heroStat.Weapon_2.GetComponent<Equipment>().perkChance))
                        {
                            float roomDmg = (dmg / 100) * SWORD_damage;

                            health -= roomDmg;
                            Text tDMG = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                            tDMG.text = "-" + Mathf.RoundToInt(roomDmg);
                        }

                        else
                        {
                            effctSize = 5.5f;
                            float roomDmg = (dmg / 100) * heroStat.Weapon_2.GetComponent<Equipment>().perkDamage / 100 * SWORD_damage;

                            health -= roomDmg;
                            Text tDMG = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
                            {
                                tDMG.text = "- " + Mathf.RoundToInt(roomDmg) + " (КРИТ)";
                            }

                            else
                            {
                                tDMG.text = "-" + Mathf.RoundToInt(roomDmg) + " (CRIT)";
                            }
                        }

                        heroCont.play(heroCont.SwordDamage);
                    }


                    // Second-slot rune checks, mirroring the Runes_1 blocks above with the same
                    // element numbers.
                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.SwordRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.FireRune)
                    {
                        RuneDebuffCheck(1, 1);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * FIRE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.BurningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 1;
                        heroCont.play(heroCont.FireDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.SwordRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.IceRune)
                    {
                        RuneDebuffCheck(1, 2);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * ICE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.IceText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 2;
                        heroCont.play(heroCont.IceDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.SwordRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.LightningRune)
                    {
                        RuneDebuffCheck(1, 3);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * LIGHTNING_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LightningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 3;
                        heroCont.play(heroCont.LightningDamage);

                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.SwordRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.UniqueRune)
                    {
                        RuneDebuffCheck(1, 4);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * POISON_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.PoisonText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 4;
                        heroCont.play(heroCont.FireDamage);
                    }
                }
            }

            // Hammer path. Its perk starts a stun instead of a crit, and the rune parts land
            // before the base hammer damage.
            if (dmgType == 2)
            {
                effctSize = 4.5f;
                staggerChance = 70;

                // isEquip_1 picks Weapon_1 and Runes_1; otherwise the second slot is used.
                if (hero.GetComponent<HeroStats>().isEquip_1)
                {
                    int dmg_perkChance = UnityEngine.Random.Range(0, 101);

                    // A roll at or below perkChance stuns for the weapon's perkDuration unless the
                    // enemy is a ghost or has dontStun; the effect then grows to 9.
                    if (dmg_perkChance <= heroStat.Weapon_1.GetComponent<Equipment>().perkChance && !ghost && !dontStun)
                    {
                        // Stun ignores the damage argument and does nothing if the enemy is
                        // already stunned. It also calls resetResists, so any armor reduction
                        // still running is removed before the hammer's own damage is computed
                        // below.
                        debuff(0, heroStat.Weapon_1.GetComponent<Equipment>().perkDuration, 1);

                        effctSize = 9;
                    }

                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.HammerRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.FireRune)
                    {
                        RuneDebuffCheck(2, 1);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * FIRE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.BurningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 1;
                        heroCont.play(heroCont.FireDamage);
                    }

                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.HammerRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.IceRune)
                    {
                        RuneDebuffCheck(2, 2);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * ICE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.IceText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 2;
                        heroCont.play(heroCont.IceDamage);
                    }

                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.HammerRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.LightningRune)
                    {
                        RuneDebuffCheck(2, 3);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * LIGHTNING_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LightningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 3;
                        heroCont.play(heroCont.LightningDamage);
                    }

                    // A hammer's unique rune counts as earth: element 5, OTHER_damage and the
                    // earth text.
                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.HammerRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.UniqueRune)
                    {
                        RuneDebuffCheck(2, 5);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * OTHER_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.EarthText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 5;
                        heroCont.play(heroCont.EarthDamage);
                    }
                }

                else
                {
                    // Second-slot version of the stun roll.
                    int dmg_perkChance = UnityEngine.Random.Range(0, 101);

                    if (dmg_perkChance <= (heroStat.Weapon_2.GetComponent<Equipment>().perkChance) && !ghost && !dontStun)
                    {
                        effctSize = 9;
                        debuff(0, heroStat.Weapon_2.GetComponent<Equipment>().perkDuration, 1);
                    }

                    // Second-slot hammer runes, with the same elements as above.
                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.HammerRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.FireRune)
                    {
                        RuneDebuffCheck(2, 1);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * FIRE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.BurningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 1;
                        heroCont.play(heroCont.FireDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.HammerRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.IceRune)
                    {
                        RuneDebuffCheck(2, 2);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * ICE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.IceText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 2;
                        heroCont.play(heroCont.IceDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.HammerRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.LightningRune)
                    {
                        RuneDebuffCheck(2, 3);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * LIGHTNING_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LightningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 3;
                        heroCont.play(heroCont.LightningDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.HammerRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.UniqueRune)
                    {
                        RuneDebuffCheck(2, 5);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * OTHER_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.EarthText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 5;
                        heroCont.play(heroCont.EarthDamage);
                    }
                }

                // Base hammer damage comes after the rune parts. Health is not checked again
                // between the parts, so every part of the hit lands even when an earlier one has
                // already brought health to zero.
                if (!ghost)
                {
                    // Example: 45 hero damage against HAMMER_damage 115 deals 51.75, shown as 52.
                    float roomDmg = (dmg / 100) * HAMMER_damage;

                    health -= roomDmg;
                    Text tDMG = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    tDMG.text = "-" + Mathf.RoundToInt(roomDmg);
                    heroCont.play(heroCont.HammerDamage);
                }

            }

            // Dagger path. It has a smaller effect, and its perk starts bleeding, which ghosts and
            // totems ignore.
            if (dmgType == 3)
            {
                effctSize = 2.5f;
                staggerChance = 29;

                if (hero.GetComponent<HeroStats>().isEquip_1)
                {
                    int dmg_perkChance = UnityEngine.Random.Range(0, 101);

                    if (dmg_perkChance <= (heroStat.Weapon_1.GetComponent<Equipment>().perkChance) && !ghost && !totem)
                    {
                        effctSize = 4.5f;
                        // The bleed branch of debuff reads the weapon's perkDamage itself, so 0 is
                        // passed as the damage argument. Bleeding also calls resetResists,
                        // removing any armor reduction before the dagger damage below.
                        debuff(0, heroStat.Weapon_1.GetComponent<Equipment>().perkDuration, 2);
                    }

                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.DaggerRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.FireRune)
                    {
                        RuneDebuffCheck(3, 1);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * FIRE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.BurningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 1;
                        heroCont.play(heroCont.FireDamage);
                    }

                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.DaggerRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.IceRune)
                    {
                        RuneDebuffCheck(3, 2);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * ICE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.IceText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 2;
                        heroCont.play(heroCont.IceDamage);
                    }

                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.DaggerRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.LightningRune)
                    {
                        RuneDebuffCheck(3, 3);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * LIGHTNING_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LightningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 3;
                        heroCont.play(heroCont.LightningDamage);
                    }

                    // A dagger's unique rune counts as blood: element 6 and BLOOD_damage, shown
                    // with the plain damage text.
                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.DaggerRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.UniqueRune)
                    {
                        RuneDebuffCheck(3, 6);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * BLOOD_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.DamageText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 6;
                        heroCont.play(heroCont.BloodDamage);
                    }
                }

                else
                {
                    // Second-slot bleed roll.
                    int dmg_perkChance = UnityEngine.Random.Range(0, 101);

                    if (dmg_perkChance <= (heroStat.Weapon_2.GetComponent<Equipment>().perkChance) && !ghost && !totem)
                    {
                        effctSize = 4.5f;
                        debuff(0, heroStat.Weapon_2.GetComponent<Equipment>().perkDuration, 2);
                    }

                    // Second-slot dagger runes.
                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.DaggerRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.FireRune)
                    {
                        RuneDebuffCheck(3, 1);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * FIRE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.BurningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 1;
                        heroCont.play(heroCont.FireDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.DaggerRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.IceRune)
                    {
                        RuneDebuffCheck(3, 2);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * ICE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.IceText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 2;
                        heroCont.play(heroCont.IceDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.DaggerRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.LightningRune)
                    {
                        RuneDebuffCheck(3, 3);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * LIGHTNING_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LightningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 3;
                        heroCont.play(heroCont.LightningDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.DaggerRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.UniqueRune)
                    {
                        RuneDebuffCheck(3, 6);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * BLOOD_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.DamageText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 6;
                        heroCont.play(heroCont.BloodDamage);
                    }
                }

                // Base dagger damage follows the runes and is skipped for ghosts. Example: 40 hero
                // damage against DAGGER_damage 65 deals 26.
                if (!ghost)
                {
                    float roomDmg = (dmg / 100) * DAGGER_damage;

                    health -= roomDmg;
                    Text tDMG = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    tDMG.text = "-" + Mathf.RoundToInt(roomDmg);
                    heroCont.play(heroCont.DaggerDamage);
                }
            }

            // Spear path. Its perk lowers the enemy's defences through armor reduction.
            if (dmgType == 4)
            {
                staggerChance = 47;
                effctSize = 3;

                if (hero.GetComponent<HeroStats>().isEquip_1)
                {
                    int dmg_perkChance = UnityEngine.Random.Range(0, 101);

                    if (dmg_perkChance <= (heroStat.Weapon_1.GetComponent<Equipment>().perkChance) && !ghost)
                    {
                        effctSize = 5.5f;
                        // perkDamage is the percent added to every baseline resistance: 20 raises
                        // 100 to 120 for the perk's duration.
                        debuff(heroStat.Weapon_1.GetComponent<Equipment>().perkDamage, heroStat.Weapon_1.GetComponent<Equipment>().perkDuration, 3);
                    }

                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.SpearRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.FireRune)
                    {
                        RuneDebuffCheck(4, 1);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * FIRE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.BurningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 1;
                        heroCont.play(heroCont.FireDamage);
                    }

                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.SpearRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.IceRune)
                    {
                        RuneDebuffCheck(4, 2);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * ICE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.IceText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 2;
                        heroCont.play(heroCont.IceDamage);
                    }

                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.SpearRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.LightningRune)
                    {
                        RuneDebuffCheck(4, 3);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * LIGHTNING_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LightningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 3;
                        heroCont.play(heroCont.LightningDamage);
                    }

                    // A spear's unique rune counts as laser: element 7 and LASER_damage.
                    if (heroStat.Runes_1 != null && heroStat.Runes_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.SpearRune && heroStat.Runes_1.GetComponent<Equipment>().RuneType == Equipment.runeType.UniqueRune)
                    {
                        RuneDebuffCheck(4, 7);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_1.GetComponent<Equipment>().runeMultiplier / 100 * LASER_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LaserText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 7;
                        heroCont.play(heroCont.LaserDamage);
                    }
                }

                else
                {
                    // Second-slot armor-reduction roll.
                    int dmg_perkChance = UnityEngine.Random.Range(0, 101);

                    if (dmg_perkChance <= (heroStat.Weapon_2.GetComponent<Equipment>().perkChance) && !ghost)
                    {
                        effctSize = 5.5f;
                        debuff(heroStat.Weapon_2.GetComponent<Equipment>().perkDamage, heroStat.Weapon_2.GetComponent<Equipment>().perkDuration, 3);
                    }

                    // Second-slot spear runes.
                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.SpearRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.FireRune)
                    {
                        RuneDebuffCheck(4, 1);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * FIRE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.BurningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 1;
                        heroCont.play(heroCont.FireDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.SpearRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.IceRune)
                    {
                        RuneDebuffCheck(4, 2);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * ICE_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.IceText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 2;
                        heroCont.play(heroCont.IceDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.SpearRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.LightningRune)
                    {
                        RuneDebuffCheck(4, 3);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * LIGHTNING_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LightningText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 3;
                        heroCont.play(heroCont.LightningDamage);
                    }

                    if (heroStat.Runes_2 != null && heroStat.Runes_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.SpearRune && heroStat.Runes_2.GetComponent<Equipment>().RuneType == Equipment.runeType.UniqueRune)
                    {
                        RuneDebuffCheck(4, 7);
                        float roomDmg = (heroStat.runes / 100) * heroStat.Runes_2.GetComponent<Equipment>().runeMultiplier / 100 * LASER_damage;

                        health -= roomDmg;
                        Text dText = Instantiate(heroCont.LaserText, new Vector2(weapPos.position.x + 2.5f, weapPos.position.y + 1.75f), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                        dText.text = "-" + Mathf.RoundToInt(roomDmg);
                        runeTint = 7;
                        heroCont.play(heroCont.LaserDamage);
                    }
                }

                // Base spear damage is computed after any armor reduction from this same hit, so a
                // proc already raises it. Example: 50 against a baseline of 100 raised by 20%
                // deals 60.
                if (!ghost)
                {
                    float roomDmg = (dmg / 100) * SPEAR_damage;

                    health -= roomDmg;
                    Text tDMG = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    tDMG.text = "-" + Mathf.RoundToInt(roomDmg);
                    heroCont.play(heroCont.SpearDamage);
                }
            }

            // One hit effect per call, placed at weapPos and scaled on x and y by effctSize, with
            // z set to 0.
            GameObject Effect = Instantiate(heroStat.dmgEffect, weapPos.position, Quaternion.identity);
            Effect.transform.localScale = new Vector3(effctSize, effctSize, 0);

            // Tint colours come from the hero's StatusBarScript. Only the last rune that fired
            // decides the colour.
            if (runeTint == 1)
            {
                Effect.GetComponent<SpriteRenderer>().color = hero.GetComponent<StatusBarScript>().FireColor;
            }

            if (runeTint == 2)
            {
                Effect.GetComponent<SpriteRenderer>().color = hero.GetComponent<StatusBarScript>().iceColor;
            }

            if (runeTint == 3)
            {
                Effect.GetComponent<SpriteRenderer>().color = hero.GetComponent<StatusBarScript>().LightningColor;
            }

            if (runeTint == 4)
            {
                Effect.GetComponent<SpriteRenderer>().color = hero.GetComponent<StatusBarScript>().poisonColorDuration;
            }

            if (runeTint == 5)
            {
                Effect.GetComponent<SpriteRenderer>().color = hero.GetComponent<StatusBarScript>().flameColorDuration;
            }

            if (runeTint == 6)
            {
                Effect.GetComponent<SpriteRenderer>().color = hero.GetComponent<StatusBarScript>().BloodColor;
            }

            if (runeTint == 7)
            {
                Effect.GetComponent<SpriteRenderer>().color = hero.GetComponent<StatusBarScript>().LaserColor;
            }

            // Once all parts are done, the bar is refreshed once, further melee hits are blocked
            // until Update re-arms them, and the weapon's stagger value goes to the behaviour
            // scripts. For a ghost hit by a bare hand, staggerChance stays -1, yet these steps
            // still run.
            instHealthBar();
            dmgCd = true;
            EnemyAgr(1, staggerChance);
        }
    }

    /// <summary>
    /// Starts one weapon debuff, 1 stun, 2 bleeding, 3 armor reduction, for time seconds. Each
    /// switches the other two off and restarts the shared debuffTimer. Only armor reduction reads
    /// damage, as a percent.
    /// </summary>
    public void debuff(float damage, float time, int debuffType)
    {
        //СТАН
        if (debuffType == 1 && !stun)
        {
            // The icon follows this enemy through its barEnemy component.
            GameObject stunEfct = Instantiate(stunEffect, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            stunEfct.GetComponent<barEnemy>().enemy = this.gameObject;

            // Stun cancels the other two, and resetResists below undoes any armor reduction still
            // in effect.
            armorReduce = false;
            bleeding = false;

            // debuffDuration takes the new time, so the stun lasts perkDuration from this moment.
            stun = true;
            bleedTimer = 0;
            debuffTimer = 0;
            debuffDuration = time;

            resetResists();

            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().TINKLE);


            weapDebuff = true;
        }

        //КРВОТОЧИВОСТЬ
        if (debuffType == 2)
        {
            // Re-applying bleeding refreshes its duration and damage without spawning a second
            // icon.
            if (!bleeding)
            {
                GameObject bleedEft = Instantiate(bleedEffect, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                bleedEft.GetComponent<barEnemy>().enemy = this.gameObject;
            }

            if (hero.GetComponent<HeroStats>().isEquip_1)
            {
                // Per-tick base taken from the hero's damage: 50 damage with perkDamage 40 gives
                // 20, before Update applies BLOOD_damage.
                bleedDamage = (heroStat.damage / 100) * heroStat.Weapon_1.GetComponent<Equipment>().perkDamage;
            }

            else
            {
                bleedDamage = (heroStat.damage / 100) * heroStat.Weapon_2.GetComponent<Equipment>().perkDamage;
            }

            armorReduce = false;
            bleeding = true;

            // Bleeding ends a running stun.
            stun = false;

            bleedTimer = 0;
            debuffTimer = 0;
            debuffDuration = time;

            // resetResists removes any armor reduction that bleeding has just replaced.
            resetResists();
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().TINKLE);
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().Bleeding);

            // When a dagger is in the active slot and that slot's rune matches this equipName at
            // level 5 or more, each bleed application, refreshes included, also calls the hero's
            // BLOODSPEED.
            if (heroStat.isEquip_1)
            {
                if (heroStat.Weapon_1 != null && heroStat.Runes_1 != null && heroStat.Weapon_1.GetComponent<Equipment>().WeaponType == Equipment.weapType.Dagger && heroStat.Runes_1.GetComponent<Equipment>().equipName == "daggerRune_4" && heroStat.Runes_1.GetComponent<runeScript>().runeLevel >= 5)
                {
                    heroStat.BLOODSPEED();
                }
            }

            else
            {
                if (heroStat.Weapon_2 != null && heroStat.Runes_2 != null && heroStat.Weapon_2.GetComponent<Equipment>().WeaponType == Equipment.weapType.Dagger && heroStat.Runes_2.GetComponent<Equipment>().equipName == "daggerRune_4" && heroStat.Runes_2.GetComponent<runeScript>().runeLevel >= 5)
                {
                    heroStat.BLOODSPEED();
                }
            }

            weapDebuff = true;
        }

        //УМЕНЬШЕНИЕ ЗАЩИТЫ
        if (debuffType == 3)
        {
            // The icon is spawned only on the first application; later ones just refresh the
            // values and the timer.
            if (!armorReduce)
            {
                GameObject armorReductEft = Instantiate(minusArmorEffect, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                armorReductEft.GetComponent<barEnemy>().enemy = this.gameObject;
            }

            // Example: a baseline of 65 with damage 20 gives 65 + 13 = 78, and the same result on
            // every repeat.
            SWORD_damage = startSWORD + (startSWORD / 100) * damage;
            HAMMER_damage = startHAMMER + (startHAMMER / 100) * damage;
            DAGGER_damage = startDAGGER + (startDAGGER / 100) * damage;
            SPEAR_damage = startSPEAR + (startSPEAR / 100) * damage;

            FIRE_damage = startFIRE + (startFIRE / 100) * damage;
            ICE_damage = startICE + (startICE / 100) * damage;
            LIGHTNING_damage = startLIGHTNING + (startLIGHTNING / 100) * damage;
            POISON_damage = startPOISON + (startPOISON / 100) * damage;
            OTHER_damage = startOTHER + (startOTHER / 100) * damage;
            BLOOD_damage = startBLOOD + (startBLOOD / 100) * damage;
            LASER_damage = startLASER + (startLASER / 100) * damage;

            // Armor reduction cancels bleeding and stun but leaves the raised values in place
            // until it expires, until another weapon debuff replaces it, or until debuffOff runs.
            armorReduce = true;
            bleeding = false;

            stun = false;

            bleedTimer = 0;
            debuffTimer = 0;
            debuffDuration = time;

            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().TINKLE);
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().minusArmor);

            weapDebuff = true;
        }
    }

    /// <summary>
    /// Rolls the active slot's rune proc. The roll is 1 to 100 and succeeds when it is at most
    /// Skill_4_Chance, so a chance of 15 succeeds 15 times in 100; the rune must also be level 4 or
    /// higher. The callers check that this slot's rune is set, since it is read here without a
    /// check.
    /// </summary>
    public void RuneDebuffCheck(int weapon, int element) //1 - меч; 2 - молот; 3 - кинжал; 4 - копье
    {
        if (hero.GetComponent<HeroStats>().isEquip_1)
        {
            int skillChance = UnityEngine.Random.Range(1, 101);

            if (skillChance <= heroStat.Runes_1.GetComponent<runeScript>().Skill_4_Chance && heroStat.Runes_1.GetComponent<runeScript>().runeLevel >= 4)
            {
                // On success RuneDebuff gets Skill_4_Damage × runes as its base: 2 with runes 30
                // gives 60, which fire then turns into 60 / 100 × FIRE_damage per tick.
                RuneDebuff((heroStat.Runes_1.GetComponent<runeScript>().Skill_4_Damage * heroStat.runes), heroStat.Runes_1.GetComponent<runeScript>().Skill_4_Duration, element);
            }
        }

        else
        {
            int skillChance = UnityEngine.Random.Range(1, 101);

            if (skillChance <= heroStat.Runes_2.GetComponent<runeScript>().Skill_4_Chance && heroStat.Runes_2.GetComponent<runeScript>().runeLevel >= 4)
            {
                RuneDebuff((heroStat.Runes_2.GetComponent<runeScript>().Skill_4_Damage * heroStat.runes), heroStat.Runes_2.GetComponent<runeScript>().Skill_4_Duration, element);
            }
        }
    }

    /// <summary>
    /// Starts an element debuff: 1 fire, 2 ice, 3 lightning, 4 poison, 5 earth, 6 blood, 7 laser. A
    /// branch that runs clears the other six flags and, except for ice, restores movement speed. An
    /// icon is spawned only when that element was not already active.
    /// </summary>
    public void RuneDebuff(float damage, float time, int debuffType)//Рунический дебафф
    {
        if (debuffType == 1)
        {
            if (!fire)
            {
                GameObject debuffEfct = Instantiate(heroCont.fireDebObj, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                debuffEfct.GetComponent<barEnemy>().enemy = this.gameObject;
            }

            fire = true;

            ice = false;
            lightning = false;
            poison = false;
            earth = false;
            blood = false;
            laser = false;

            // Fire replacing ice clears the slow here.
            resetSpeed();

            // Fire refreshes on every application: the base damage, the tick timer and the
            // duration all reset.
            runeDebDamage = damage;
            runeDebDamageTimer = 0;
            runeDebTimer = 0;
            runeDebDuration = time;
            runeDebuff = true;
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().fireDeb);
        }

        if (debuffType == 2)
        {

            // Ice does nothing while already active or on a totem, so it is not refreshed and the
            // speed is halved only once.
            if (!ice && !totem)
            {
                if (!ice)
                {
                    GameObject debuffEfct = Instantiate(heroCont.iceDebObj, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    debuffEfct.GetComponent<barEnemy>().enemy = this.gameObject;

                    // Halves the speed of this object's behaviour scripts; a later resetSpeed
                    // restores their start values.
                    MinusSpeed();
                }

                fire = false;

                ice = true;
                lightning = false;
                poison = false;
                earth = false;
                blood = false;
                laser = false;

                runeDebTimer = 0;
                runeDebDuration = time;
                runeDebuff = true;
                hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().iceDeb);
            }
        }

        // Lightning is also ignored while active, so re-procs do not extend it. It stores no
        // damage.
        if (debuffType == 3 && !lightning)
        {
            GameObject debuffEfct = Instantiate(heroCont.lightningDebObj, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            debuffEfct.GetComponent<barEnemy>().enemy = this.gameObject;

            fire = false;
            ice = false;

            lightning = true;
            poison = false;
            earth = false;
            blood = false;
            laser = false;

            resetSpeed();

            runeDebTimer = 0;

            // Bosses keep lightning for a fixed 2 seconds, whatever the rune's duration.
            if (!theBoss)
            {
                runeDebDuration = time;
            }

            else
            {
                runeDebDuration = 2f;
            }

            runeDebuff = true;
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().lightningDeb);
        }

        // Poison refreshes like fire, with a new base and fresh timers.
        if (debuffType == 4)
        {
            if (!poison)
            {
                GameObject debuffEfct = Instantiate(heroCont.poisonDebObj, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                debuffEfct.GetComponent<barEnemy>().enemy = this.gameObject;
            }

            fire = false;
            ice = false;
            lightning = false;

            poison = true;
            earth = false;
            blood = false;
            laser = false;

            resetSpeed();

            runeDebDamage = damage;
            runeDebDamageTimer = 0;
            runeDebTimer = 0;
            runeDebDuration = time;
            runeDebuff = true;
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().poisonDeb);
        }

        if (debuffType == 5)
        {
            // Earth handles re-application and totems the same way as ice, but changes no speed.
            if (!earth && !totem)
            {
                if (!earth)
                {
                    GameObject debuffEfct = Instantiate(heroCont.earthDebObj, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    debuffEfct.GetComponent<barEnemy>().enemy = this.gameObject;
                }

                fire = false;
                ice = false;
                lightning = false;
                poison = false;

                earth = true;
                blood = false;
                laser = false;

                resetSpeed();

                runeDebTimer = 0;
                runeDebDuration = time;
                runeDebuff = true;
                hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().earthDeb);
            }
        }

        // Blood is blocked by totems. It stores the base that OpenWound uses and has no periodic
        // tick, so its damage timer is not touched.
        if (debuffType == 6 && !totem)
        {
            if (!blood)
            {
                GameObject debuffEfct = Instantiate(heroCont.bloodDebObj, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                debuffEfct.GetComponent<barEnemy>().enemy = this.gameObject;
            }

            fire = false;
            ice = false;
            lightning = false;
            poison = false;
            earth = false;

            blood = true;
            laser = false;

            resetSpeed();

            runeDebDamage = damage;
            runeDebTimer = 0;
            runeDebDuration = time;

            runeDebuff = true;
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().bloodDeb);
        }

        if (debuffType == 7)
        {
            if (!laser)
            {
                GameObject debuffEfct = Instantiate(heroCont.laserDebObj, DebuffPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                debuffEfct.GetComponent<barEnemy>().enemy = this.gameObject;
            }

            fire = false;
            ice = false;
            lightning = false;
            poison = false;
            earth = false;
            blood = false;

            laser = true;

            resetSpeed();

            runeDebDamage = damage;
            // Preset to the tick length, so Update spawns the first explosion on its next frame.
            runeDebDamageTimer = 0.5f;
            runeDebTimer = 0;
            runeDebDuration = time;

            runeDebuff = true;
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().laserDeb);
        }
    }

    /// <summary>
    /// Deals one blood hit, with a bleeding effect and a sound, while the blood debuff is active;
    /// the debuff keeps running afterwards. Nothing happens when blood is not active.
    /// </summary>
    public void OpenWound()
    {
        if (blood)
        {
            // Example: a base of 60 against BLOOD_damage 100 deals 60 per call.
            float roomDmg = (runeDebDamage / 100) * BLOOD_damage;

            health -= roomDmg;

            Text tDMG = Instantiate(heroCont.DamageText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            tDMG.text = "-" + Mathf.RoundToInt(roomDmg);

            // A bleeding effect appears next to the number.
            Instantiate(heroStat.bleedingEffect, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            instHealthBar();
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().bloodDebDamage);
        }
    }

    /// <summary>
    /// Ends any element debuff: flags off, speed restored, timers cleared. runeDebDamage and
    /// runeDebDuration keep their last values until the next application overwrites them.
    /// </summary>
    public void RuneDebuffOFF()
    {
        fire = false;
        ice = false;
        lightning = false;
        poison = false;
        earth = false;
        blood = false;
        laser = false;

        resetSpeed();

        runeDebDamageTimer = 0;
        runeDebTimer = 0;
        runeDebuff = false;
    }

    /// <summary>
    /// Copies the baseline back into the live resistances. It runs when stun or bleeding starts,
    /// when armor reduction ends, and from debuffOff.
    /// </summary>
    private void resetResists()
    {
        SWORD_damage = startSWORD;
        HAMMER_damage = startHAMMER;
        DAGGER_damage = startDAGGER;
        SPEAR_damage = startSPEAR;

        FIRE_damage = startFIRE;
        ICE_damage = startICE;
        LIGHTNING_damage = startLIGHTNING;
        POISON_damage = startPOISON;
        OTHER_damage = startOTHER;
        BLOOD_damage = startBLOOD;
        LASER_damage = startLASER;
    }

    /// <summary>
    /// Applies one spell hit. Index 0 is physical and scales the raw value by difficulty, like an
    /// unarmed hit; indexes 1 to 8 use (dmg / 100) × FIRE, ICE, LIGHTNING, POISON, OTHER, BLOOD,
    /// LASER and ICE again. dmgPos places the number at DamagePosition instead of weapPos. Ghost
    /// status and dmgCd are not checked, and the call ends with an alert-only EnemyAgr.
    /// </summary>
    public void missileDamage(float dmg, int dmgType, bool dmgPos, bool DESTR, SpellDamage spellObj)//РАССЧЕТ УРОНА СНАРЯДАМИ
    {
        if (health > 0)
        {
            if (DESTR)
            {
                // The spell is destroyed before its damage is applied; the caller has already
                // passed the damage value in.
                spellObj.destr();
            }

            if (dmgType == 0)//ФИЗИЧЕСКИЙ УРОН СНАРЯДОМ
            {
                float roomDmg = dmg;

                // Example: a 60-point physical spell becomes 78 on difficulty 1 and 39 on
                // difficulty 3.
                if (PlayerPrefs.GetInt("Diff") == 1)
                {
                    roomDmg = (dmg / 100) * 130;
                }

                if (PlayerPrefs.GetInt("Diff") == 3)
                {
                    roomDmg = (dmg / 100) * 65;
                }

                // Physical spells are not reduced by any resistance field.
                health -= roomDmg;

                if (!dmgPos)
                {
                    Text tDMG = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    tDMG.text = "-" + Mathf.RoundToInt(roomDmg);
                }

                if (dmgPos)
                {
                    Text tDMG = Instantiate(heroCont.DamageText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    tDMG.text = "-" + Mathf.RoundToInt(roomDmg);
                }
            }

            if (dmgType == 1)//ОГНЕННЫЙ УРОН СНАРЯДОМ
            {
                // Example: 80 fire against FIRE_damage 125 deals 100.
                float roomDmg = (dmg / 100) * FIRE_damage;

                health -= roomDmg;

                if (!dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.BurningText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

                if (dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.BurningText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }
            }

            if (dmgType == 2)//ЛЕДЯНОЙ УРОН СНАРЯДОМ
            {
                float roomDmg = (dmg / 100) * ICE_damage;

                health -= roomDmg;

                if (!dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.IceText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

                if (dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.IceText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }
            }

            if (dmgType == 3)//МОЛНИЕВЫЙ УРОН СНАРЯДОМ
            {
                // Example: 50 lightning against LIGHTNING_damage 50 deals 25.
                float roomDmg = (dmg / 100) * LIGHTNING_damage;

                health -= roomDmg;

                if (!dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.LightningText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

                if (dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.LightningText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

            }

            if (dmgType == 4)//ЯДОВИТЫЙ УРОН СНАРЯДОМ
            {
                float roomDmg = (dmg / 100) * POISON_damage;

                health -= roomDmg;

                if (!dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.PoisonText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

                if (dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.PoisonText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }
            }

            if (dmgType == 5)//ЗЕМЛЯНОЙ УРОН СНАРЯДОМ
            {
                // Earth spells use OTHER_damage.
                float roomDmg = (dmg / 100) * OTHER_damage;

                health -= roomDmg;

                if (!dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.EarthText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

                if (dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.EarthText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }
            }

            if (dmgType == 6)//КРОВОТОЧИВЧСКИЙ УРОН СНАРЯДОМ
            {
                // Blood spells show the plain damage text.
                float roomDmg = (dmg / 100) * BLOOD_damage;

                health -= roomDmg;

                if (!dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.DamageText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

                if (dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.DamageText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

            }

            if (dmgType == 7)//ЛАЗЕРНЫЙ УРОН СНАРЯДОМ
            {
                // Laser spells use LASER_damage, which a spear's armor reduction also raises.
                float roomDmg = (dmg / 100) * LASER_damage;

                health -= roomDmg;

                if (!dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.LaserText, weapPos.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

                if (dmgPos)
                {
                    Text dmgText = Instantiate(heroCont.LaserText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
                }

            }

            // Index 8 is ice damage with the number at DamagePosition's x and the spell's y. The
            // caller sets weapPos for this case.
            if (dmgType == 8)//ЛЕДЯНОЙ УРОН СНАРЯДОМ
            {
                float roomDmg = (dmg / 100) * ICE_damage;

                health -= roomDmg;

                Text dmgText = Instantiate(heroCont.IceText, new Vector2(DamagePosition.position.x, weapPos.position.y), Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                dmgText.text = "-" + Mathf.RoundToInt(roomDmg);
            }

            // The bar refresh and the alert follow every index, including one that matches no
            // branch.
            instHealthBar();
            EnemyAgr(2, 0);
        }
    }

    /// <summary>
    /// Applies a kick-down hit, which adds a flat amount and ignores resistances: dmg + 50
    /// normally, dmg × 1.3 + 75 on difficulty 1, dmg × 0.65 + 25 on difficulty 3. With dmg 100 that
    /// is 150, 205 or 90. Ghosts take nothing.
    /// </summary>
    public void kickDownDmg(float dmg)
    {
        if (health > 0 && !ghost)
        {
            float roomDmg = dmg + 50;

            if (PlayerPrefs.GetInt("Diff") == 1)
            {
                roomDmg = (dmg / 100) * 130 + 75;
            }

            if (PlayerPrefs.GetInt("Diff") == 3)
            {
                roomDmg = (dmg / 100) * 65 + 25;
            }

            health -= roomDmg;

            Text dmgText = Instantiate(heroCont.DamageText, DamagePosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            // The number appears at DamagePosition; kick-downs do not use weapPos.
            dmgText.text = "-" + Mathf.RoundToInt(roomDmg);

            heroCont.play(heroCont.PunchDamage);

            instHealthBar();

            // A hit worth at least 20% of maxHealth staggers the enemy. With maxHealth 500 the
            // threshold is 100, so 150 triggers it and 90 does not.
            float roomHP = (maxHealth / 100) * 20;
            
            if (roomDmg >= roomHP)
            {
                EnemyAgr(3, 0);
            }
        }
    }

    /// <summary>
    /// Syncs the bar and any linked CommonEnemy with current health. Every damage path calls it
    /// after subtracting.
    /// </summary>
    public void instHealthBar()
    {
        if(CommonEnemy != null)
        {
            // CommonEnemy must carry EnemyStats. Its health is overwritten with this enemy's
            // value, not reduced.
            CommonEnemy.GetComponent<EnemyStats>().health = health;
        }

        if (currentHealthBar == null)
        {
            // Made lazily on the first damage, parented with the floating numbers and bound to
            // this enemy through barEnemy.
            currentHealthBar = Instantiate(healthBar, HealthBarPosition.position, Quaternion.identity, heroCont.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            currentHealthBar.GetComponent<barEnemy>().enemy = this.gameObject;
        }

        if (currentHealthBar != null)
        {
            // Set on every call, so a bar created just above is filled in straight away.
            currentHealthBar.GetComponent<Slider>().maxValue = maxHealth;
            currentHealthBar.GetComponent<Slider>().value = health;
        }
    }

    /// <summary>
    /// For each bestiary holder that is assigned and open, writes 1 under its stateName key. Closed
    /// or unassigned entries leave their stored key unchanged.
    /// </summary>
    public void enemySave()
    {
        if (bestiaryButton != null && bestiaryButton.GetComponent<EnemyBestiary>().IsOpen == true)
        {
            PlayerPrefs.SetInt(bestiaryButton.GetComponent<EnemyBestiary>().stateName, 1);
        }

        if (trophyText_1 != null)
        {
            if (trophyText_1.GetComponent<EnemyBestiary>().IsOpen == true)
            {
                PlayerPrefs.SetInt(trophyText_1.GetComponent<EnemyBestiary>().stateName, 1);
            }
        }

        if (trophyText_2 != null)
        {
            if (trophyText_2.GetComponent<EnemyBestiary>().IsOpen == true)
            {
                PlayerPrefs.SetInt(trophyText_2.GetComponent<EnemyBestiary>().stateName, 1);
            }
        }
    }

    /// <summary>
    /// Asks each assigned bestiary holder to reload its state; unassigned ones are skipped.
    /// </summary>
    public void enemyLoad()
    {
        if (bestiaryButton != null)
        {
            bestiaryButton.GetComponent<EnemyBestiary>().loadBedstiary();
        }

        if (trophyText_1 != null)
        {
            trophyText_1.GetComponent<EnemyBestiary>().loadBedstiary();
        }

        if (trophyText_2 != null)
        {
            trophyText_2.GetComponent<EnemyBestiary>().loadBedstiary();
        }
    }

    /// <summary>
    /// Notifies whichever behaviour scripts sit on this object. Type 1 is a melee hit, with
    /// staggerChance as the stagger chance. Type 2 is a missile hit, alert only. Type 3 is a
    /// heavy kick-down hit, which sends a fixed stagger of 100.
    /// </summary>
    void EnemyAgr(int type, int staggerChance)
    {
        // Every behaviour script present on this object is notified, so an object with several of
        // them gets several calls. Most get AGR and then DMG with the stagger value; some get only
        // one of the two, and IllusionCont gets stagger instead.
        if (type == 1)//АГРО ВРАГА
        {
            if (GetComponent<GhoulCont>())
            {
                GetComponent<GhoulCont>().AGR();
                GetComponent<GhoulCont>().DMG(staggerChance);
            }

            if (GetComponent<ToxicCont>())
            {
                GetComponent<ToxicCont>().AGR();
                GetComponent<ToxicCont>().DMG(staggerChance);
            }

            if (GetComponent<BerserkCont>())
            {
                GetComponent<BerserkCont>().AGR();
                GetComponent<BerserkCont>().DMG(staggerChance);
            }

            if (GetComponent<CitizenCont>())
            {
                GetComponent<CitizenCont>().AGR();
                GetComponent<CitizenCont>().DMG(staggerChance);
            }

            if (GetComponent<FireMageCont>())
            {
                GetComponent<FireMageCont>().AGR();
                GetComponent<FireMageCont>().DMG(staggerChance);
            }

            if (GetComponent<SmasherCont>())
            {
                GetComponent<SmasherCont>().AGR();
                GetComponent<SmasherCont>().DMG(staggerChance);
            }

            if (GetComponent<iceDogCont>())
            {
                GetComponent<iceDogCont>().AGR();
                GetComponent<iceDogCont>().DMG(staggerChance);
            }

            if (GetComponent<ChampCont>())
            {
                GetComponent<ChampCont>().DMG(staggerChance);
            }

            if (GetComponent<SlugCont>())
            {
                GetComponent<SlugCont>().AGR();
                GetComponent<SlugCont>().DMG(staggerChance);
            }

            if (GetComponent<HornetCon>())
            {
                GetComponent<HornetCon>().AGR();
                GetComponent<HornetCon>().DMG(staggerChance);
            }

            if (GetComponent<SwampGuardCont>())
            {
                GetComponent<SwampGuardCont>().AGR();
                GetComponent<SwampGuardCont>().DMG(staggerChance);
            }

            if (GetComponent<FireGolemCont>())
            {
                GetComponent<FireGolemCont>().AGR();
                GetComponent<FireGolemCont>().DMG(staggerChance);
            }

            if (GetComponent<lghSpiritCont>())
            {
                GetComponent<lghSpiritCont>().AGR();
                GetComponent<lghSpiritCont>().DMG(staggerChance);
            }

            if (GetComponent<GiantCont>())
            {
                GetComponent<GiantCont>().AGR();
            }

            if (GetComponent<WarGolemCont>())
            {
                GetComponent<WarGolemCont>().AGR();
                GetComponent<WarGolemCont>().DMG(staggerChance);
            }

            // With EnglishText present, the stagger goes to the StoneGuardsCont on CommonEnemy,
            // which therefore has to be assigned.
            if (GetComponent<EnglishText>())
            {
                GetComponent<EnemyStats>().CommonEnemy.GetComponent<StoneGuardsCont>().attack_3_stagger(staggerChance);
            }

            if (GetComponent<FencerCont>())
            {
                GetComponent<FencerCont>().AGR();
                GetComponent<FencerCont>().DMG(staggerChance);
            }

            if (GetComponent<ArcherCont>())
            {
                GetComponent<ArcherCont>().AGR();
                GetComponent<ArcherCont>().DMG(staggerChance);
            }

            if (GetComponent<ArachnidCont>())
            {
                GetComponent<ArachnidCont>().AGR();
                GetComponent<ArachnidCont>().DMG(staggerChance);
            }

            if (GetComponent<IllusionCont>())
            {
                GetComponent<IllusionCont>().stagger(staggerChance);
            }

            if (GetComponent<ReaperCont>())
            {
                GetComponent<ReaperCont>().AGR();
            }

            if (GetComponent<iceFearCont>())
            {
                GetComponent<iceFearCont>().AGR();
            }

            if (GetComponent<DissectedCont>())
            {
                GetComponent<DissectedCont>().AGR();
            }

            if (GetComponent<FrostbittenCont>())
            {
                GetComponent<FrostbittenCont>().AGR();
                GetComponent<FrostbittenCont>().DMG(staggerChance);
            }

            if (GetComponent<IceSpiritCont>())
            {
                GetComponent<IceSpiritCont>().AGR();
                GetComponent<IceSpiritCont>().DMG(staggerChance);
            }

            if (GetComponent<IceCreatureCont>())
            {
                GetComponent<IceCreatureCont>().AGR();
                GetComponent<IceCreatureCont>().DMG(staggerChance);
            }

            if (GetComponent<ExperCont>())
            {
                GetComponent<ExperCont>().AGR();
                GetComponent<ExperCont>().DMG(staggerChance);
            }

            // LghtTotemCont's DMG takes no stagger value.
            if (GetComponent<LghtTotemCont>())
            {
                GetComponent<LghtTotemCont>().AGR();
                GetComponent<LghtTotemCont>().DMG();
            }

            if (GetComponent<CrazyCont>())
            {
                GetComponent<CrazyCont>().DMG(staggerChance);
            }

            if (GetComponent<EliteWarCont>())
            {
                GetComponent<EliteWarCont>().AGR();
                GetComponent<EliteWarCont>().DMG(staggerChance);
            }

            if (GetComponent<EliteMageCont>())
            {
                GetComponent<EliteMageCont>().AGR();
                GetComponent<EliteMageCont>().DMG(staggerChance);
            }

            if (GetComponent<EliteExecCont>())
            {
                GetComponent<EliteExecCont>().AGR();
            }

            if (GetComponent<ArtugisCont>())
            {
                GetComponent<ArtugisCont>().DMG(staggerChance);
            }

            if (GetComponent<WerewolfCont>())
            {
                GetComponent<WerewolfCont>().AGR();
                GetComponent<WerewolfCont>().DMG(staggerChance);
            }

            if (GetComponent<WildHungerCont>())
            {
                GetComponent<WildHungerCont>().DMG(staggerChance);
            }

            if (GetComponent<MoriatCont>())
            {
                GetComponent<MoriatCont>().DMG(staggerChance);
            }

            if (GetComponent<MoriatRuneCont>())
            {
                GetComponent<MoriatRuneCont>().DMG(staggerChance);
            }
        }

        // Missile hits only alert; no stagger value is passed.
        if (type == 2)//АГРО ВРАГА (для морфинга и т.п.)
        {
            if (GetComponent<GhoulCont>())
            {
                GetComponent<GhoulCont>().AGR();
            }

            if (GetComponent<ToxicCont>())
            {
                GetComponent<ToxicCont>().AGR();
            }

            if (GetComponent<BerserkCont>())
            {
                GetComponent<BerserkCont>().AGR();
            }

            if (GetComponent<CitizenCont>())
            {
                GetComponent<CitizenCont>().AGR();
            }

            if (GetComponent<FireMageCont>())
            {
                GetComponent<FireMageCont>().AGR();
            }

            if (GetComponent<SmasherCont>())
            {
                GetComponent<SmasherCont>().AGR();
            }

            if (GetComponent<iceDogCont>())
            {
                GetComponent<iceDogCont>().AGR();
            }

            if (GetComponent<SlugCont>())
            {
                GetComponent<SlugCont>().AGR();
            }

            if (GetComponent<HornetCon>())
            {
                GetComponent<HornetCon>().AGR();
            }

            if (GetComponent<SwampGuardCont>())
            {
                GetComponent<SwampGuardCont>().AGR();
            }

            if (GetComponent<FireGolemCont>())
            {
                GetComponent<FireGolemCont>().AGR();
            }

            if (GetComponent<GiantCont>())
            {
                GetComponent<GiantCont>().AGR();
            }

            if (GetComponent<lghSpiritCont>())
            {
                GetComponent<lghSpiritCont>().AGR();
            }

            if (GetComponent<WarGolemCont>())
            {
                GetComponent<WarGolemCont>().AGR();
            }

            if (GetComponent<FencerCont>())
            {
                GetComponent<FencerCont>().AGR();
            }

            if (GetComponent<ArcherCont>())
            {
                GetComponent<ArcherCont>().AGR();
            }

            if (GetComponent<ArachnidCont>())
            {
                GetComponent<ArachnidCont>().AGR();
            }

            if (GetComponent<ReaperCont>())
            {
                GetComponent<ReaperCont>().AGR();
            }

            if (GetComponent<iceFearCont>())
            {
                GetComponent<iceFearCont>().AGR();
            }

            if (GetComponent<DissectedCont>())
            {
                GetComponent<DissectedCont>().AGR();
            }

            if (GetComponent<FrostbittenCont>())
            {
                GetComponent<FrostbittenCont>().AGR();
            }

            if (GetComponent<IceSpiritCont>())
            {
                GetComponent<IceSpiritCont>().AGR();
            }

            if (GetComponent<IceCreatureCont>())
            {
                GetComponent<IceCreatureCont>().AGR();
            }

            if (GetComponent<ExperCont>())
            {
                GetComponent<ExperCont>().AGR();
            }

            if (GetComponent<LghtTotemCont>())
            {
                GetComponent<LghtTotemCont>().AGR();
            }

            if (GetComponent<EliteWarCont>())
            {
                GetComponent<EliteWarCont>().AGR();
            }

            if (GetComponent<EliteMageCont>())
            {
                GetComponent<EliteMageCont>().AGR();
            }

            if (GetComponent<EliteExecCont>())
            {
                GetComponent<EliteExecCont>().AGR();
            }

            if (GetComponent<WerewolfCont>())
            {
                GetComponent<WerewolfCont>().AGR();
            }
        }

        // Scripts that only get AGR in type 1, such as GiantCont and ReaperCont, get no call here.
        if (type == 3)//АГРО ВРАГА ПРИ УРОНЕ БОЛЬШЕ 20% МАКС ХП
        {
            if (GetComponent<GhoulCont>())
            {
                GetComponent<GhoulCont>().DMG(100);
            }

            if (GetComponent<ToxicCont>())
            {
                GetComponent<ToxicCont>().DMG(100);
            }

            if (GetComponent<BerserkCont>())
            {
                GetComponent<BerserkCont>().DMG(100);
            }

            if (GetComponent<CitizenCont>())
            {
                GetComponent<CitizenCont>().DMG(100);
            }

            if (GetComponent<FireMageCont>())
            {
                GetComponent<FireMageCont>().DMG(100);
            }

            if (GetComponent<SmasherCont>())
            {
                GetComponent<SmasherCont>().DMG(100);
            }

            if (GetComponent<iceDogCont>())
            {
                GetComponent<iceDogCont>().DMG(100);
            }

            if (GetComponent<ChampCont>())
            {
                GetComponent<ChampCont>().DMG(100);
            }

            if (GetComponent<SlugCont>())
            {
                GetComponent<SlugCont>().DMG(100);
            }

            if (GetComponent<HornetCon>())
            {
                GetComponent<HornetCon>().DMG(100);
            }

            if (GetComponent<SwampGuardCont>())
            {
                GetComponent<SwampGuardCont>().DMG(100);
            }

            if (GetComponent<FireGolemCont>())
            {
                GetComponent<FireGolemCont>().DMG(100);
            }

            if (GetComponent<lghSpiritCont>())
            {
                GetComponent<lghSpiritCont>().DMG(100);
            }

            if (GetComponent<WarGolemCont>())
            {
                GetComponent<WarGolemCont>().DMG(100);
            }

            if (GetComponent<FencerCont>())
            {
                GetComponent<FencerCont>().DMG(100);
            }

            if (GetComponent<ArcherCont>())
            {
                GetComponent<ArcherCont>().DMG(100);
            }

            if (GetComponent<ArachnidCont>())
            {
                GetComponent<ArachnidCont>().DMG(100);
            }

            if (GetComponent<FrostbittenCont>())
            {
                GetComponent<FrostbittenCont>().DMG(100);
            }

            if (GetComponent<IceSpiritCont>())
            {
                GetComponent<IceSpiritCont>().DMG(100);
            }

            if (GetComponent<IceCreatureCont>())
            {
                GetComponent<IceCreatureCont>().DMG(100);
            }

            if (GetComponent<ExperCont>())
            {
                GetComponent<ExperCont>().DMG(100);
            }

            if (GetComponent<LghtTotemCont>())
            {
                GetComponent<LghtTotemCont>().DMG();
            }

            if (GetComponent<CrazyCont>())
            {
                GetComponent<CrazyCont>().DMG(100);
            }

            if (GetComponent<EliteWarCont>())
            {
                GetComponent<EliteWarCont>().DMG(100);
            }

            if (GetComponent<EliteMageCont>())
            {
                GetComponent<EliteMageCont>().DMG(100);
            }

            if (GetComponent<ArtugisCont>())
            {
                GetComponent<ArtugisCont>().DMG(100);
            }

            if (GetComponent<WerewolfCont>())
            {
                GetComponent<WerewolfCont>().DMG(100);
            }

            if (GetComponent<WildHungerCont>())
            {
                GetComponent<WildHungerCont>().DMG(100);
            }

            if (GetComponent<MoriatCont>())
            {
                GetComponent<MoriatCont>().DMG(100);
            }

            if (GetComponent<MoriatRuneCont>())
            {
                GetComponent<MoriatRuneCont>().DMG(100);
            }
        }
    }

    /// <summary>
    /// Replaces the resistances with a fixed set for phase 2 or 3, applies the same difficulty
    /// scaling as Start, and makes the result the new baseline. Example: phase 2 on difficulty 3
    /// sets FIRE_damage to 125 × 0.65 = 81.25.
    /// </summary>
    public void LeonardSwitch(int st)
    {
        if (st == 2)
        {
            SWORD_damage = 115;
            HAMMER_damage = 115;
            DAGGER_damage = 115;
            SPEAR_damage = 115;
            FIRE_damage = 125;
            ICE_damage = 50;
            LIGHTNING_damage = 120;
            POISON_damage = 100;
            OTHER_damage = 100;
            BLOOD_damage = 100;
            LASER_damage = 100;
        }

        // Phase 3 swaps the ice and lightning values of phase 2: ice 120, lightning 50.
        if (st == 3)
        {
            SWORD_damage = 115;
            HAMMER_damage = 115;
            DAGGER_damage = 115;
            SPEAR_damage = 115;
            FIRE_damage = 100;
            ICE_damage = 120;
            LIGHTNING_damage = 50;
            POISON_damage = 100;
            OTHER_damage = 100;
            BLOOD_damage = 100;
            LASER_damage = 100;
        }

        // Scaling is applied to the fixed phase values, so the difficulty setting still counts
        // after a phase change.
        if (PlayerPrefs.GetInt("Diff") == 1)
        {
            SWORD_damage = (SWORD_damage / 100) * 130;
            HAMMER_damage = (HAMMER_damage / 100) * 130;
            DAGGER_damage = (DAGGER_damage / 100) * 130;
            SPEAR_damage = (SPEAR_damage / 100) * 130;
            FIRE_damage = (FIRE_damage / 100) * 130;
            ICE_damage = (ICE_damage / 100) * 130;
            LIGHTNING_damage = (LIGHTNING_damage / 100) * 130;
            POISON_damage = (POISON_damage / 100) * 130;
            OTHER_damage = (OTHER_damage / 100) * 130;
            BLOOD_damage = (BLOOD_damage / 100) * 130;
            LASER_damage = (LASER_damage / 100) * 130;
        }

        if (PlayerPrefs.GetInt("Diff") == 3)
        {
            SWORD_damage = (SWORD_damage / 100) * 65;
            HAMMER_damage = (HAMMER_damage / 100) * 65;
            DAGGER_damage = (DAGGER_damage / 100) * 65;
            SPEAR_damage = (SPEAR_damage / 100) * 65;
            FIRE_damage = (FIRE_damage / 100) * 65;
            ICE_damage = (ICE_damage / 100) * 65;
            LIGHTNING_damage = (LIGHTNING_damage / 100) * 65;
            POISON_damage = (POISON_damage / 100) * 65;
            OTHER_damage = (OTHER_damage / 100) * 65;
            BLOOD_damage = (BLOOD_damage / 100) * 65;
            LASER_damage = (LASER_damage / 100) * 65;
        }


        // New snapshot, so later resets and armor reductions work from this phase's values rather
        // than the old ones.
        startSWORD = SWORD_damage;
        startHAMMER = HAMMER_damage;
        startDAGGER = DAGGER_damage;
        startSPEAR = SPEAR_damage;
        startFIRE = FIRE_damage;
        startICE = ICE_damage;
        startLIGHTNING = LIGHTNING_damage;
        startPOISON = POISON_damage;
        startOTHER = OTHER_damage;
        startBLOOD = BLOOD_damage;
        startLASER = LASER_damage;
    }

    /// <summary>
    /// Same pattern with its own sets. Phase 2 raises only hammer damage, to 110. Phase 3 raises
    /// every element resistance to 150, which becomes 195 on difficulty 1, and turns ghost on,
    /// which stops melee base damage, weapon perks and kick-downs.
    /// </summary>
    public void GeldarSwitch(int st)
    {
        if (st == 2)
        {
            SWORD_damage = 100;
            HAMMER_damage = 110;
            DAGGER_damage = 100;
            SPEAR_damage = 100;
            FIRE_damage = 100;
            ICE_damage = 100;
            LIGHTNING_damage = 100;
            POISON_damage = 100;
            OTHER_damage = 100;
            BLOOD_damage = 100;
            LASER_damage = 100;
        }

        if (st == 3)
        {
            SWORD_damage = 100;
            HAMMER_damage = 100;
            DAGGER_damage = 100;
            SPEAR_damage = 100;
            FIRE_damage = 150;
            ICE_damage = 150;
            LIGHTNING_damage = 150;
            POISON_damage = 150;
            OTHER_damage = 150;
            BLOOD_damage = 150;
            LASER_damage = 150;

            // From here on every ghost check in this class applies to this enemy.
            ghost = true;
        }

        if (PlayerPrefs.GetInt("Diff") == 1)
        {
            SWORD_damage = (SWORD_damage / 100) * 130;
            HAMMER_damage = (HAMMER_damage / 100) * 130;
            DAGGER_damage = (DAGGER_damage / 100) * 130;
            SPEAR_damage = (SPEAR_damage / 100) * 130;
            FIRE_damage = (FIRE_damage / 100) * 130;
            ICE_damage = (ICE_damage / 100) * 130;
            LIGHTNING_damage = (LIGHTNING_damage / 100) * 130;
            POISON_damage = (POISON_damage / 100) * 130;
            OTHER_damage = (OTHER_damage / 100) * 130;
            BLOOD_damage = (BLOOD_damage / 100) * 130;
            LASER_damage = (LASER_damage / 100) * 130;
        }

        if (PlayerPrefs.GetInt("Diff") == 3)
        {
            SWORD_damage = (SWORD_damage / 100) * 65;
            HAMMER_damage = (HAMMER_damage / 100) * 65;
            DAGGER_damage = (DAGGER_damage / 100) * 65;
            SPEAR_damage = (SPEAR_damage / 100) * 65;
            FIRE_damage = (FIRE_damage / 100) * 65;
            ICE_damage = (ICE_damage / 100) * 65;
            LIGHTNING_damage = (LIGHTNING_damage / 100) * 65;
            POISON_damage = (POISON_damage / 100) * 65;
            OTHER_damage = (OTHER_damage / 100) * 65;
            BLOOD_damage = (BLOOD_damage / 100) * 65;
            LASER_damage = (LASER_damage / 100) * 65;
        }

        startSWORD = SWORD_damage;
        startHAMMER = HAMMER_damage;
        startDAGGER = DAGGER_damage;
        startSPEAR = SPEAR_damage;
        startFIRE = FIRE_damage;
        startICE = ICE_damage;
        startLIGHTNING = LIGHTNING_damage;
        startPOISON = POISON_damage;
        startOTHER = OTHER_damage;
        startBLOOD = BLOOD_damage;
        startLASER = LASER_damage;
    }

    /// <summary>
    /// Cancels stun, bleeding and armor reduction at once and puts the baseline resistances back;
    /// element debuffs keep running.
    /// </summary>
    public void debuffOff()
    {
        bleedTimer = 0;
        bleeding = false;

        debuffTimer = 0;
        armorReduce = false;

        resetResists();

        debuffTimer = 0;
        stun = false;
        weapDebuff = false;
    }

    /// <summary>
    /// Halves the movement value of each behaviour script present: speed for most of them,
    /// moveObjSpeed for HornetCon, lghSpiritCont, iceFearCont and IceSpiritCont. It halves the
    /// current value, and RuneDebuff calls it only when ice is not yet active.
    /// </summary>
    void MinusSpeed()
    {
        if (GetComponent<GhoulCont>())
        {
            // Example: a speed of 4 becomes 2, and resetSpeed later sets it back to startSpeed
            // rather than doubling it.
            GetComponent<GhoulCont>().speed = GetComponent<GhoulCont>().speed / 2;
        }

        if (GetComponent<ToxicCont>())
        {
            GetComponent<ToxicCont>().speed = GetComponent<ToxicCont>().speed / 2;
        }

        if (GetComponent<BerserkCont>())
        {
            GetComponent<BerserkCont>().speed = GetComponent<BerserkCont>().speed / 2;
        }

        if (GetComponent<ManeaterCont>())
        {
            GetComponent<ManeaterCont>().speed = GetComponent<ManeaterCont>().speed / 2;
        }

        if (GetComponent<CitizenCont>())
        {
            GetComponent<CitizenCont>().speed = GetComponent<CitizenCont>().speed / 2;
        }

        if (GetComponent<FireMageCont>())
        {
            GetComponent<FireMageCont>().speed = GetComponent<FireMageCont>().speed / 2;
        }

        if (GetComponent<iceDogCont>())
        {
            GetComponent<iceDogCont>().speed = GetComponent<iceDogCont>().speed / 2;
        }

        if (GetComponent<SmasherCont>())
        {
            GetComponent<SmasherCont>().speed = GetComponent<SmasherCont>().speed / 2;
        }

        if (GetComponent<ChampCont>())
        {
            GetComponent<ChampCont>().speed = GetComponent<ChampCont>().speed / 2;
        }

        if (GetComponent<SlugCont>())
        {
            GetComponent<SlugCont>().speed = GetComponent<SlugCont>().speed / 2;
        }

        if (GetComponent<HornetCon>())
        {
            GetComponent<HornetCon>().moveObjSpeed = GetComponent<HornetCon>().moveObjSpeed / 2;
        }

        if (GetComponent<SwampGuardCont>())
        {
            GetComponent<SwampGuardCont>().speed = GetComponent<SwampGuardCont>().speed / 2;
        }

        if (GetComponent<SwampMonCont>())
        {
            GetComponent<SwampMonCont>().speed = GetComponent<SwampMonCont>().speed / 2;
        }

        if (GetComponent<FireGolemCont>())
        {
            GetComponent<FireGolemCont>().speed = GetComponent<FireGolemCont>().speed / 2;
        }

        if (GetComponent<lghSpiritCont>())
        {
            GetComponent<lghSpiritCont>().moveObjSpeed = GetComponent<lghSpiritCont>().moveObjSpeed / 2;
        }

        if (GetComponent<GiantCont>())
        {
            GetComponent<GiantCont>().speed = GetComponent<GiantCont>().speed / 2;
        }

        if (GetComponent<WarGolemCont>())
        {
            GetComponent<WarGolemCont>().speed = GetComponent<WarGolemCont>().speed / 2;
        }

        if (GetComponent<StoneGuardsCont>())
        {
            GetComponent<StoneGuardsCont>().speed = GetComponent<StoneGuardsCont>().speed / 2;
        }

        if (GetComponent<FencerCont>())
        {
            GetComponent<FencerCont>().speed = GetComponent<FencerCont>().speed / 2;
        }

        if (GetComponent<ArcherCont>())
        {
            GetComponent<ArcherCont>().speed = GetComponent<ArcherCont>().speed / 2;
        }

        if (GetComponent<ArachnidCont>())
        {
            GetComponent<ArachnidCont>().speed = GetComponent<ArachnidCont>().speed / 2;
        }

        if (GetComponent<ReaperCont>())
        {
            GetComponent<ReaperCont>().speed = GetComponent<ReaperCont>().speed / 2;
        }

        if (GetComponent<iceFearCont>())
        {
            GetComponent<iceFearCont>().moveObjSpeed = GetComponent<iceFearCont>().moveObjSpeed / 2;
        }

        if (GetComponent<DissectedCont>())
        {
            GetComponent<DissectedCont>().speed = GetComponent<DissectedCont>().speed / 2;
        }

        if (GetComponent<GeldarCont>())
        {
            GetComponent<GeldarCont>().speed = GetComponent<GeldarCont>().speed / 2;
        }

        if (GetComponent<FrostbittenCont>())
        {
            GetComponent<FrostbittenCont>().speed = GetComponent<FrostbittenCont>().speed / 2;
        }

        if (GetComponent<IceSpiritCont>())
        {
            GetComponent<IceSpiritCont>().moveObjSpeed = GetComponent<IceSpiritCont>().moveObjSpeed / 2;
        }

        if (GetComponent<IceCreatureCont>())
        {
            GetComponent<IceCreatureCont>().speed = GetComponent<IceCreatureCont>().speed / 2;
        }

        if (GetComponent<EliteWarCont>())
        {
            GetComponent<EliteWarCont>().speed = GetComponent<EliteWarCont>().speed / 2;
        }

        if (GetComponent<EliteMageCont>())
        {
            GetComponent<EliteMageCont>().speed = GetComponent<EliteMageCont>().speed / 2;
        }

        if (GetComponent<EliteExecCont>())
        {
            GetComponent<EliteExecCont>().speed = GetComponent<EliteExecCont>().speed / 2;
        }

        // EliteExecCont's attack speed is set from its start value halved, not from its current
        // one.
        if (GetComponent<EliteExecCont>())
        {
            GetComponent<EliteExecCont>().attack_1_Speed = GetComponent<EliteExecCont>().attack_1_startSpeed / 2;
        }

        if (GetComponent<ArtugisCont>())
        {
            GetComponent<ArtugisCont>().speed = GetComponent<ArtugisCont>().speed / 2;
        }

        if (GetComponent<MoriatCont>())
        {
            GetComponent<MoriatCont>().speed = GetComponent<MoriatCont>().speed / 2;
        }

        if (GetComponent<MoriatRuneCont>())
        {
            GetComponent<MoriatRuneCont>().speed = GetComponent<MoriatRuneCont>().speed / 2;
        }

        if (GetComponent<ExperCont>())
        {
            GetComponent<ExperCont>().speed = GetComponent<ExperCont>().speed / 2;
        }

        if (GetComponent<CrazyCont>())
        {
            GetComponent<CrazyCont>().speed = GetComponent<CrazyCont>().speed / 2;
        }

        if (GetComponent<WerewolfCont>())
        {
            GetComponent<WerewolfCont>().speed = GetComponent<WerewolfCont>().speed / 2;
        }

        if (GetComponent<WildHungerCont>())
        {
            GetComponent<WildHungerCont>().speed = GetComponent<WildHungerCont>().speed / 2;
        }
    }

    /// <summary>
    /// Restores each present script's movement value to its startSpeed. RuneDebuffOFF calls it, and
    /// so does every element branch except ice, so switching away from ice undoes the slow.
    /// </summary>
    void resetSpeed()
    {
        if (GetComponent<GhoulCont>())
        {
            GetComponent<GhoulCont>().speed = GetComponent<GhoulCont>().startSpeed;
        }

        if (GetComponent<ToxicCont>())
        {
            GetComponent<ToxicCont>().speed = GetComponent<ToxicCont>().startSpeed;
        }

        if (GetComponent<BerserkCont>())
        {
            GetComponent<BerserkCont>().speed = GetComponent<BerserkCont>().startSpeed;
        }

        if (GetComponent<ManeaterCont>())
        {
            GetComponent<ManeaterCont>().speed = GetComponent<ManeaterCont>().startSpeed;
        }

        if (GetComponent<CitizenCont>())
        {
            GetComponent<CitizenCont>().speed = GetComponent<CitizenCont>().startSpeed;
        }

        if (GetComponent<FireMageCont>())
        {
            GetComponent<FireMageCont>().speed = GetComponent<FireMageCont>().startSpeed;
        }

        if (GetComponent<iceDogCont>())
        {
            GetComponent<iceDogCont>().speed = GetComponent<iceDogCont>().startSpeed;
        }

        if (GetComponent<SmasherCont>())
        {
            GetComponent<SmasherCont>().speed = GetComponent<SmasherCont>().startSpeed;
        }

        if (GetComponent<ChampCont>())
        {
            GetComponent<ChampCont>().speed = GetComponent<ChampCont>().startSpeed;
        }

        if (GetComponent<SlugCont>())
        {
            GetComponent<SlugCont>().speed = GetComponent<SlugCont>().startSpeed;
        }

        if (GetComponent<HornetCon>())
        {
            // HornetCon and the spirit scripts restore moveObjSpeed from their startSpeed.
            GetComponent<HornetCon>().moveObjSpeed = GetComponent<HornetCon>().startSpeed;
        }

        if (GetComponent<SwampGuardCont>())
        {
            GetComponent<SwampGuardCont>().speed = GetComponent<SwampGuardCont>().startSpeed;
        }

        if (GetComponent<SwampMonCont>())
        {
            GetComponent<SwampMonCont>().speed = GetComponent<SwampMonCont>().startSpeed;
        }

        if (GetComponent<FireGolemCont>())
        {
            GetComponent<FireGolemCont>().speed = GetComponent<FireGolemCont>().startSpeed;
        }

        if (GetComponent<lghSpiritCont>())
        {
            GetComponent<lghSpiritCont>().moveObjSpeed = GetComponent<lghSpiritCont>().startSpeed;
        }

        if (GetComponent<GiantCont>())
        {
            GetComponent<GiantCont>().speed = GetComponent<GiantCont>().startSpeed;
        }

        if (GetComponent<WarGolemCont>())
        {
            GetComponent<WarGolemCont>().speed = GetComponent<WarGolemCont>().startSpeed;
        }

        if (GetComponent<StoneGuardsCont>())
        {
            GetComponent<StoneGuardsCont>().speed = GetComponent<StoneGuardsCont>().startSpeed;
        }

        if (GetComponent<FencerCont>())
        {
            GetComponent<FencerCont>().speed = GetComponent<FencerCont>().startSpeed;
        }

        if (GetComponent<ArcherCont>())
        {
            GetComponent<ArcherCont>().speed = GetComponent<ArcherCont>().startSpeed;
        }

        if (GetComponent<ArachnidCont>())
        {
            GetComponent<ArachnidCont>().speed = GetComponent<ArachnidCont>().startSpeed;
        }

        if (GetComponent<ReaperCont>())
        {
            GetComponent<ReaperCont>().speed = GetComponent<ReaperCont>().startSpeed;
        }

        if (GetComponent<iceFearCont>())
        {
            GetComponent<iceFearCont>().moveObjSpeed = GetComponent<iceFearCont>().startSpeed;
        }

        if (GetComponent<DissectedCont>())
        {
            GetComponent<DissectedCont>().speed = GetComponent<DissectedCont>().startSpeed;
        }

        if (GetComponent<GeldarCont>())
        {
            GetComponent<GeldarCont>().speed = GetComponent<GeldarCont>().startSpeed;
        }

        if (GetComponent<FrostbittenCont>())
        {
            GetComponent<FrostbittenCont>().speed = GetComponent<FrostbittenCont>().startSpeed;
        }

        if (GetComponent<IceSpiritCont>())
        {
            GetComponent<IceSpiritCont>().moveObjSpeed = GetComponent<IceSpiritCont>().startSpeed;
        }

        if (GetComponent<IceCreatureCont>())
        {
            GetComponent<IceCreatureCont>().speed = GetComponent<IceCreatureCont>().startSpeed;
        }

        if (GetComponent<EliteWarCont>())
        {
            GetComponent<EliteWarCont>().speed = GetComponent<EliteWarCont>().startSpeed;
        }

        if (GetComponent<EliteMageCont>())
        {
            GetComponent<EliteMageCont>().speed = GetComponent<EliteMageCont>().startSpeed;
        }

        if (GetComponent<EliteExecCont>())
        {
            GetComponent<EliteExecCont>().speed = GetComponent<EliteExecCont>().startSpeed;
        }

        if (GetComponent<EliteExecCont>())
        {
            GetComponent<EliteExecCont>().attack_1_Speed = GetComponent<EliteExecCont>().attack_1_startSpeed;
        }

        if (GetComponent<ArtugisCont>())
        {
            GetComponent<ArtugisCont>().speed = GetComponent<ArtugisCont>().startSpeed;
        }

        if (GetComponent<MoriatCont>())
        {
            GetComponent<MoriatCont>().speed = GetComponent<MoriatCont>().startSpeed;
        }

        if (GetComponent<MoriatRuneCont>())
        {
            GetComponent<MoriatRuneCont>().speed = GetComponent<MoriatRuneCont>().startSpeed;
        }

        if (GetComponent<ExperCont>())
        {
            GetComponent<ExperCont>().speed = GetComponent<ExperCont>().startSpeed;
        }

        if (GetComponent<CrazyCont>())
        {
            GetComponent<CrazyCont>().speed = GetComponent<CrazyCont>().startSpeed;
        }

        if (GetComponent<WerewolfCont>())
        {
            GetComponent<WerewolfCont>().speed = GetComponent<WerewolfCont>().startSpeed;
        }

        if (GetComponent<WildHungerCont>())
        {
            GetComponent<WildHungerCont>().speed = GetComponent<WildHungerCont>().startSpeed;
        }
    }

    /// <summary>
    /// Public form of the NG+ step in Start, for callers that need scaled health before Start runs.
    /// oneNG lets whichever runs first do the work, and maxHealth is set even when no NG+ key
    /// exists.
    /// </summary>
    public void ngPlusHealth()
    {
        if (!oneNG)
        {
            if (PlayerPrefs.HasKey("NG+"))
            {
                if (PlayerPrefs.GetInt("NG+") >= 3)
                {
                    health_NG_Multiplier *= PlayerPrefs.GetInt("NG+") - 1;
                    Exp_NG_Multiplier *= PlayerPrefs.GetInt("NG+") - 1;
                }

                // Same arithmetic as in Start: at NG+ 5 a factor of 1.1 becomes 1.1 × 4 = 4.4.
                health *= health_NG_Multiplier;
                giveExp *= Exp_NG_Multiplier;
            }

            maxHealth = health;
            oneNG = true;
        }
    }
}
