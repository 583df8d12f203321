/*
 * Drives a fire-casting enemy as a flag-based state machine: Update advances whichever of the
 * attack_1, attack_2, attack_3, jump, runBack and cooldown modes is set, and each mode ends by
 * setting the next one. The modes share attackTimer and the at_1/at_2 latches, so mode exits reset
 * them before another mode starts. Stun and DMG hits cancel every mode, then recover into a back
 * jump or cooldown. FixedUpdate moves the transform during cooldown and runBack using the
 * distances Update last stored. AGR starts the fight, and dead runs once when health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireMageCont : MonoBehaviour
{
    /// <summary>
    /// Set by AGR; the attack, jump and runBack modes only advance while this is true.
    /// </summary>
    public bool agr;
    public float speed;
    public float startSpeed;
    /// <summary>
    /// Hero x minus this x, refreshed at many points; positive means the hero is to the right.
    /// FixedUpdate reads whatever value Update stored last.
    /// </summary>
    public float rangeToHero;
    /// <summary>
    /// Hero y minus this y, refreshed in runBack and cooldown; positive means the hero is higher.
    /// </summary>
    public float heightToHero;
    /// <summary>
    /// Set when the facing no longer matches the hero's side; the turn happens once rotateTimer
    /// passes 0.2 s in runBack or 0.4 s in cooldown.
    /// </summary>
    bool rotateReady = false;
    float rotateTimer;
    /// <summary>
    /// True when the transform is turned 180 degrees about y, so transform.right points toward
    /// negative x.
    /// </summary>
    public bool rotateLeft;
    /// <summary>
    /// Elapsed time in the current attack, jump or runBack mode; all of them share it, so each
    /// resets it to 0 on exit.
    /// </summary>
    float attackTimer;
    public bool attack_1;
    public GameObject bigFireball;
    public Transform fireballSpawn;
    public bool attack_2;
    public bool attack_3;
    public GameObject fireball_3;
    public bool jump;
    /// <summary>
    /// at_1 and at_2 are one-shot latches: Update runs every frame, so without them a sound or
    /// projectile past its time mark would repeat on every frame. Reset when a mode ends.
    /// </summary>
    bool at_1;
    bool at_2;
    public bool runBack;
    /// <summary>
    /// Rolled from 0.3 to 1.3 s on the first runBack frame.
    /// </summary>
    float runBackDuration;
    /// <summary>
    /// Written by FireMageGround from trigger contact with Ground-tagged colliders.
    /// </summary>
    public bool OnGround;
    /// <summary>
    /// Time spent in cooldown; an action is picked once it reaches cooldownDuration near the hero,
    /// or 1.5 times that when farther away.
    /// </summary>
    float cooldownTimer;
    float cooldownDuration;
    public float MinCooldownDuration;
    public float MaxCooldownDuration;
    public bool cooldown;
    /// <summary>
    /// Local copy of enStats.stun, used to detect the frame stun starts and the frame it ends.
    /// </summary>
    bool stun;
    /// <summary>
    /// Set by DMG; while true, mode logic and FixedUpdate movement pause until dmgTakenTimer
    /// reaches dmgTakenDuration.
    /// </summary>
    bool dmgTaken;
    float dmgTakenTimer;
    public float dmgTakenDuration;
    public float dmgTakenPush;
    /// <summary>
    /// Percent compared against a 0 to 99 roll in DMG to decide whether a hit staggers the mage.
    /// </summary>
    public float dmgChance;
    public GameObject trophyObject_1;
    public GameObject trophyObject_2;
    public GameObject trophyScript_1;
    public GameObject trophyScript_2;
    /// <summary>
    /// Percent compared against a 0 to 100 roll in dead; a trophy drops when this is at least the
    /// roll.
    /// </summary>
    public int chanceToDrop;
    EnemyStats enStats;
    /// <summary>
    /// Object whose parent receives spawned fireballs and trophies; set in Start and roomUpdate.
    /// </summary>
    GameObject room;
    /// <summary>
    /// Set at the end of dead; gates nearly all behaviour so death handling runs once.
    /// </summary>
    bool oneDead;
    public GameObject fightZone;
    [Header("ЗВУКИ")]
    public AudioClip attack_1_sound;
    public AudioClip attack_2_rdy;
    public AudioClip attack_2_sound;
    public AudioClip whoosh;
    public AudioClip jumpSound;
    public AudioClip dmgTakenSound;
    public AudioClip deadSound;

    /// <summary>
    /// Caches EnemyStats and the room reference and records speed in startSpeed; enStats.hero must
    /// already be assigned when this runs.
    /// </summary>
    void Start()
    {
        enStats = GetComponent<EnemyStats>();
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
        startSpeed = speed;
        // Diff 1 scales both cooldown bounds to 130 percent, so a 2 s bound becomes 2.6 s and the
        // mage waits longer between actions.
        if (PlayerPrefs.GetInt("Diff") == 1)
        {
            MinCooldownDuration = MinCooldownDuration / 100 * 130;
            MaxCooldownDuration = MaxCooldownDuration / 100 * 130;
        }
        // Diff 3 halves the cooldown bounds (2 s becomes 1 s) and cuts dmgChance to 80 percent of
        // its value, e.g. 50 becomes 40.
        if (PlayerPrefs.GetInt("Diff") == 3)
        {
            MinCooldownDuration = MinCooldownDuration / 100 * 50;
            MaxCooldownDuration = MaxCooldownDuration / 100 * 50;
            dmgChance = dmgChance / 100 * 80;
        }
        // Float Random.Range includes both ends, so the first cooldown lies from
        // MinCooldownDuration to MaxCooldownDuration inclusive.
        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
    }
    /// <summary>
    /// Order matters: the death check, then stun and stagger recovery, then the active mode, then
    /// cooldown. A mode that finishes this frame can set cooldown, and that cooldown is processed
    /// later in the same frame.
    /// </summary>
    void Update()
    {
        // dead sets oneDead, so this fires once even though health stays at or below zero.
        if (enStats.health <= 0 && oneDead == false)
        {
            dead();
        }
        // Detects the frame enStats.stun turns on: plays the hit sound once and stops any sliding
        // if grounded; an airborne mage keeps its velocity.
        if (enStats.stun && stun == false)
        {
            enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
            if (OnGround)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
            stun = true;
        }
        // Stagger set by DMG; counts up to dmgTakenDuration, then recovers.
        if (dmgTaken && oneDead == false)
        {
            dmgTakenTimer += Time.deltaTime;
            if (dmgTakenTimer >= dmgTakenDuration)
            {
                dmgTakenTimer = 0;
                dmgTaken = false;
                GetComponent<Animator>().SetBool("DmgTaken", false);
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                // Recovery: within 15 units and grounded, Random.Range(1, 3) returns 1 or 2, so a
                // back jump happens half the time unless enStats.earth is set; otherwise the mage
                // returns to cooldown. cooldownTimer is not reset here, so the head start DMG gave
                // it carries over.
                rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                if (rangeToHero >= -15 && rangeToHero <= 15 && OnGround)
                {
                    int jumpChance = Random.Range(1, 3);
                    if (jumpChance == 1 && enStats.earth == false)
                    {
                        JUMP();
                    }
                    else
                    {
                        cooldown = true;
                    }
                }
                else
                {
                    cooldown = true;
                }
            }
        }
        // While stunned, every frame forces the DmgTaken animation with dType 1 and clears all
        // mode flags, timers and latches, so nothing resumes mid-sequence after the stun.
        if (stun && oneDead == false)
        {
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetFloat("RunType", 0);
            GetComponent<Animator>().SetBool("Attack_1", false);
            GetComponent<Animator>().SetBool("Attack_2", false);
            GetComponent<Animator>().SetBool("Attack_3", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("BackJump", false);
            GetComponent<Animator>().SetBool("DmgTaken", true);
            GetComponent<Animator>().SetFloat("dType", 1);
            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            jump = false;
            at_1 = false;
            at_2 = false;
            attackTimer = 0;
            cooldown = false;
            cooldownTimer = 0;
            runBack = false;
            dmgTaken = false;
            dmgTakenTimer = 0;
            // Stun ended: same recovery as after a stagger, but cooldownTimer was zeroed above, so
            // the next cooldown starts from scratch.
            if (enStats.stun == false)
            {
                GetComponent<Animator>().SetBool("DmgTaken", false);
                stun = false;
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                if (rangeToHero >= -15 && rangeToHero <= 15 && OnGround)
                {
                    int jumpChance = Random.Range(1, 3);
                    if (jumpChance == 1 && enStats.earth == false)
                    {
                        JUMP();
                    }
                    else
                    {
                        cooldown = true;
                    }
                }
                else
                {
                    cooldown = true;
                }
            }
        }
        // Mode logic runs only while aggroed, alive, not stunned and not staggered.
        if (agr && oneDead == false && stun == false && dmgTaken == false)
        {
            // attack_1 timeline in seconds: animation on from 0.1, whoosh at 0.83, one bigFireball
            // at 0.89, back to idle at 1.15, mode ends at 1.35.
            if (attack_1)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Attack_1", true);
                }
                if (attackTimer >= 0.83 && at_2 == false)
                {
                    enStats.hero.GetComponent<HeroController>().play(whoosh);
                    at_2 = true;
                }
                if (attackTimer >= 0.89 && at_1 == false)
                {
                    // Spawned at fireballSpawn with the mage's rotation and parented under the
                    // room's parent; the hero is handed to its EnemyDamage.
                    GameObject Prefab = Instantiate(bigFireball, fireballSpawn.position, transform.rotation, room.transform.parent);
                    Prefab.GetComponent<EnemyDamage>().hero = enStats.hero;
                    enStats.hero.GetComponent<HeroController>().play(attack_1_sound);
                    at_1 = true;
                }
                if (attackTimer >= 1.15)
                {
                    GetComponent<Animator>().SetBool("Idle", true);
                    GetComponent<Animator>().SetBool("Attack_1", false);
                }
                // At the end of an attack, Random.Range(1, 4) gives 1 to 3, so a back jump follows
                // a third of the time when within 15 units and grounded; rot then faces the hero.
                if (attackTimer >= 1.35)
                {
                    attackTimer = 0;
                    attack_1 = false;
                    at_1 = false;
                    at_2 = false;
                    rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                    if (rangeToHero >= -15 && rangeToHero <= 15 && OnGround)
                    {
                        int jumpChance = Random.Range(1, 4);
                        if (jumpChance == 1 && enStats.earth == false)
                        {
                            JUMP();
                        }
                        else
                        {
                            cooldown = true;
                        }
                    }
                    else
                    {
                        cooldown = true;
                    }
                    rot();
                }
            }
            // attack_2 timeline in seconds: animation on from 0.1, sound once at 1.02, idle at
            // 1.9, mode ends at 2.1.
            if (attack_2)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Attack_2", true);
                }
                if (attackTimer >= 1.02 && at_1 == false)
                {
                    enStats.hero.GetComponent<HeroController>().play(attack_2_sound);
                    at_1 = true;
                }
                if (attackTimer >= 1.9)
                {
                    GetComponent<Animator>().SetBool("Idle", true);
                    GetComponent<Animator>().SetBool("Attack_2", false);
                }
                if (attackTimer >= 2.1)
                {
                    attackTimer = 0;
                    attack_2 = false;
                    at_1 = false;
                    rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                    if (rangeToHero >= -15 && rangeToHero <= 15 && OnGround)
                    {
                        int jumpChance = Random.Range(1, 4);
                        if (jumpChance == 1 && enStats.earth == false)
                        {
                            JUMP();
                        }
                        else
                        {
                            cooldown = true;
                        }
                    }
                    else
                    {
                        cooldown = true;
                    }
                    rot();
                }
            }
            // attack_3 timeline in seconds: animation on from 0.1, whoosh at 0.88, two fireball_3
            // at 1.05, idle at 1.5, mode ends at 1.6.
            if (attack_3)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Attack_3", true);
                }
                if (attackTimer >= 0.88 && at_2 == false)
                {
                    enStats.hero.GetComponent<HeroController>().play(whoosh);
                    at_2 = true;
                }
                if (attackTimer >= 1.05 && at_1 == false)
                {
                    GameObject Prefab = Instantiate(fireball_3, fireballSpawn.position, transform.rotation, room.transform.parent);
                    GameObject Prefab2 = Instantiate(fireball_3, fireballSpawn.position, transform.rotation, room.transform.parent);
                    Prefab.GetComponent<EnemyDamage>().hero = enStats.hero;
                    Prefab2.GetComponent<EnemyDamage>().hero = enStats.hero;
                    // The two projectiles get different arcs, (15, 30) and (55, 18), with x
                    // negated when facing left so both fly forward.
                    if (rotateLeft == false)
                    {
                        Prefab.GetComponent<Rigidbody2D>().velocity = new Vector2(15, 30);
                        Prefab2.GetComponent<Rigidbody2D>().velocity = new Vector2(55, 18);
                    }
                    else
                    {
                        Prefab.GetComponent<Rigidbody2D>().velocity = new Vector2(- 15, 30);
                        Prefab2.GetComponent<Rigidbody2D>().velocity = new Vector2(- 55, 18);
                    }
                    enStats.hero.GetComponent<HeroController>().play(attack_1_sound);
                    at_1 = true;
                }
                if (attackTimer >= 1.5)
                {
                    GetComponent<Animator>().SetBool("Idle", true);
                    GetComponent<Animator>().SetBool("Attack_3", false);
                }
                if (attackTimer >= 1.6)
                {
                    attackTimer = 0;
                    attack_3 = false;
                    at_1 = false;
                    at_2 = false;
                    rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                    if (rangeToHero >= -15 && rangeToHero <= 15 && OnGround)
                    {
                        int jumpChance = Random.Range(1, 4);
                        if (jumpChance == 1 && enStats.earth == false)
                        {
                            JUMP();
                        }
                        else
                        {
                            cooldown = true;
                        }
                    }
                    else
                    {
                        cooldown = true;
                    }
                    rot();
                }
            }
            // Back jump started by JUMP. Landing is detected once at least 0.3 s have passed and
            // OnGround is true; attackTimer is then clamped to 0.3, so the 0.5 mark comes 0.2 s
            // after landing however long the flight took (land at 1.1 s, clamp to 0.3, finish at
            // 0.5).
            if (jump)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.3 && OnGround && at_1 == false)
                {
                    GetComponent<Animator>().SetBool("BackJump", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                    attackTimer = 0.3f;
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    at_1 = true;
                }
                if (attackTimer >= 0.5 && at_1 == true)
                {
                    attackTimer = 0;
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    jump = false;
                    at_1 = false;
                    // Random.Range(1, 5) gives 1 to 4, so three times in four a grounded mage with
                    // lightning off counterattacks, split evenly between attack_1 and attack_3;
                    // otherwise it returns to cooldown.
                    int landAttackChance = Random.Range(1, 5);
                    if (landAttackChance <= 3 && OnGround && enStats.lightning == false)
                    {
                        int attackChance = Random.Range(1, 3);
                        if (attackChance == 1)
                        {
                            attack_1 = true;
                        }
                        if (attackChance == 2)                        
                        {
                            attack_3 = true;
                        }
                        enStats.OpenWound();
                    }
                    else
                    {
                        cooldown = true;
                    }
                }
            }
            // Retreat: FixedUpdate moves the mage backward along transform.right while it keeps
            // turning to face the hero.
            if (runBack)
            {
                // attackTimer is 0 only on the first frame, so the duration is rolled once; this
                // relies on attackTimer being 0 when runBack is set.
                if (attackTimer <= 0)
                {
                    runBackDuration = Random.Range(0.3f, 1.3f);
                }
                // With enStats.earth set, FixedUpdate does not move the mage, so Idle or Jump is
                // shown instead of Run.
                if (enStats.earth == false)
                {
                    GetComponent<Animator>().SetBool("Idle", false);
                    if (OnGround)
                    {
                        GetComponent<Animator>().SetBool("Run", true);
                        GetComponent<Animator>().SetBool("Jump", false);
                    }
                    else
                    {
                        GetComponent<Animator>().SetBool("Run", false);
                        GetComponent<Animator>().SetBool("Jump", true);
                    }
                    GetComponent<Animator>().SetFloat("RunType", 1);
                }
                else
                {
                    GetComponent<Animator>().SetBool("Run", false);
                    if (OnGround)
                    {
                        GetComponent<Animator>().SetBool("Idle", true);
                        GetComponent<Animator>().SetBool("Jump", false);
                    }
                    else
                    {
                        GetComponent<Animator>().SetBool("Idle", false);
                        GetComponent<Animator>().SetBool("Jump", true);
                    }
                }
                // The turn uses rangeToHero from the previous frame, since it is refreshed only
                // below; a hero at exactly equal x leaves the facing unchanged.
                if (rotateReady == true)
                {
                    rotateTimer += Time.deltaTime;
                    if (rotateTimer > 0.2f)
                    {
                        rotateReady = false;
                        if (rangeToHero > 0)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 0);
                            rotateLeft = false;
                        }
                        if (rangeToHero < 0)
                        {
                            transform.rotation = Quaternion.Euler(0, 180, 0);
                            rotateLeft = true;
                        }
                        rotateTimer = 0;
                    }
                }
                rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;
                if (rangeToHero > 0 && rotateLeft == true && rotateReady == false)
                {
                    rotateReady = true;
                }
                if (rangeToHero < 0 && rotateLeft == false && rotateReady == false)
                {
                    rotateReady = true;
                }
                attackTimer += Time.deltaTime;
                // The retreat ends once the rolled time has passed and enStats.lightning is off;
                // while lightning is on it keeps retreating past its duration. The next cooldown
                // length is re-rolled whichever way it ends.
                if (attackTimer >= runBackDuration && enStats.lightning == false)
                {
                    // The band is 15 < |rangeToHero| <= 52. Inside it, grounded and with
                    // heightToHero between -2 and 4 exclusive, Random.Range(1, 5) picks one of
                    // four equally likely outcomes: stop into cooldown, attack_1, attack_2 with
                    // its ready sound, or attack_3. Outside the band, or off level ground, the
                    // mage stops into cooldown.
                    if((rangeToHero >= -52 && rangeToHero < -15) || (rangeToHero <= 52 && rangeToHero > 15))
                    {
                        if(OnGround && heightToHero > -2 && heightToHero < 4)
                        {
                            int stopOrNotChance = Random.Range(1, 5);
                            if (stopOrNotChance == 1)
                            {
                                attackTimer = 0;
                                cooldown = true;
                                runBack = false;
                            }
                            if (stopOrNotChance == 2)
                            {
                                GetComponent<Animator>().SetBool("Run", false);
                                GetComponent<Animator>().SetBool("Idle", true);
                                GetComponent<Animator>().SetFloat("RunType", 0);
                                attackTimer = 0;
                                attack_1 = true;
                                runBack = false;
                                // OpenWound is called on each attack start in this file (here, in
                                // the cooldown choices and on landing), but not when the mage only
                                // stops or retreats.
                                enStats.OpenWound();
                            }
                            if (stopOrNotChance == 3)
                            {
                                GetComponent<Animator>().SetBool("Run", false);
                                GetComponent<Animator>().SetBool("Idle", true);
                                attackTimer = 0;
                                attack_2 = true;
                                enStats.hero.GetComponent<HeroController>().play(attack_2_rdy);
                                runBack = false;
                                enStats.OpenWound();
                            }
                            if (stopOrNotChance == 4)
                            {
                                GetComponent<Animator>().SetBool("Run", false);
                                GetComponent<Animator>().SetBool("Idle", true);
                                attackTimer = 0;
                                attack_3 = true;
                                runBack = false;
                                enStats.OpenWound();
                            }
                        }
                        else
                        {
                            attackTimer = 0;
                            cooldown = true;
                            runBack = false;
                        }                            
                    }
                    else
                    {
                        attackTimer = 0;
                        cooldown = true;
                        runBack = false;
                    }
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                }
            }
        }
        // Cooldown: chase or wait, turning toward the hero after a 0.4 s delay, until
        // cooldownTimer allows the next action. Unlike the modes above, this block does not check
        // agr or dmgTaken.
        if (cooldown && oneDead == false && stun == false)
        {
            GetComponent<Animator>().SetFloat("RunType", 0);
            if (rotateReady == true)
            {
                rotateTimer += Time.deltaTime;
                if (rotateTimer > 0.4f)
                {
                    rotateReady = false;
                    if (rangeToHero > 0)
                    {
                        transform.rotation = Quaternion.Euler(0, 0, 0);
                        rotateLeft = false;
                    }
                    if (rangeToHero < 0)
                    {
                        transform.rotation = Quaternion.Euler(0, 180, 0);
                        rotateLeft = true;
                    }
                    rotateTimer = 0;
                }
            }
            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
            heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;
            if (rangeToHero > 0 && rotateLeft == true && rotateReady == false)
            {
                rotateReady = true;
            }
            if (rangeToHero < 0 && rotateLeft == false && rotateReady == false)
            {
                rotateReady = true;
            }
            cooldownTimer += Time.deltaTime;
            // These animation states mirror FixedUpdate's movement test: Run when more than 6
            // units away in x, or within 6 while heightToHero is below -1 or above 4, otherwise
            // Idle; Jump whenever airborne.
            if (enStats.earth == false)
            {
                if (rangeToHero < -6 || rangeToHero > 6)
                {
                    if (OnGround)
                    {
                        GetComponent<Animator>().SetBool("Run", true);
                        GetComponent<Animator>().SetBool("Idle", false);
                        GetComponent<Animator>().SetBool("Jump", false);
                    }
                    if (OnGround == false)
                    {
                        GetComponent<Animator>().SetBool("Run", false);
                        GetComponent<Animator>().SetBool("Idle", false);
                        GetComponent<Animator>().SetBool("Jump", true);
                    }
                }
                if (rangeToHero >= -6 && rangeToHero <= 6)
                {
                    if (OnGround)
                    {
                        if (heightToHero < -1 || heightToHero > 4)
                        {
                            GetComponent<Animator>().SetBool("Run", true);
                            GetComponent<Animator>().SetBool("Idle", false);
                            GetComponent<Animator>().SetBool("Jump", false);
                        }
                        else
                        {
                            GetComponent<Animator>().SetBool("Idle", true);
                            GetComponent<Animator>().SetBool("Run", false);
                            GetComponent<Animator>().SetBool("Jump", false);
                        }
                    }
                    if (OnGround == false)
                    {
                        GetComponent<Animator>().SetBool("Idle", false);
                        GetComponent<Animator>().SetBool("Run", false);
                        GetComponent<Animator>().SetBool("Jump", true);
                    }

                }
            }
            else
            {
                // With enStats.earth set, FixedUpdate holds the mage in place, so only Idle or
                // Jump is shown.
                if (OnGround)
                {
                    GetComponent<Animator>().SetBool("Idle", true);
                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("Jump", false);
                }
                else
                {
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("Jump", true);
                }
            }
            // Near action: within 15 units in x, heightToHero between -17 and 4 exclusive,
            // grounded, lightning off and cooldown elapsed. Random.Range(1, 5) gives attack_1,
            // attack_2, attack_3 and runBack a one-in-four chance each; afterwards the mage faces
            // the hero, rolls a new cooldown length and leaves cooldown.
            if (rangeToHero >= -15 && rangeToHero <= 15 && enStats.lightning == false && cooldownTimer >= cooldownDuration && heightToHero > -17 && heightToHero < 4 && OnGround)
            {
                int actionChance = Random.Range(1, 5);
                if (actionChance == 1)
                {
                    attack_1 = true;
                    enStats.OpenWound();
                }
                if (actionChance == 2)
                {
                    attack_2 = true;
                    enStats.hero.GetComponent<HeroController>().play(attack_2_rdy);
                    enStats.OpenWound();
                }
                if (actionChance == 3)
                {
                    attack_3 = true;
                    enStats.OpenWound();

                }
                if (actionChance == 4)
                {
                    //ПОБЕГ
                    runBack = true;
                }
                rot();
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                cooldown = false;
                cooldownTimer = 0;
                GetComponent<Animator>().SetBool("Run", false);
                GetComponent<Animator>().SetBool("Idle", false);
                GetComponent<Animator>().SetBool("Jump", false);
            }
            // Far action: for 15 < |rangeToHero| <= 52 the wait is 1.5 times longer, e.g. 2 s
            // becomes 3 s, and the height window narrows to -2 to 4; the three attacks are equally
            // likely. This band never overlaps the near one, so at most one choice fires per
            // frame, and no action is chosen beyond 52 units.
            if (((rangeToHero >= -52 && rangeToHero < -15) || (rangeToHero <= 52 && rangeToHero > 15)) && enStats.lightning == false)
            {
                if (cooldownTimer >= cooldownDuration * 1.5 && heightToHero > -2 && heightToHero < 4 && OnGround)
                {
                    int actionChance = Random.Range(1, 4);
                    if (actionChance == 1)
                    {
                        attack_1 = true;
                    }
                    if (actionChance == 2)
                    {
                        attack_2 = true;
                        enStats.hero.GetComponent<HeroController>().play(attack_2_rdy);
                    }
                    if (actionChance == 3)
                    {
                        attack_3 = true;
                    }
                    enStats.OpenWound();
                    rot();
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                    cooldown = false;
                    cooldownTimer = 0;
                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Jump", false);
                }
            }
        }
    }
    /// <summary>
    /// Moves by setting transform.position along transform.right, which points toward -x when
    /// rotated 180 degrees, so the cooldown chase heads where the mage faces and runBack, using
    /// -speed, heads the other way. Example: speed 10 at a 0.02 s step moves 0.2 units. Rigidbody
    /// velocity is not used for this movement.
    /// </summary>
    void FixedUpdate()
    {
        if (oneDead == false && cooldown && stun == false && dmgTaken == false && enStats.earth == false)
        {
            // Same distance test as the cooldown animation: chase beyond 6 units, or within 6 only
            // when the height gap is outside -1 to 4.
            if (rangeToHero < -6 || rangeToHero > 6)
            {
                transform.position += transform.right * speed * Time.fixedDeltaTime;
            }
            if (rangeToHero >= -6 && rangeToHero <= 6)
            {
                if (heightToHero < -1 || heightToHero > 4)
                {
                    transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
            }
        }
        if (oneDead == false && runBack && stun == false && dmgTaken == false && enStats.earth == false)
        {
            transform.position += transform.right * -speed * Time.fixedDeltaTime;
        }
    }
    /// <summary>
    /// Death handling, run once from Update: records the kill under enStats.enemyKey in
    /// PlayerPrefs, notifies an assigned fight zone, plays sounds, clears animator flags, credits
    /// kills and experience, and may drop a trophy.
    /// </summary>
    void dead()
    {
        PlayerPrefs.SetInt(enStats.enemyKey, 1);
        if (fightZone != null) { fightZone.GetComponent<FightZone>().enemyDead(); }
        agr = false;
        enStats.hero.GetComponent<HeroController>().play(deadSound);
        enStats.hero.GetComponent<HeroController>().play(enStats.hero.GetComponent<HeroController>().Blood);
        GetComponent<Animator>().SetBool("Idle", false);
        GetComponent<Animator>().SetBool("Run", false);
        GetComponent<Animator>().SetFloat("RunType", 0);
        GetComponent<Animator>().SetBool("Attack_1", false);
        GetComponent<Animator>().SetBool("Attack_2", false);
        GetComponent<Animator>().SetBool("Attack_3", false);
        GetComponent<Animator>().SetBool("Jump", false);
        GetComponent<Animator>().SetBool("BackJump", false);
        GetComponent<Animator>().SetBool("DmgTaken", false);
        enStats.hero.GetComponent<HeroStats>().kills += 1;
        enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true;
        enStats.bestiaryButton.interactable = true;
        // Russian, Ukrainian and Belarusian system languages get stateText; every other language
        // gets EngStateText. The trophy labels below use the same rule.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
        }
        else
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
        }
        enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp);
        // Random.Range(0, 101) yields 0 to 100, and the drop happens when chanceToDrop is at least
        // the roll, so 30 gives 31 winning rolls out of 101, 100 always drops, and 0 still drops
        // on a roll of 0.
        int dropTrophyChance = Random.Range(0, 101);
        if (chanceToDrop >= dropTrophyChance)
        {
            // Each trophy is equally likely; it spawns 4 units above the body under the room's
            // parent, and its bestiary entry is unlocked.
            int whatTrophyYouGet = Random.Range(0, 2);
            if (whatTrophyYouGet == 0)
            {
                GameObject trophyDrop = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophyDrop.GetComponent<GetEquip>().itemScript = trophyScript_1;
                enStats.trophyText_1.GetComponent<EnemyBestiary>().IsOpen = true;
                if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
                {
                    enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary>().stateText;
                }
                else
                {
                    enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary>().EngStateText;
                }
            }
            if (whatTrophyYouGet == 1)
            {
                GameObject trophyDrop = Instantiate(trophyObject_2, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophyDrop.GetComponent<GetEquip>().itemScript = trophyScript_2;
                enStats.trophyText_2.GetComponent<EnemyBestiary>().IsOpen = true;
                if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
                {
                    enStats.trophyText_2.text = enStats.trophyText_2.GetComponent<EnemyBestiary>().stateText;
                }
                else
                {
                    enStats.trophyText_2.text = enStats.trophyText_2.GetComponent<EnemyBestiary>().EngStateText;
                }
            }
        }
        // oneDead is set last; the Update guard checks it before calling dead again.
        GetComponent<Animator>().SetBool("Dead", true);
        oneDead = true;
    }
    /// <summary>
    /// Starts the fight once; further calls do nothing while agr stays true. The mage enters
    /// cooldown facing the hero.
    /// </summary>
    public void AGR()
    {
        if (agr == false)
        {
            agr = true;
            cooldown = true;
            rot();
        }
    }
    /// <summary>
    /// Faces the hero at once: y rotation 0 when it is to the right, 180 when to the left; equal x
    /// keeps the current facing. Does nothing after death.
    /// </summary>
    void rot()
    {
        if (oneDead == false)
        {
            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
            if (rangeToHero > 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
                rotateLeft = false;
            }
            if (rangeToHero < 0)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
                rotateLeft = true;
            }
        }
    }
    /// <summary>
    /// Starts a back jump: faces the hero, then launches away from it at (-48, 22) or (48, 22);
    /// with the hero at equal x no velocity is set. Zeroes attackTimer and at_1 because the jump
    /// block uses them to detect landing.
    /// </summary>
    void JUMP()
    {
        rot();
        rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
        if (rangeToHero > 0)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-48, 22);
        }
        if (rangeToHero < 0)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(48, 22);
        }
        at_1 = false;
        attackTimer = 0;
        GetComponent<Animator>().SetBool("BackJump", true);
        GetComponent<Animator>().SetBool("Idle", false);
        enStats.hero.GetComponent<HeroController>().play(jumpSound);
        jump = true;
    }
    /// <summary>
    /// Two independent rolls from 0 to 99: the hit lands when percent is at least the first and
    /// dmgChance at least the second. Example: percent 50 and dmgChance 80 succeed 51 and 81 times
    /// in 100, about 41 percent together. Ignored while dead or stunned.
    /// </summary>
    public void DMG(int percent)
    {
        int ChanceToHit = Random.Range(0, 100);
        int ChanceToDmg = Random.Range(0, 100);
        if (percent >= ChanceToHit && dmgChance >= ChanceToDmg && enStats.health > 0 && enStats.stun == false)
        {
            // Pushes the mage away from the hero by dmgTakenPush, then cancels every mode.
            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
            if (rangeToHero > 0)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-dmgTakenPush, 0);
            }
            if (rangeToHero < 0)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(dmgTakenPush, 0);
            }
            enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetFloat("RunType", 0);
            GetComponent<Animator>().SetBool("Attack_1", false);
            GetComponent<Animator>().SetBool("Attack_2", false);
            GetComponent<Animator>().SetBool("Attack_3", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("BackJump", false);
            GetComponent<Animator>().SetBool("DmgTaken", true);
            GetComponent<Animator>().SetFloat("dType", 0);
            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            jump = false;
            at_1 = false;
            at_2 = false;
            attackTimer = 0;
            runBack = false;
            cooldown = false;
            // Head start for the cooldown after the stagger: with cooldownDuration 3 the timer
            // starts at 1.2. The recovery in Update re-rolls cooldownDuration but keeps this timer
            // value.
            cooldownTimer = cooldownDuration / 2.5f;
            dmgTaken = true;
        }
    }
    /// <summary>
    /// Re-reads the room reference the same way Start does, so later fireballs and trophies are
    /// parented under the current room.
    /// </summary>
    public void roomUpdate()
    {
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    }
}
