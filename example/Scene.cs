/*
 * Builds in code the whole object tree the game scripts expect and keeps the important objects in
 * public fields for the caller. Build calls the partial builders in a fixed order, since later
 * ones read fields set by earlier ones (canvas and runes before the hero, hero before enemies,
 * enemies before combat). The static helpers make named objects, tagged triggers, prefabs and UI
 * parts. Sounds fills empty AudioClip fields, and Set and typeof(...).GetField write inspector
 * values through reflection. Contact stands in for physics by sending a trigger message with the
 * other object's collider.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's scene holds: the hero with its triggers, the canvas with its bars,
/// texts, buttons, runes and pistol, the world canvas, the room and its ground, an enemy of each kind
/// with the prefabs it spawns, and the world objects. Placeholders stand for art and sound: blank
/// objects and clips with a name. Prefabs are kept out of the frames until instantiated.
/// </summary>
public partial class Scene
{
    /// <summary>
    /// Each builder fills its fields on the Scene instance, and a field stays null until its
    /// builder has run, which is why Build's order matters.
    /// </summary>
    public GameObject hero, canvas, worldCanvas, room, ground, cam;
    public HeroController HC;
    public HeroStats HS;
    public HeroMagic HM;
    public StatusBarScript BAR;
    public CanvScript canv;
    public GameObject damageTaken, groundCheck, steps, weapon;
    public GameObject sword, dagger, pistol;
    public GameObject[] runes;
    public GameObject hpBar, stunIcon, bleedIcon, minusArmorIcon, fightZone, arrow, arrowVolley;

    public GameObject archer, citizen, eliteExec, eliteMage, fencer, fireMage, frostbitten, giant, swampGuard, toxic, werewolf;
    public GameObject berserk, dissected, eliteWar, fireGolem, warGolem;

    /// <summary>The rune objects of HeroMagic, in its order; the last index of each weapon is its unique rune.</summary>
    public static readonly string[] runeNames = {
        "FireSwordRune", "iceSwordRune", "lightningSwordRune", "PoisSwordRune",
        "fireHammerRune", "iceHammerRune", "lightningHammerRune", "earthHammerRune",
        "fireDaggerRune", "iceDaggerRune", "lightningDaggerRune", "bloodDaggerRune",
        "fireSpearRune", "iceSpearRune", "lightningSpearRune", "LaserSpearRune" };

    /// <summary>
    /// Each builder depends on the ones before it, so the calls cannot be reordered freely.
    /// </summary>
    public static Scene Build()
    {
        Engine.Reset();
        var s = new Scene();
        s.BuildWorld();
        // BuildCanvas comes before BuildHero: the hero step reads canv, runes, pistol, sword and
        // dagger, which are made here.
        s.BuildCanvas();
        s.BuildHero();
        // BuildEnemies needs hero for EnemyStats and the melee hit boxes; it also makes hpBar, the
        // icons and fightZone, which the Enemy calls in BuildEnemiesElsewhere read again.
        s.BuildEnemies();
        s.BuildEnemiesElsewhere();
        // BuildWorldObjects reads runes and canvas; BuildCombat reads room, arrow, giant, hero and
        // weapon, so both come last.
        s.BuildWorldObjects();
        s.BuildCombat();
        return s;
    }

    //-------------------------------ПОМОЩНИКИ---------------------------------
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // The parent is set first and the world position after it, so x and y are always world
        // coordinates; that is why children such as an enemy's DamagePosition pass the enemy's x
        // again.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A trigger collider on its own object, with a tag.</summary>
    public static GameObject Trigger(string name, string tag, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        go.tag = tag;
        // This BoxCollider2D is the Collider2D that Contact finds when the object is the other
        // party in a contact.
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>
    /// An empty named object passed through Engine.Prefab; callers add its components after that.
    /// </summary>
    public static GameObject Prefab(string name) { return Engine.Prefab(Obj(name)); }

    /// <summary>
    /// The component sits on a new child of parent at the world origin, named as given.
    /// </summary>
    public static T UI<T>(string name, GameObject parent) where T : Component, new() { return Obj(name, parent).AddComponent<T>(); }

    public static Text TextPrefab(string name) { return Prefab(name).AddComponent<Text>(); }

    /// <summary>Gives every empty sound field of a script a blank clip named after the field.</summary>
    public static void Sounds(Component c)
    {
        // GetFields() returns public fields only, and the check is for the exact type AudioClip. A
        // field already set is kept: EnemyHit sets damageSound to "ArrowHit" first, so only the
        // arrow's other empty clip fields get blank clips named after their fields.
        foreach (FieldInfo f in c.GetType().GetFields())
            if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, new AudioClip(f.Name));
    }

    /// <summary>Sets a field that only some scripts have, as the inspector would.</summary>
    public static void Set(Component c, string field, object value)
    {
        // GetField looks up only public fields, and a missing name is skipped; this lets Enemy<T>
        // send one list of values to every kind of controller. The boxed value is passed as is, so
        // its type has to be assignable to the field's type.
        FieldInfo f = c.GetType().GetField(field);
        if (f != null) f.SetValue(c, value);
    }

    /// <summary>Reports a contact to a trigger, as the engine's physics would.</summary>
    public static void Contact(GameObject trigger, string message, GameObject other)
    {
        // SendMessage calls the named method on the trigger object's scripts with the other
        // object's Collider2D; Program uses this for OnTriggerEnter2D and OnTriggerStay2D.
        trigger.SendMessage(message, other.GetComponent<Collider2D>());
    }

    /// <summary>An enemy's hit box or missile that hurts the hero on contact.</summary>
    public static GameObject EnemyHit(string name, float damage, bool physical)
    {
        // A prefab tagged EnemyDamage with a body; unlike the melee hit box in Enemy<T>, its hero
        // field is not set here.
        GameObject go = Engine.Prefab(Trigger(name, "EnemyDamage"));
        go.AddComponent<Rigidbody2D>();
        EnemyDamage ed = go.AddComponent<EnemyDamage>();
        ed.damage = damage;
        ed.physical = physical;
        ed.pushX = 20;
        ed.pushY = 10;
        // The destroy type is set on every enemy missile; callers change damage, debuff and flags
        // afterwards.
        ed.MissileType = EnemyDamage.mt.destroy;
        // Named before Sounds runs, so the clip keeps the name, such as "ArrowHit" for the
        // archer's arrow.
        ed.damageSound = new AudioClip(name + "Hit");
        Sounds(ed);
        return go;
    }

    //-------------------------------МИР---------------------------------
    void BuildWorld()
    {
        cam = Obj("Camera");
        cam.transform.position = new Vector3(0, 0, -42);
        // The main ground is a trigger tagged Ground at y -1; Program reports contacts of the
        // hero's ground check and the archer's ground with it.
        ground = Trigger("Ground", "Ground", null, 0, -1);
        worldCanvas = Obj("WorldCanvas");
        // The world canvas and the room each get a LinkToObjects whose Obj_1 is an anchor child at
        // the origin.
        worldCanvas.AddComponent<LinkToObjects>().Obj_1 = Obj("WorldCanvasAnchor", worldCanvas);
        room = Obj("RoomObjects");
        room.AddComponent<LinkToObjects>().Obj_1 = Obj("RoomAnchor", room);
    }

    //-------------------------------КАНВАС---------------------------------
    void BuildCanvas()
    {
        canvas = Obj("Canvas");
        // Program reads the last clip played on this AudioSource to report the landing sound.
        canvas.AddComponent<AudioSource>();
        canv = canvas.AddComponent<CanvScript>();
        // Hidden makes these objects inactive at the start; staminaFill below is the only one here
        // that starts active.
        canv.equipmentScripts = Hidden("EquipmentScripts", canvas);
        canv.itemScripts = Hidden("ItemScripts", canvas);
        canv.staminaLowWarning = Hidden("StaminaLow", canvas);
        canv.menus = new[] { Hidden("Menu", canvas), Hidden("Inventory", canvas) };
        canv.skillMessages = new[] { Hidden("KickDownSkill", canvas), Hidden("DoubleJumpSkill", canvas), Hidden("FrostResistanceSkill", canvas), Hidden("HighJumpSkill", canvas) };
        canv.staminaFreeze = Hidden("StaminaFreeze", canvas);
        canv.staminaFill = Obj("StaminaFill", canvas);
        canv.staminaFill.AddComponent<Image>();
        canv.staminaFreezeColor = new Color(0.5f, 0.8f, 1);
        canv.staminaFreezeColorStart = new Color(1, 0.9f, 0.2f);

        // One object for each of the 16 rune names, children of the canvas.
        runes = new GameObject[runeNames.Length];
        string[] weapons = { "sword", "hammer", "dagger", "spear" };
        for (int i = 0; i < runes.Length; i++)
        {
            GameObject rune = Obj(runeNames[i], canvas);
            Equipment eq = rune.AddComponent<Equipment>();
            // i / 4 picks the weapon and i % 4 the rune slot: for i = 11 this gives
            // "daggerRune_4", weapon type 2 and rune type 3, the dagger's unique rune.
            eq.equipName = weapons[i / 4] + "Rune_" + (i % 4 + 1);
            // The casts depend on the enum members of weapType and runeType being in the same
            // order as the weapons array and the slots.
            eq.WeaponType = (Equipment.weapType)(i / 4);
            eq.RuneType = (Equipment.runeType)(i % 4);
            // All 16 runes start with the same multiplier, level, skill damage, stamina cost and
            // perk chances.
            eq.runeMultiplier = 100;
            runeScript rs = rune.AddComponent<runeScript>();
            rs.runeLevel = 1;
            rs.Skill_1_Damage = 10;
            rs.Skill_1_StaminaCost = 25;
            rs.Skill_4_Chance = 30;
            rs.Skill_4_Damage = 2;
            rs.Skill_4_Duration = 4;
            rs.Skill_5_Chance = 25;
            rs.Skill_5_Damage = 3;
            rs.Skill_5_Duration = 5;
            // Each rune gets its three skill buttons and three hidden cooldown images as its own
            // children.
            rs.Skill_1_ButtonCanvas = UI<Button>("Skill_1", rune);
            rs.Skill_2_ButtonCanvas = UI<Button>("Skill_2", rune);
            rs.Skill_3_ButtonCanvas = UI<Button>("Skill_3", rune);
            rs.Skill_1_CooldownImage = HiddenImage("Skill_1_Cooldown", rune);
            rs.Skill_2_CooldownImage = HiddenImage("Skill_2_Cooldown", rune);
            rs.Skill_3_CooldownImage = HiddenImage("Skill_3_Cooldown", rune);
            runes[i] = rune;
        }

        pistol = Obj("Pistol", canvas);
        pistol.AddComponent<Equipment>();
        // The pistol has the same three buttons and hidden cooldown images as a rune; Program
        // checks that its first cooldown image shows after a spell cast.
        PistolSkills ps = pistol.AddComponent<PistolSkills>();
        ps.Skill_1_ButtonCanvas = UI<Button>("Skill_1", pistol);
        ps.Skill_2_ButtonCanvas = UI<Button>("Skill_2", pistol);
        ps.Skill_3_ButtonCanvas = UI<Button>("Skill_3", pistol);
        ps.Skill_1_CooldownImage = HiddenImage("Skill_1_Cooldown", pistol);
        ps.Skill_2_CooldownImage = HiddenImage("Skill_2_Cooldown", pistol);
        ps.Skill_3_CooldownImage = HiddenImage("Skill_3_Cooldown", pistol);

        sword = Obj("Sword", canvas);
        Equipment sw = sword.AddComponent<Equipment>();
        sw.equipName = "sword_1";
        // The sword's weapon type is SwordRune, and it is the weapon that HS.Weapon_1 holds; the
        // dagger below is Weapon_2.
        sw.WeaponType = Equipment.weapType.SwordRune;
        sw.perkChance = 10;
        sw.perkDamage = 150;
        sw.perkDuration = 2;
        dagger = Obj("Dagger", canvas);
        Equipment dg = dagger.AddComponent<Equipment>();
        dg.equipName = "dagger_1";
        dg.WeaponType = Equipment.weapType.Dagger;
        dg.perkChance = 20;
        dg.perkDamage = 40;
        dg.perkDuration = 3;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        // The object is created active, and then the whole object is switched off.
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    static Image HiddenImage(string name, GameObject parent)
    {
        // The Image is added while the object is active, and then its object is hidden.
        Image img = UI<Image>(name, parent);
        img.gameObject.SetActive(false);
        return img;
    }

    //-------------------------------ГЕРОЙ---------------------------------
    void BuildHero()
    {
        // The hero is a free trigger tagged Hero at the origin; all its scripts go on this one
        // object.
        hero = Trigger("Hero", "Hero");
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<Animator>();
        HC = hero.AddComponent<HeroController>();
        HS = hero.AddComponent<HeroStats>();
        HM = hero.AddComponent<HeroMagic>();
        BAR = hero.AddComponent<StatusBarScript>();
        // The canvas and pistol were built before the hero existed, so their hero links are filled
        // in here.
        canv.hero = hero;
        pistol.GetComponent<Equipment>().hero = hero;

        // Enemy missiles are reported to this child one unit up; Program sends the arrow's contact
        // to it.
        damageTaken = Trigger("DamageTaken", "Untagged", hero, 0, 1);
        damageTaken.AddComponent<DamageTaken>().hero = hero;
        // The ground check and the step trigger both sit one unit below the hero's origin.
        groundCheck = Trigger("GroundCheck", "Untagged", hero, 0, -1);
        groundCheck.AddComponent<GroundCheck>().hero = hero;
        steps = Trigger("Steps", "Untagged", hero, 0, -1);
        StepHero st = steps.AddComponent<StepHero>();
        st.hero = hero;
        Sounds(st);
        // The weapon trigger is three units right and one up, tagged Weapon; Swing in Program
        // reports it as the contact that hits the archer.
        weapon = Trigger("Weapon", "Weapon", hero, 3, 1);
        weapon.AddComponent<LinkToObjects>().Obj_1 = Obj("WeaponTip", weapon, 5, 1);

        //КОНТРОЛЛЕР
        HC.speed = 20;
        HC.kickDownDamage = 60;
        HC.cam = cam;
        HC.camFollowObject = Obj("CamFollow");
        HC.camFollowTransform = Obj("CamPoint", hero, 0, 3).transform;
        HC.worldCanvas = worldCanvas;
        // The floating damage texts are Text prefabs, one for each damage kind.
        HC.DamageText = TextPrefab("DamageText");
        HC.BurningText = TextPrefab("BurningText");
        HC.IceText = TextPrefab("IceText");
        HC.LightningText = TextPrefab("LightningText");
        HC.PoisonText = TextPrefab("PoisonText");
        HC.EarthText = TextPrefab("EarthText");
        HC.LaserText = TextPrefab("LaserText");
        // Each debuff icon is a barEnemy prefab whose named flag field is set to true.
        HC.fireDebObj = EnemyIcon("fireDebObj", "fire");
        HC.iceDebObj = EnemyIcon("iceDebObj", "ice");
        HC.lightningDebObj = EnemyIcon("lightningDebObj", "lightning");
        HC.poisonDebObj = EnemyIcon("poisonDebObj", "poison");
        HC.earthDebObj = EnemyIcon("earthDebObj", "earth");
        HC.bloodDebObj = EnemyIcon("bloodDebObj", "blood");
        HC.laserDebObj = EnemyIcon("laserDebObj", "laser");
        // Built by hand instead of through Spell, so its SpellDamage gets no named DamageSound or
        // DestroySound here.
        HC.laserDebExp = Prefab("laserDebExp");
        HC.laserDebExp.AddComponent<BoxCollider2D>();
        HC.laserDebExp.tag = "Missile";
        HC.laserDebExp.AddComponent<SpellDamage>().damageType = SpellDamage.DamageType.Laser;
        HC.laserDebExp.AddComponent<debLas>();
        // Runs after every HC field above is set, so only the clip fields still empty get blank
        // clips.
        Sounds(HC);

        //СТАТЫ
        HS.centerHero = Obj("CenterHero", hero, 0, 2).transform;
        // The hero starts at level 1 with 100 exp needed for the next level and base values of 100
        // health and stamina, 20 damage, 2 runes, 10 armor and 10 magic.
        HS.level = 1;
        HS.maxExp = 100;
        HS.MainHealth = 100;
        HS.MainStamina = 100;
        HS.MainDamage = 20;
        HS.MainRunes = 2;
        HS.MainArmor = 10;
        HS.MainMag = 10;
        HS.levelCounterInGame = UI<Text>("LevelInGame", canvas);
        HS.levelCounterInMenu = UI<Text>("LevelInMenu", canvas);
        HS.levelUpText = TextPrefab("LevelUpText");
        HS.ExpCounterInGame = UI<Image>("ExpInGame", canvas);
        HS.ExpCounterInMenu = UI<Text>("ExpInMenu", canvas);
        HS.expPointTextInMenu = UI<Text>("ExpPoints", canvas);
        // Six level-up buttons, named Up_1 to Up_6, on the canvas.
        HS.upButtons = new Button[6];
        for (int i = 0; i < HS.upButtons.Length; i++) HS.upButtons[i] = UI<Button>("Up_" + (i + 1), canvas);
        HS.Level_2_Help = Hidden("Level_2_Help", canvas);
        HS.healthSlider = UI<Slider>("HealthBar", canvas);
        HS.healthText = UI<Text>("HealthText", canvas);
        HS.healthTextInMenu = UI<Text>("HealthInMenu", canvas);
        HS.healthTextInItems = UI<Text>("HealthInItems", canvas);
        HS.redScreen = Hidden("RedScreen", canvas);
        HS.staminaSlider = UI<Slider>("StaminaBar", canvas);
        HS.staminaText = UI<Text>("StaminaText", canvas);
        HS.staminaTextInMenu = UI<Text>("StaminaInMenu", canvas);
        HS.damageText = UI<Text>("DamageInMenu", canvas);
        HS.runesText = UI<Text>("RunesInMenu", canvas);
        HS.armorText = UI<Text>("ArmorInMenu", canvas);
        HS.magText = UI<Text>("MagInMenu", canvas);
        HS.timeTextInMenu = UI<Text>("TimeInMenu", canvas);
        HS.killsTextInMenu = UI<Text>("KillsInMenu", canvas);
        HS.bleedingEffect = Hidden("BleedingEffect", hero);
        HS.burnEffect = Hidden("BurnEffect", hero);
        HS.canvas = canvas;
        HS.nextRoomObjects = room;
        HS.dmgEffect = Prefab("DmgEffect");
        HS.dmgEffect.AddComponent<SpriteRenderer>();
        // Fifteen hidden astral objects, Astral_0 to Astral_14, are children of the hero.
        HS.astralObjects = new GameObject[15];
        for (int i = 0; i < HS.astralObjects.Length; i++) HS.astralObjects[i] = Hidden("Astral_" + i, hero);
        // Slot 1 pairs the sword with runes[0], FireSwordRune; slot 2 pairs the dagger with
        // runes[11], bloodDaggerRune, the dagger's unique rune.
        HS.Weapon_1 = sword;
        HS.Runes_1 = runes[0];
        HS.Weapon_2 = dagger;
        HS.Runes_2 = runes[11];
        Sounds(HS);

        //СТАТУС-БАР
        BAR.barObject = Hidden("StatusBar", canvas);
        BAR.barObject.AddComponent<Image>();
        BAR.barDuration = UI<Image>("StatusBarDuration", BAR.barObject);
        BAR.textObject = UI<Text>("StatusText", BAR.barObject);
        BAR.textInItems = UI<Text>("StatusInItems", canvas);
        BAR.buffObject = Hidden("BuffBar", canvas);
        BAR.buffObject.AddComponent<Image>();
        BAR.buffDuration = UI<Image>("BuffBarDuration", BAR.buffObject);
        BAR.buffTextObject = UI<Text>("BuffText", BAR.buffObject);
        BAR.buffTextInItems = UI<Text>("BuffInItems", canvas);
        BAR.iceDestroyEffect = Prefab("IceDestroyEffect");
        // The ice effect spawns at the same CenterHero transform that HS uses.
        BAR.iceDestroySpawn = HS.centerHero;
        BAR.poisonColor = new Color(0.3f, 0.8f, 0.2f);
        BAR.damageColor = new Color(0.9f, 0.3f, 0.1f);
        BAR.armorColor = new Color(0.5f, 0.5f, 0.6f);
        BAR.iceColor = new Color(0.5f, 0.8f, 1);
        BAR.bleedingColor = new Color(0.7f, 0, 0);
        BAR.flameColor = new Color(1, 0.5f, 0);
        BAR.ImmunColor = new Color(1, 1, 0.6f);

        //МАГИЯ
        for (int i = 0; i < runes.Length; i++) typeof(HeroMagic).GetField(runeNames[i]).SetValue(HM, runes[i]);
        HM.LaserSkill_1_spawn = Obj("LaserSpawn", hero, 4, 2).transform;
        // The spells that HeroMagic spawns are Spell prefabs; Program finds spearFire_1 as
        // "spearFire_1(Clone)" after the cast.
        HM.spearFire_1 = Spell("spearFire_1", SpellDamage.DamageType.Fire);
        HM.LaserSkill_1 = Spell("LaserSkill_1", SpellDamage.DamageType.Laser);
        HM.hamLight_5 = Spell("hamLight_5", SpellDamage.DamageType.Lightning);
        HM.hamIce_5 = Prefab("hamIce_5");
        HM.hamIce_5.AddComponent<playSoundEvent>();
        // The spike is made as its own Spell prefab, then linked as Obj_1 and moved under
        // hamIce_5, so it is both the link and a child.
        HM.hamIce_5.AddComponent<LinkToObjects>().Obj_1 = Spell("hamIce_5_Spike", SpellDamage.DamageType.Ice);
        HM.hamIce_5.GetComponent<LinkToObjects>().Obj_1.transform.parent = HM.hamIce_5.transform;
        Sounds(HM);
    }

    /// <summary>A hero missile that hurts enemies on contact.</summary>
    public static GameObject Spell(string name, SpellDamage.DamageType type)
    {
        // Tagged Missile, the same tag that kickDownHit and laserDebExp get.
        GameObject go = Engine.Prefab(Trigger(name, "Missile"));
        SpellDamage sd = go.AddComponent<SpellDamage>();
        sd.damageType = type;
        // Clip names are built from the object's name, such as "spearFire_1Damage" and
        // "spearFire_1Destroy".
        sd.DamageSound = new AudioClip(name + "Damage");
        sd.DestroySound = new AudioClip(name + "Destroy");
        return go;
    }

    /// <summary>An icon that follows an enemy while its effect lasts (barEnemy with the named flag).</summary>
    public static GameObject EnemyIcon(string name, string flag)
    {
        GameObject go = Prefab(name);
        barEnemy bar = go.AddComponent<barEnemy>();
        // flag has to name a public field of barEnemy: GetField returns null for any other name,
        // and the call on it throws.
        typeof(barEnemy).GetField(flag).SetValue(bar, true);
        return go;
    }

    //-------------------------------ВРАГИ---------------------------------
    void BuildEnemies()
    {
        hpBar = EnemyIcon("HealthBar", "hpBar");
        // Only the health-bar icon gets a Slider; Program reads its value from the archer's
        // currentHealthBar.
        hpBar.AddComponent<Slider>();
        stunIcon = EnemyIcon("StunIcon", "stun");
        bleedIcon = EnemyIcon("BleedIcon", "bleed");
        minusArmorIcon = EnemyIcon("MinusArmorIcon", "minusArmor");
        // One fight zone is made, and Set passes it to every enemy controller that has a fightZone
        // field.
        fightZone = Obj("FightZone");
        fightZone.AddComponent<FightZone>();

        // The archer stands at x 15, the nearest enemy to the hero at the origin.
        archer = Enemy<ArcherCont>("Archer", "Лучник", 15);
        Ground<ArcherGround>(archer);
        // This overrides the 40 exp that Enemy<T> gives every kind.
        archer.GetComponent<EnemyStats>().giveExp = 120;
        ArcherCont ac = archer.GetComponent<ArcherCont>();
        // The arrow deals 25 physical damage; once instantiated Program finds it as
        // "Arrow(Clone)", and BuildCombat later adds destrMissile to this prefab.
        arrow = EnemyHit("Arrow", 25, true);
        arrow.GetComponent<EnemyDamage>().NoRollDamage = true;
        ac.arrow_1 = arrow;
        // The spawn is at world x 17, two units to the archer's right and two up.
        ac.arrow_1_Spawn = Obj("ArrowSpawn", archer, 17, 2).transform;
        // The volley prefab holds three arrow prefabs of 20 damage each, both as children and as
        // Obj_1 to Obj_3.
        arrowVolley = Prefab("ArrowVolley");
        LinkToObjects volley = arrowVolley.AddComponent<LinkToObjects>();
        volley.Obj_1 = Child(EnemyHit("VolleyArrow_1", 20, true), arrowVolley);
        volley.Obj_2 = Child(EnemyHit("VolleyArrow_2", 20, true), arrowVolley);
        volley.Obj_3 = Child(EnemyHit("VolleyArrow_3", 20, true), arrowVolley);
        ac.arrow_2 = arrowVolley;

        citizen = Enemy<CitizenCont>("Citizen", "Горожанин", 40);
        Ground<CitizenGround>(citizen);
        eliteExec = Enemy<EliteExecCont>("EliteExecutioner", "Элитный палач", 60);
        Ground<EliteExecGround>(eliteExec);
        // Only this controller gets an attack speed here; the shared values come from Enemy<T>.
        eliteExec.GetComponent<EliteExecCont>().attack_1_Speed = 40;

        eliteMage = Enemy<EliteMageCont>("EliteMage", "Элитный маг", 80);
        Ground<EliteMageGround>(eliteMage);
        Agr<EliteMageAgr>(eliteMage);
        EliteMageCont em = eliteMage.GetComponent<EliteMageCont>();
        // The lightning missile is a non-physical hit of 20 with lightningDamage on; its spawn
        // stands two units past the mage's x.
        em.lghtMissile = EnemyHit("LightningMissile", 20, false);
        em.lghtMissile.GetComponent<EnemyDamage>().lightningDamage = true;
        em.lghtMissileSpawn = Obj("LightningMissileSpawn", eliteMage, 82, 3).transform;
        em.lookAtObj = Obj("LookAt", eliteMage, 80, 3).transform;
        em.pillar = EnemyHit("Pillar", 30, false);
        em.pillar.AddComponent<playSoundEvent>();

        fencer = Enemy<FencerCont>("Fencer", "Фехтовальщик", 100);
        Ground<FencerGround>(fencer);
        FencerCont fc = fencer.GetComponent<FencerCont>();
        fc.surik = EnemyHit("Shuriken", 15, true);
        fc.surikSpawn = Obj("ShurikenSpawn", fencer, 102, 2).transform;
        fc.jumpX = 40;
        fc.jumpY = 30;

        fireMage = Enemy<FireMageCont>("FireMage", "Огненный маг", 120);
        Ground<FireMageGround>(fireMage);
        FireMageCont fm = fireMage.GetComponent<FireMageCont>();
        fm.bigFireball = EnemyHit("BigFireball", 30, false);
        // A 50 chance of burning for 3 s at 5 damage, plus a minus-armor value of 10; the smaller
        // fireball keeps the plain values from EnemyHit.
        fm.bigFireball.GetComponent<EnemyDamage>().debuff = EnemyDamage.Debuff.Burning;
        fm.bigFireball.GetComponent<EnemyDamage>().DebuffChance = 50;
        fm.bigFireball.GetComponent<EnemyDamage>().DebuffTime = 3;
        fm.bigFireball.GetComponent<EnemyDamage>().DebuffDamage = 5;
        fm.bigFireball.GetComponent<EnemyDamage>().minusArmor = 10;
        fm.fireball_3 = EnemyHit("Fireball", 15, false);
        fm.fireballSpawn = Obj("FireballSpawn", fireMage, 122, 3).transform;

        frostbitten = Enemy<FrostbittenCont>("Frostbitten", "Обмороженный", 140);
        Ground<FrostbittenGround>(frostbitten);
        Agr<FrostbittenAgr>(frostbitten);
        // Four spike prefabs of 20 damage under one parent; only the first gets the Frozen debuff,
        // at chance 100 for 2 s.
        GameObject spike = Prefab("IceSpike");
        LinkToObjects spikes = spike.AddComponent<LinkToObjects>();
        spikes.Obj_1 = Child(EnemyHit("IceSpike_1", 20, true), spike);
        spikes.Obj_2 = Child(EnemyHit("IceSpike_2", 20, true), spike);
        spikes.Obj_3 = Child(EnemyHit("IceSpike_3", 20, true), spike);
        spikes.Obj_4 = Child(EnemyHit("IceSpike_4", 20, true), spike);
        spikes.Obj_1.GetComponent<EnemyDamage>().debuff = EnemyDamage.Debuff.Frozen;
        spikes.Obj_1.GetComponent<EnemyDamage>().DebuffChance = 100;
        spikes.Obj_1.GetComponent<EnemyDamage>().DebuffTime = 2;
        frostbitten.GetComponent<FrostbittenCont>().SpikeObj = spike;

        // The giant gets neither a ground check nor an aggro trigger; its head trigger is added in
        // BuildCombat.
        giant = Enemy<GiantCont>("Giant", "Великан", 160);

        swampGuard = Enemy<SwampGuardCont>("SwampGuard", "Болотный страж", 180);
        SwampGuardGround sgg = Ground<SwampGuardGround>(swampGuard);
        // The guard's ground check gets a splash prefab, and a swamp of its own is placed at the
        // guard's x of 180.
        sgg.waterSplash = Prefab("EnemyWaterSplash");
        SwampGuardCont sg = swampGuard.GetComponent<SwampGuardCont>();
        // The cloud poisons at chance 100 for 3 s at 4 damage, on top of its direct 10.
        sg.cloud = EnemyHit("PoisonCloud", 10, false);
        sg.cloud.GetComponent<EnemyDamage>().debuff = EnemyDamage.Debuff.Poison;
        sg.cloud.GetComponent<EnemyDamage>().DebuffChance = 100;
        sg.cloud.GetComponent<EnemyDamage>().DebuffTime = 3;
        sg.cloud.GetComponent<EnemyDamage>().DebuffDamage = 4;
        sg.cloudSpawn = Obj("CloudSpawn", swampGuard, 182, 2).transform;
        swampWater = SwampWater(180);

        toxic = Enemy<ToxicCont>("Toxic", "Токсик", 200);
        Ground<ToxicGround>(toxic);
        Agr<ToxicAgr>(toxic);
        ToxicCont tc = toxic.GetComponent<ToxicCont>();
        tc.ToxicMissile = EnemyHit("ToxicMissile", 15, false);
        tc.ToxicMissileSpawn = Obj("ToxicMissileSpawn", toxic, 202, 3).transform;

        werewolf = Enemy<WerewolfCont>("Werewolf", "Оборотень", 220);
        Ground<WerewolfGround>(werewolf);
        Agr<WerewolfAgr>(werewolf);

        // These five kinds get an aggro trigger but no ground check.
        berserk = Enemy<BerserkCont>("Berserk", "Берсерк", 240);
        Agr<BerserkAgr>(berserk);
        dissected = Enemy<DissectedCont>("Dissected", "Расчленённый", 250);
        Agr<DissectedAgr>(dissected);
        eliteWar = Enemy<EliteWarCont>("EliteWarrior", "Элитный воин", 260);
        Agr<EliteWarAgr>(eliteWar);
        fireGolem = Enemy<FireGolemCont>("FireGolem", "Огненный голем", 270);
        Agr<FireGolemAgr>(fireGolem);
        warGolem = Enemy<WarGolemCont>("WarGolem", "Боевой голем", 280);
        Agr<WarGolemAgr>(warGolem);
    }

    /// <summary>
    /// An enemy with its stats, controller, body, bestiary entry, trophies and melee hit box; its
    /// damage, debuff and health-bar points stand above it.
    /// </summary>
    public GameObject Enemy<T>(string name, string ruName, float x) where T : MonoBehaviour, new()
    {
        // A free trigger tagged Enemy on the ground line at the given x; every kind, including
        // those in BuildEnemiesElsewhere, goes through here.
        GameObject e = Trigger(name, "Enemy", null, x, 0);
        e.layer = 8;
        e.AddComponent<Rigidbody2D>();
        e.AddComponent<Animator>();
        EnemyStats es = e.AddComponent<EnemyStats>();
        es.hero = hero;
        // Every kind starts with 100 health and 40 exp, with 1.5 multipliers for both; callers
        // override values after this, as the archer does with its exp.
        es.health = 100;
        es.health_NG_Multiplier = 1.5f;
        es.Exp_NG_Multiplier = 1.5f;
        es.enemyKey = name;
        es.giveExp = 40;
        // World heights of 3, 6 and 8 above the ground line, at the enemy's own x.
        es.DamagePosition = Obj(name + "DamagePosition", e, x, 3).transform;
        es.HealthBarPosition = Obj(name + "HealthBarPosition", e, x, 6).transform;
        es.DebuffPosition = Obj(name + "DebuffPosition", e, x, 8).transform;
        // All enemies share the same health-bar and effect prefabs from BuildEnemies.
        es.healthBar = hpBar;
        es.stunEffect = stunIcon;
        es.bleedEffect = bleedIcon;
        es.minusArmorEffect = minusArmorIcon;
        // The bestiary button on the canvas starts non-interactive; its entry is keyed name +
        // "Bestiary", and its text is a child of the button.
        es.bestiaryButton = UI<Button>(name + "Bestiary", canvas);
        es.bestiaryButton.interactable = false;
        EnemyBestiary entry = Entry(es.bestiaryButton, name + "Bestiary", ruName, name);
        entry.buttonText = UI<Text>(name + "BestiaryText", es.bestiaryButton.gameObject);
        // Each trophy text gets its own bestiary entry, keyed name + "Trophy_1" or name +
        // "Trophy_2".
        es.trophyText_1 = UI<Text>(name + "Trophy_1", canvas);
        Entry(es.trophyText_1, name + "Trophy_1", ruName + ": трофей 1", name + ": trophy 1");
        es.trophyText_2 = UI<Text>(name + "Trophy_2", canvas);
        Entry(es.trophyText_2, name + "Trophy_2", ruName + ": трофей 2", name + ": trophy 2");

        // The melee hit box is a plain child, not a prefab, three units ahead and two up: for the
        // archer at 15 it sits at x 18. It deals 20 physical damage with a push of 20 by 10.
        GameObject hit = Trigger(name + "Hit", "EnemyDamage", e, x + 3, 2);
        EnemyDamage ed = hit.AddComponent<EnemyDamage>();
        ed.hero = hero;
        ed.damage = 20;
        ed.physical = true;
        ed.pushX = 20;
        ed.pushY = 10;
        Sounds(ed);

        // The controller is added after the stats and hit box; Sounds and then Set fill in its
        // inspector values.
        T cont = e.AddComponent<T>();
        Sounds(cont);
        // Fields missing on a given controller are skipped by Set, so one list serves every kind.
        Set(cont, "speed", 10f);
        Set(cont, "moveObjSpeed", 10f);
        Set(cont, "MinCooldownDuration", 1f);
        Set(cont, "MaxCooldownDuration", 2f);
        Set(cont, "dmgTakenDuration", 0.5f);
        Set(cont, "dmgTakenPush", 20f);
        Set(cont, "dmgChance", 50f);
        Set(cont, "chanceToDrop", 50);
        Set(cont, "fightZone", fightZone);
        // The arguments are evaluated before Set checks the field, so every enemy creates two
        // trophy prefabs and two canvas items, even if its controller has no field for them.
        Set(cont, "trophyObject_1", Trophy(name + "Trophy_1"));
        Set(cont, "trophyObject_2", Trophy(name + "Trophy_2"));
        Set(cont, "trophyScript_1", Item(name + "TrophyItem_1"));
        Set(cont, "trophyScript_2", Item(name + "TrophyItem_2"));
        return e;
    }

    static EnemyBestiary Entry(Component holder, string key, string ruText, string engText)
    {
        // The entry goes on the holder's own object, with the Russian text in stateText and the
        // English text in EngStateText.
        EnemyBestiary entry = holder.gameObject.AddComponent<EnemyBestiary>();
        entry.stateName = key;
        entry.stateText = ruText;
        entry.EngStateText = engText;
        return entry;
    }

    static GameObject Trophy(string name)
    {
        // The trophy is a trigger tagged Item with GetEquip, and it becomes a prefab only after
        // the script is added.
        GameObject trophy = Trigger(name, "Item");
        trophy.AddComponent<GetEquip>();
        return Engine.Prefab(trophy);
    }

    GameObject Item(string name)
    {
        // An instance method because items are children of canvas; equipName is set to the
        // object's name.
        GameObject item = Obj(name, canvas);
        item.AddComponent<ItemScript>();
        item.AddComponent<Equipment>().equipName = name;
        return item;
    }

    /// <summary>The enemy's ground check on its feet.</summary>
    public static T Ground<T>(GameObject enemy) where T : MonoBehaviour, new()
    {
        // The ground check is a child one unit below the ground line at the enemy's x; an enemy
        // field is set only if T has one.
        T g = Trigger(enemy.name + "Ground", "Untagged", enemy, enemy.transform.position.x, -1).AddComponent<T>();
        Set(g, "enemy", enemy);
        return g;
    }

    /// <summary>The enemy's aggro trigger around it.</summary>
    public static T Agr<T>(GameObject enemy) where T : MonoBehaviour, new()
    {
        // The aggro trigger sits on the ground line at the enemy's x.
        T a = Trigger(enemy.name + "Agr", "Untagged", enemy, enemy.transform.position.x, 0).AddComponent<T>();
        Set(a, "enemy", enemy);
        return a;
    }

    static GameObject Child(GameObject child, GameObject parent)
    {
        // Returns the child, so a call can be nested in an assignment, as the volley and spike
        // links do.
        child.transform.parent = parent.transform;
        return child;
    }
}
