/*
 * Adds the combat pieces to the scene, and Build runs it last. It makes world triggers for swamp
 * water, step sounds and missile removal, the hero's kick-down and hammer-dust hit boxes, and the
 * prefabs that the hero's skills spawn. Each skill prefab comes from Skill<T>, which makes a
 * tagged trigger into a prefab and fills its script's empty sound fields. The missiles and
 * explosions those skills spawn come from Missile or Spell, which give them a SpellDamage of the
 * named type. BuildCombat reads room, arrow, giant, hero and weapon, so BuildWorld, BuildHero and
 * BuildEnemies have to run before it.
 */
using UnityEngine;

/// <summary>
/// What the fights need of the scene: the swamps with their water lines, step surfaces,
/// the zone whose edge removes missiles, an enemy head to stand on, the hero's kick-down hit box and
/// hammer dust, and the skill objects the hero's casts spawn, as prefabs with their inspector values.
/// </summary>
public partial class Scene
{
    public GameObject swamp, swampWater, stepSurface, stoneSurface, destrZone, giantHead, kickDownHit, hammerDust;
    public GameObject fireSwordSkill_2, fireTyphoon, earthTyphoon, typhIce, earthball, fireSpear_3, iceSpear_3, spearIce_2;
    public GameObject spearLight_5, poisonSkill_3, iceTurMissile, snakeMissile, iceDagSkill_1, iceDagSkill_2;

    /// <summary>Swamp water: Obj_1 is its splash, Obj_2 its water line.</summary>
    static GameObject SwampWater(float x)
    {
        // The water is a free trigger tagged Swamp one unit below the origin line, at the x it is
        // given; BuildEnemies calls this again at 180 for the swamp guard.
        GameObject water = Trigger("Swamp", "Swamp", null, x, -1);
        LinkToObjects link = water.AddComponent<LinkToObjects>();
        link.Obj_1 = Prefab("WaterSplash");
        // Obj takes world coordinates, so the water line sits at the water's own x, two units
        // above the trigger.
        link.Obj_2 = Obj("WaterLine", water, x, 1);
        return water;
    }

    /// <summary>
    /// Every object here reads a field set by an earlier builder; called before BuildEnemies, the
    /// arrow and giant fields would still be null.
    /// </summary>
    void BuildCombat()
    {
        //МИР
        swamp = SwampWater(-60);
        stepSurface = Trigger("StepSurface", "step", null, 0, -1);
        // Only this surface gets named step clips; stepSurface gets no LinkToObjects at all.
        stoneSurface = Trigger("StoneSurface", "EnemyStep", null, 40, -1);
        LinkToObjects stone = stoneSurface.AddComponent<LinkToObjects>();
        stone.sound_1 = new AudioClip("stoneStep_1");
        stone.sound_2 = new AudioClip("stoneStep_2");
        stone.sound_3 = new AudioClip("stoneStep_3");
        // The removal zone is a child of the room object from BuildWorld, at the origin.
        destrZone = Trigger("DestrMissiles", "DestrMissiles", room);
        // The archer's arrow prefab from BuildEnemies gets the script that reacts to the removal
        // zone.
        arrow.AddComponent<destrMissile>();
        // The head trigger sits at the giant's x of 160, six units up, tagged EnemyHead.
        giantHead = Trigger("GiantHead", "EnemyHead", giant, 160, 6);

        //ГЕРОЙ
        kickDownHit = Trigger("KickDownHit", "Missile", hero, 0, -1);
        // Tagged Missile and given a kick-down SpellDamage, so on contact this hit box takes the
        // same path as the hero's spells.
        kickDownHit.AddComponent<SpellDamage>().damageType = SpellDamage.DamageType.kickDown;
        // A child of the hero's weapon, six units to the right of the origin line.
        hammerDust = Trigger("HammerDust", "Untagged", weapon, 6, -1);
        weaponDust wd = hammerDust.AddComponent<weaponDust>();
        wd.hero = hero;
        wd.weapDust = Prefab("WeaponDust");
        // The dust spawns at the dust object's own position, so it follows the weapon it is
        // parented to.
        wd.spawnPos = hammerDust.transform;
        wd.min = 0.3f;
        wd.max = 0.6f;
        wd.startActive = 0.2f;
        wd.endActive = 0.7f;
        // This runs after the fields above are set, so only the clip fields of weaponDust that are
        // still empty get blank clips.
        Sounds(wd);

        //СКИЛЛЫ
        fireSwordSkill_2 = Skill<FireSwordSkill_2>("FireSwordSkill_2");
        FireSwordSkill_2 fs = fireSwordSkill_2.GetComponent<FireSwordSkill_2>();
        fs.speed = 40;
        fs.Bonefire = Spell("Bonefire", SpellDamage.DamageType.Fire);
        fs.DestroyEffect = Prefab("FireSwordExplosion");

        fireTyphoon = Skill<FireTyphoon>("FireTyphoon");
        FireTyphoon ft = fireTyphoon.GetComponent<FireTyphoon>();
        ft.speed = 10;
        ft.spawnCycle = 0.25f;
        // Each typhoon spawns its fireball prefab every 0.25 s; the fireball is a destroy-type
        // missile with speed 30.
        ft.fireball = Missile("TyphoonFireball", SpellDamage.DamageType.Fire, 30);

        earthTyphoon = Skill<earthTyphoon>("EarthTyphoon");
        earthTyphoon.GetComponent<earthTyphoon>().spawnCycle = 0.5f;
        earthTyphoon.GetComponent<earthTyphoon>().earthThorn = Missile("EarthThorn", SpellDamage.DamageType.Earth, 30);

        typhIce = Skill<TyphIce>("TyphIce");
        typhIce.GetComponent<TyphIce>().speed = 10;
        typhIce.GetComponent<TyphIce>().spawnCycle = 0.3f;
        typhIce.GetComponent<TyphIce>().thorn = Missile("TyphIceSpear", SpellDamage.DamageType.Ice, 30);

        earthball = Skill<earthball>("Earthball");
        // Skill<T> adds no body, so the earthball is the only skill prefab here that gets a
        // Rigidbody2D.
        earthball.AddComponent<Rigidbody2D>();
        earthball.GetComponent<earthball>().explosion = Spell("EarthExplosion", SpellDamage.DamageType.Earth);

        fireSpear_3 = Skill<fireSpear_3>("FireSpear_3");
        fireSpear_3.GetComponent<fireSpear_3>().spawnCycle = 0.2f;
        fireSpear_3.GetComponent<fireSpear_3>().fireball = Missile("FireRain", SpellDamage.DamageType.Fire, 50);

        iceSpear_3 = Skill<IceSpear_3>("IceSpear_3");
        IceSpear_3 ir = iceSpear_3.GetComponent<IceSpear_3>();
        ir.spawnCycle = 0.1f;
        // At most six ice spears spawn, one every 0.1 s, with a plus range of 8.
        ir.maxNumber = 6;
        ir.plusRange = 8;
        ir.thorn = Missile("IceRainSpear", SpellDamage.DamageType.Ice, 40);

        spearIce_2 = Skill<spearIce_2>("SpearIce_2");
        spearIce_2.GetComponent<spearIce_2>().spawnCycle = 0.2f;
        spearIce_2.GetComponent<spearIce_2>().thorn = Missile("IceSpearThorn", SpellDamage.DamageType.Ice, 40);

        // The bolt leaves along the right axis of the aim's child, turned so that its right axis is
        // the aim's forward axis, the one LookAt points at the enemy.
        spearLight_5 = Skill<spearLight_5>("SpearLight_5");
        spearLight_5 sl = spearLight_5.GetComponent<spearLight_5>();
        sl.missile = Missile("LightningBolt", SpellDamage.DamageType.Lightning, 60);
        sl.rotObj = Obj("Aim", spearLight_5, 0, 1).transform;
        sl.rotParent = Obj("AimAxis", sl.rotObj.gameObject, 0, 1).transform;
        sl.rotParent.localRotation = Quaternion.Euler(0, -90, 0);

        poisonSkill_3 = Skill<PoisonSkill_3>("PoisonSkill_3");
        PoisonSkill_3 ps = poisonSkill_3.GetComponent<PoisonSkill_3>();
        // The four poison balls are children of the skill prefab, four units apart from x -6 to 6
        // on the origin line.
        ps.ball_1 = Obj("Ball_1", poisonSkill_3, -6, 0);
        ps.ball_2 = Obj("Ball_2", poisonSkill_3, -2, 0);
        ps.ball_3 = Obj("Ball_3", poisonSkill_3, 2, 0);
        ps.ball_4 = Obj("Ball_4", poisonSkill_3, 6, 0);
        ps.Explosion = Spell("PoisonExplosion", SpellDamage.DamageType.Poison);

        iceTurMissile = Skill<iceTurMissile>("IceTurretMissile");
        GameObject turret = Skill<iceTurret>("IceTurret");
        iceTurret it = turret.GetComponent<iceTurret>();
        it.cycleSpawn = 0.5f;
        it.missile = Missile("IceTurretShard", SpellDamage.DamageType.Ice, 40);
        it.SpawnRight = Obj("SpawnRight", turret, 2, 1).transform;
        it.SpawnLeft = Obj("SpawnLeft", turret, -2, 1).transform;
        // A 180° turn about Y maps the local right axis (1,0,0) onto (-1,0,0), so shards from the
        // left spawn point face left.
        it.SpawnLeft.localRotation = Quaternion.Euler(0, 180, 0);
        // The turret missile holds the turret prefab that it is linked to.
        iceTurMissile.GetComponent<iceTurMissile>().IceTurret = turret;

        // The snake reuses the turret-missile script; it is pointed at the snake prefab, and
        // poisSnake is switched on for it.
        snakeMissile = Skill<iceTurMissile>("SnakeMissile");
        GameObject snake = Skill<poisonSnake>("PoisonSnake");
        snake.AddComponent<playSoundEvent>();
        snake.GetComponent<poisonSnake>().missile = Missile("SnakeSpit", SpellDamage.DamageType.Poison, 40);
        snake.GetComponent<poisonSnake>().missileSpawn = Obj("SpitSpawn", snake, 1, 1).transform;
        snakeMissile.GetComponent<iceTurMissile>().IceTurret = snake;
        snakeMissile.GetComponent<iceTurMissile>().poisSnake = true;

        iceDagSkill_1 = Skill<iceDagSkill_1>("IceDagSkill_1");
        iceDagSkill_1 id = iceDagSkill_1.GetComponent<iceDagSkill_1>();
        id.speed = 20;
        id.spawnCycle = 0.2f;
        id.maxNumber = 5;
        id.thorn = Missile("IceDagThorn", SpellDamage.DamageType.Ice, 40);

        iceDagSkill_2 = Skill<iceDagSkill_2>("IceDagSkill_2");
        iceDagSkill_2.GetComponent<iceDagSkill_2>().iceTrap = Spell("IceTrap", SpellDamage.DamageType.Ice);
    }

    /// <summary>A skill object as a prefab: a trigger with its script and its sounds.</summary>
    static GameObject Skill<T>(string name) where T : MonoBehaviour, new()
    {
        // The object is made a prefab before T is added, so the script is added to the prefab
        // object itself; it carries a BoxCollider2D from Trigger and the tag Untagged.
        GameObject go = Engine.Prefab(Trigger(name, "Untagged"));
        Sounds(go.AddComponent<T>());
        return go;
    }

    /// <summary>A hero missile that flies at its speed and is used up on an enemy or the ground.</summary>
    static GameObject Missile(string name, SpellDamage.DamageType type, float speed)
    {
        // Built on Spell, so the missile also carries the DamageSound and DestroySound clips named
        // after it, such as "FireRainDamage".
        GameObject go = Spell(name, type);
        go.GetComponent<SpellDamage>().speed = speed;
        // The destroy missile type is set on every missile, and speed is the only other value that
        // changes between them.
        go.GetComponent<SpellDamage>().type = SpellDamage.MissileType.destroy;
        return go;
    }
}
