/*
 * Runs a swamp enemy's fight as a timer-driven state machine in Update. A cooldown state walks
 * toward the hero, then picks one of three attacks or a retreat. Each attack advances on
 * attackTimer thresholds and ends back in cooldown. A hit from DMG or a stun from EnemyStats
 * cancels the current action and leads to a counterattack or a back jump. The states share boolean
 * flags (attack_1/2/3, backJump, runBack, cooldown, dmgTaken, stun), and FixedUpdate moves the
 * body using the rangeToHero and heightToHero that Update last wrote. SwampGuardGround sets
 * OnGround, and the public attack and sound methods are not called within this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwampGuardCont : MonoBehaviour
{
    /// <summary>
    /// Set once by AGR and cleared by dead; while false, none of the attack, back-jump or retreat
    /// branches in Update run.
    /// </summary>
    public bool agr;
    public float speed;
    public float startSpeed;
    /// <summary>
    /// Hero x minus this x, so a positive value means the hero is to the right; it is rewritten in
    /// many places before facing or range decisions.
    /// </summary>
    public float rangeToHero;
    public float heightToHero;
    /// <summary>
    /// Set when the hero has crossed to the side this enemy is not facing; the turn happens only
    /// after rotateTimer passes 0.2 s (retreat) or 0.4 s (cooldown), so it lags behind the hero.
    /// </summary>
    private bool rotateReady;
    private float rotateTimer;
    public bool rotateLeft;
    private float attackTimer;
    /// <summary>
    /// Only one attack flag is meant to be active at a time, and each attack branch clears its own
    /// flag and sets cooldown when its timeline ends.
    /// </summary>
    public bool attack_1;
    public bool attack_2;
    public GameObject cloud;
    public Transform cloudSpawn;
    public bool attack_3;
    /// <summary>
    /// Per-attack step latches: in attack_1, at_1 stops the lunge velocity, at_2 marks the downward
    /// smash set by attack_1_down, and at_3 makes the whoosh play once.
    /// </summary>
    private bool at_1;
    private bool at_2;
    private bool at_3;
    public bool runBack;
    /// <summary>
    /// Rolled from 0.5 to 1.2 seconds on the first frame of a retreat, while attackTimer is still
    /// zero.
    /// </summary>
    private float runBackDuration;
    public bool backJump;
    public bool OnGround;
    /// <summary>
    /// Counts time spent in cooldown; an attack can start only once it reaches cooldownDuration,
    /// which is re-rolled between the min and max after most actions.
    /// </summary>
    private float cooldownTimer;
    private float cooldownDuration;
    public float MinCooldownDuration;
    public float MaxCooldownDuration;
    public bool cooldown;
    private bool stun;
    private bool dmgTaken;
    private float dmgTakenTimer;
    /// <summary>
    /// Length in seconds of the hit reaction before the follow-up choice is made.
    /// </summary>
    public float dmgTakenDuration;
    public float dmgTakenPush;
    /// <summary>
    /// Percent from 0 to 100 compared in DMG against a roll of 0 to 99, so 100 always lets a hit
    /// through and 0 lets one through only on a roll of 0.
    /// </summary>
    public float dmgChance;

    public GameObject trophyObject_1;
    public GameObject trophyObject_2;
    public GameObject trophyScript_1;
    public GameObject trophyScript_2;
    /// <summary>
    /// Compared in dead against a roll of 0 to 100, so a value of 30 drops a trophy on 31 of 101
    /// outcomes.
    /// </summary>
    public int chanceToDrop;
    private EnemyStats enStats;
    /// <summary>
    /// Parent for spawned trophies and poison clouds comes from this object's parent; it is
    /// refreshed by roomUpdate.
    /// </summary>
    private GameObject room;
    private bool oneDead;

    public GameObject fightZone;

    [Header("ЗВУКИ")]
    public AudioClip attack_1_whoosh;
    public AudioClip attack_1_downSound;
    public AudioClip attack_1_smash;
    public AudioClip attack_2_sound;
    public AudioClip attack_2_rdy;
    public AudioClip backJumpSound;
    public AudioClip ScrewSound;
    public AudioClip dmgTakenSound;
    public AudioClip deadSound;

    /// <summary>
    /// Stays false for the first 0.2 s after start, so SwampGuardGround skips the splash when the
    /// body is already inside swamp water on entry.
    /// </summary>
    public bool startWatSplash;
    private float wtimer;

    void Start()
    {
        enStats = GetComponent<EnemyStats>();

        // Reads the room through the hero's nextRoomObjects, so the hero must already be linked in
        // EnemyStats before Start runs.
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;

        startSpeed = speed;

        // Difficulty 1 lengthens both cooldown bounds by 30% (2 s becomes 2.6 s). Difficulty 3
        // halves them and cuts dmgChance to 80% of its value (50 becomes 40), so hits interrupt
        // this enemy less often.
        if (PlayerPrefs.GetInt("Diff") == 1)
        {
            MinCooldownDuration = (MinCooldownDuration / 100) * 130;
            MaxCooldownDuration = (MaxCooldownDuration / 100) * 130;
        }
        if (PlayerPrefs.GetInt("Diff") == 3)
        {
            MinCooldownDuration = (MinCooldownDuration / 100) * 50;
            MaxCooldownDuration = (MaxCooldownDuration / 100) * 50;
            dmgChance = (dmgChance / 100) * 80;
        }

        // The first cooldown length is rolled here, after the difficulty scaling, so it already
        // uses the scaled bounds.
        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
    }

    void Update()
    {
        if (!startWatSplash)
        {
            wtimer += Time.deltaTime;
            if (wtimer >= 0.2)
            {
                startWatSplash = true;
            }
        }

        // oneDead makes dead run only once, even though health stays at or below zero on later
        // frames.
        if (enStats.health <= 0 && !oneDead)
        {
            dead();
        }

        // The local stun flag latches the start of a stun from EnemyStats, so the sound and the
        // stop of horizontal motion happen once per stun.
        if (enStats.stun && !stun)
        {
            enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
            if (OnGround)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
            stun = true;
        }

        // Hit-reaction timer; when it expires the enemy either counterattacks or jumps back,
        // depending on distance, ground contact and the lightning flag.
        if (dmgTaken && !oneDead)
        {
            dmgTakenTimer += Time.deltaTime;

            if (dmgTakenTimer >= dmgTakenDuration)
            {
                dmgTakenTimer = 0;
                dmgTaken = false;
                GetComponent<Animator>().SetBool("DmgTaken", false);
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);

                rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;

                // The counterattack range here is 23 units, tighter than the 25 used from
                // cooldown; out of range, in the air or with lightning set, it always jumps back.
                if (rangeToHero >= -23 && rangeToHero <= 23 && OnGround && !enStats.lightning)
                {
                    // Random.Range with ints excludes the maximum, so pos is 1 to 18: 1–2
                    // attack_1, 3 attack_2, 4–5 attack_3, and 6–18 (13 of 18) a back jump.
                    int pos = Random.Range(1, 19);

                    if (pos == 1 || pos == 2)
                    {
                        attack_1 = true;
                        enStats.OpenWound();
                    }

                    if (pos == 3)
                    {
                        attack_2 = true;
                        enStats.OpenWound();
                    }
                    if (pos == 4 || pos == 5)
                    {
                        attack_3 = true;
                        enStats.OpenWound();
                    }

                    if (pos >= 6)
                    {
                        backjump();
                    }
                }
                else
                {
                    backjump();
                }
            }
        }

        // Every frame of a stun clears all action flags and timers and holds the DmgTaken pose
        // with dType 1 (DMG uses 0). Nothing else can resume until EnemyStats clears its stun.
        if (stun && !oneDead)
        {
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetFloat("RunType", 0f);
            GetComponent<Animator>().SetBool("Attack_1", false);
            GetComponent<Animator>().SetBool("Attack_2", false);
            GetComponent<Animator>().SetBool("Attack_3", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Attack_1_2", false);
            GetComponent<Animator>().SetBool("BackJump", false);
            GetComponent<Animator>().SetBool("DmgTaken", true);
            GetComponent<Animator>().SetFloat("dType", 1f);

            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            backJump = false;

            at_1 = false;
            at_2 = false;
            at_3 = false;

            attackTimer = 0;

            cooldown = false;
            cooldownTimer = 0;

            runBack = false;

            dmgTaken = false;
            dmgTakenTimer = 0;

            // The first frame after the stun ends rolls the same 1–18 table as the hit recovery,
            // but out of range it falls back to cooldown rather than jumping back.
            if (!enStats.stun)
            {
                GetComponent<Animator>().SetBool("DmgTaken", false);
                stun = false;
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);

                rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;

                if (rangeToHero >= -23 && rangeToHero <= 23 && OnGround && !enStats.lightning)
                {
                    int pos = Random.Range(1, 19);

                    if (pos == 1 || pos == 2)
                    {
                        attack_1 = true;
                        enStats.OpenWound();
                    }

                    if (pos == 3)
                    {
                        attack_2 = true;
                        enStats.OpenWound();
                    }
                    if (pos == 4 || pos == 5)
                    {
                        attack_3 = true;
                        enStats.OpenWound();
                    }

                    if (pos >= 6)
                    {
                        backjump();
                    }
                }
                else
                {
                    cooldown = true;
                }
            }
        }

        // Action timelines run only while aggressive and not reacting to damage. Each one shares
        // attackTimer, so the branch that starts an action must leave the timer at zero.
        if (agr && !oneDead && !stun && !dmgTaken)
        {
            if (attack_1)
            {
                // The timer only runs up to about 1 s on its own here; after at_2 it is advanced
                // by the grounded block below instead.
                if (!at_2 && attackTimer <= 1f)
                {
                    attackTimer += Time.deltaTime;
                }

                // Animator flags are set again every frame during 0.1–0.5 s rather than once.
                if (attackTimer >= 0.1 && attackTimer <= 0.5f)
                {
                    GetComponent<Animator>().SetBool("Attack_1", true);
                    GetComponent<Animator>().SetBool("Idle", false);
                }

                // Lunge timeline: from 0.7 s a flat 77-unit push in the facing direction, from
                // 0.84 s a 51/37 forward hop, and from 0.95 s at_1 stops rewriting velocity so
                // physics takes over.
                if (attackTimer >= 0.7 && !at_1)
                {
                    if (!rotateLeft)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(77f, 0f);
                    }
                    else
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(-77f, 0f);
                    }
                }

                if (attackTimer >= 0.84 && !at_1)
                {
                    if (!rotateLeft)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(51f, 37f);
                    }
                    else
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(-51f, 37f);
                    }
                }

                if (attackTimer >= 0.84 && !at_3)
                {
                    enStats.hero.GetComponent<HeroController>().play(attack_1_whoosh);
                    at_3 = true;
                }

                if (attackTimer >= 0.95 && !at_1)
                {
                    at_1 = true;
                }

                // attack_1_down sets attackTimer to 3 and at_2, so after landing the enemy stands
                // in the smash pose. It goes idle at 3.8 and ends at 4, about one grounded second
                // later. Velocity is zeroed each frame to stop sliding.
                if (at_2 && OnGround)
                {
                    attackTimer += Time.deltaTime;

                    GetComponent<Animator>().SetBool("Attack_1", false);
                    GetComponent<Animator>().SetBool("Attack_1_2", true);

                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                }
                if (attackTimer >= 3.8 && at_2 && OnGround)
                {
                    GetComponent<Animator>().SetBool("Attack_1_2", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 4f && at_2 && OnGround)
                {
                    attackTimer = 0;
                    attack_1 = false;
                    at_2 = false;
                    at_1 = false;
                    at_3 = false;
                    cooldown = true;
                    rot();
                }
            }

            // attack_2 has no movement here; its effects come from the public sound and cloud
            // methods. It ends at 2.4 s after an idle pose from 2.2 s.
            if (attack_2)
            {
                attackTimer += Time.deltaTime;

                if (attackTimer >= 0.1f && attackTimer <= 0.5f)
                {
                    GetComponent<Animator>().SetBool("Attack_2", true);
                    GetComponent<Animator>().SetBool("Idle", false);
                }
                if (attackTimer >= 2.2f)
                {
                    GetComponent<Animator>().SetBool("Attack_2", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }

                if (attackTimer >= 2.4f)
                {
                    attackTimer = 0;
                    attack_2 = false;
                    at_2 = false;
                    at_1 = false;
                    cooldown = true;
                    rot();
                }
            }

            // attack_3 ends at 2.95 s; its dashes come from attack_3_1 and attack_3_2 setting
            // velocity.
            if (attack_3)
            {
                attackTimer += Time.deltaTime;

                if (attackTimer >= 0.1f && attackTimer <= 0.5f)
                {
                    GetComponent<Animator>().SetBool("Attack_3", true);
                    GetComponent<Animator>().SetBool("Idle", false);
                }
                if (attackTimer >= 2.75f)
                {
                    GetComponent<Animator>().SetBool("Attack_3", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }

                if (attackTimer >= 2.95f)
                {
                    attackTimer = 0;
                    attack_3 = false;
                    at_2 = false;
                    at_1 = false;
                    cooldown = true;
                    rot();
                }
            }

            // The back jump ends on the first grounded frame after 0.15 s, which keeps the jump
            // from ending before the body leaves the ground.
            if (backJump)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.15 && OnGround)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    attackTimer = 0;
                    GetComponent<Animator>().SetBool("BackJump", false);
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                    backJump = false;
                    cooldown = true;
                }
            }

            if (runBack)
            {
                // attackTimer is zero only on the first frame of a retreat, so the duration is
                // rolled once per retreat.
                if (attackTimer <= 0)
                {
                    runBackDuration = Random.Range(0.5f, 1.2f);
                }

                // While the earth flag is set the retreat shows Idle instead of Run, and
                // FixedUpdate does not move the body.
                if (!enStats.earth)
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
                }
                else
                {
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

                GetComponent<Animator>().SetFloat("RunType", 1f);

                // Turns toward the hero only after 0.2 s of the hero being on the other side; a
                // rangeToHero of exactly 0 leaves facing unchanged.
                if (rotateReady)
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

                if (rangeToHero > 0 && rotateLeft && !rotateReady)
                {
                    rotateReady = true;
                }
                if (rangeToHero < 0 && !rotateLeft && !rotateReady)
                {
                    rotateReady = true;
                }

                // At the end of the retreat, its outcome uses the same range and height window as
                // the cooldown check further down.
                attackTimer += Time.deltaTime;

                // When the retreat ends, Random.Range(1, 6) gives 1 to 5 with no runBack result,
                // so a retreat never leads straight into another retreat. With the hero beyond 25
                // units or lightning set, it goes to cooldown instead.
                if (attackTimer >= runBackDuration)
                {
                    if (OnGround && heightToHero > -2 && heightToHero < 7)
                    {
                        if (rangeToHero >= -25 && rangeToHero <= 25 && !enStats.lightning)
                        {
                            int pos = Random.Range(1, 6);

                            if (pos == 1 || pos == 2)
                            {
                                attack_1 = true;
                                enStats.OpenWound();
                            }
                            if (pos == 3)
                            {
                                attack_2 = true;
                                enStats.OpenWound();
                            }
                            if (pos == 4 || pos == 5)
                            {
                                attack_3 = true;
                                enStats.OpenWound();
                            }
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

                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Jump", false);
                    attackTimer = 0;
                    runBack = false;
                    rot();
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                }
            }
        }


        // Cooldown is the approach-and-wait state, also the fallback after most actions. It is
        // skipped during stun but not during dmgTaken, since DMG clears cooldown itself.
        if (cooldown && !oneDead && !stun)
        {
            GetComponent<Animator>().SetFloat("RunType", 0f);

            // Same delayed turn as in the retreat, but it waits 0.4 s.
            if (rotateReady)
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

            if (rangeToHero > 0 && rotateLeft && !rotateReady)
            {
                rotateReady = true;
            }
            if (rangeToHero < 0 && !rotateLeft && !rotateReady)
            {
                rotateReady = true;
            }

            // cooldownTimer can start above zero here, because DMG seeds it with a share of the
            // cooldown length.
            cooldownTimer += Time.deltaTime;

            if (!enStats.earth)
            {
                // Beyond 9 units horizontally it shows Run, matching FixedUpdate moving the body
                // forward at that distance.
                if (rangeToHero < -9 || rangeToHero > 9)
                {
                    if (OnGround)
                    {
                        GetComponent<Animator>().SetBool("Run", true);
                        GetComponent<Animator>().SetBool("Idle", false);
                        GetComponent<Animator>().SetBool("Jump", false);
                    }
                    if (!OnGround)
                    {
                        GetComponent<Animator>().SetBool("Run", false);
                        GetComponent<Animator>().SetBool("Idle", false);
                        GetComponent<Animator>().SetBool("Jump", true);
                    }
                }
                if (rangeToHero >= -9 && rangeToHero <= 9)
                {
                    if (OnGround)
                    {
                        // Within 9 units the Run pose depends on a height outside −1 to 4, while
                        // FixedUpdate moves only when the height is outside −2 to 7.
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
                    if (!OnGround)
                    {
                        GetComponent<Animator>().SetBool("Idle", false);
                        GetComponent<Animator>().SetBool("Run", false);
                        GetComponent<Animator>().SetBool("Jump", true);
                    }
                }
            }
            else
            {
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


            // All conditions must hold on the same frame. Until they do, the enemy keeps
            // approaching and the timer keeps growing past cooldownDuration, so an attack starts
            // on the first frame it becomes possible.
            if (rangeToHero >= -25 && rangeToHero <= 25 && !enStats.lightning && cooldownTimer >= cooldownDuration && heightToHero > -2 && heightToHero < 7 && OnGround)
            {
                // pos is 1 to 6: attack_1 and attack_3 each get 2 in 6, attack_2 and a retreat 1
                // in 6.
                int pos = Random.Range(1, 7);

                if (pos == 1 || pos == 2)
                {
                    attack_1 = true;
                    enStats.OpenWound();
                }
                if (pos == 3)
                {
                    attack_2 = true;
                    enStats.OpenWound();
                }
                if (pos == 4 || pos == 5)
                {
                    attack_3 = true;
                    enStats.OpenWound();
                }
                if (pos == 6)
                {
                    runBack = true;
                }
                // Faces the hero at the moment of choosing, so lunges and dashes go toward them.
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


    void FixedUpdate()
    {
        if (!oneDead)
        {
            //бег к персу вперед

            if (cooldown && !stun && !dmgTaken && !enStats.earth)
            {
                // transform.right flips with the 180° Y rotation from rot, so moving along it
                // always heads the way the enemy faces, which is toward the hero once turned.
                if (rangeToHero < -9 || rangeToHero > 9)
                {
                    transform.position = transform.position + transform.right * speed * Time.fixedDeltaTime;
                }
                if (rangeToHero >= -9 && rangeToHero <= 9)
                {
                    if (heightToHero < -2 || heightToHero > 7)
                    {
                        transform.position = transform.position + transform.right * speed * Time.fixedDeltaTime;
                    }
                }
            }

            //бег от перса назад
            if (runBack && !stun && !dmgTaken && !enStats.earth)
            {
                // Retreat moves backward at speed divided by 1.4, so a speed of 14 gives 10 units
                // per second.
                transform.position = transform.position + transform.right * (-speed / 1.4f) * Time.fixedDeltaTime;
            }
        }
    }

    /// <summary>
    /// Sets the enemy's PlayerPrefs key and notifies the fight zone before the rewards, so the kill
    /// is recorded even though nothing clears it here. oneDead is set last, and the checks on it in
    /// Update and FixedUpdate stop all further behaviour.
    /// </summary>
    void dead()
    {
        PlayerPrefs.SetInt(enStats.enemyKey, 1);

        if (fightZone != null)
        {
            fightZone.GetComponent<FightZone>().enemyDead();
        }

        agr = false;
        enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
        enStats.hero.GetComponent<HeroController>().play(enStats.hero.GetComponent<HeroController>().PunchDamage);
        GetComponent<Animator>().SetBool("Idle", false);
        GetComponent<Animator>().SetBool("Run", false);
        GetComponent<Animator>().SetFloat("RunType", 0f);
        GetComponent<Animator>().SetBool("Attack_1", false);
        GetComponent<Animator>().SetBool("Attack_2", false);
        GetComponent<Animator>().SetBool("Attack_3", false);
        GetComponent<Animator>().SetBool("Jump", false);
        GetComponent<Animator>().SetBool("DmgTaken", false);

        enStats.hero.GetComponent<HeroStats>().kills++;

        // Opens the bestiary entry and picks its text by system language: Russian, Ukrainian and
        // Belarusian use stateText, others EngStateText.
        enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true;
        enStats.bestiaryButton.interactable = true;
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
        }
        else
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
        }

        enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp);

        // Random.Range(0, 101) gives 0 to 100; if the drop passes, Random.Range(0, 2) picks one of
        // the two trophies with equal odds.
        int dropChance = Random.Range(0, 101);
        if (chanceToDrop >= dropChance)
        {
            int box = Random.Range(0, 2);
            if (box == 0)
            {
                // The trophy spawns 4 units above the body, parented like the poison cloud, and is
                // given its item script before being shown as discovered.
                GameObject trophy = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4f), Quaternion.identity, room.transform.parent);
                trophy.GetComponent<GetEquip>().itemScript = trophyScript_1;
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

            if (box == 1)
            {
                GameObject trophy = Instantiate(trophyObject_2, new Vector2(transform.position.x, transform.position.y + 4f), Quaternion.identity, room.transform.parent);
                trophy.GetComponent<GetEquip>().itemScript = trophyScript_2;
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

        GetComponent<Animator>().SetBool("Dead", true);
        oneDead = true;
    }

    /// <summary>
    /// Works only on the first call: it starts in cooldown, so the enemy begins approaching at
    /// once, and faces the hero.
    /// </summary>
    public void AGR()
    {
        if (!agr)
        {
            agr = true;
            cooldown = true;
            rot();
        }
    }

    /// <summary>
    /// Turns immediately to face the hero and sets rotateLeft to match; it does nothing once dead
    /// or when the hero is at exactly the same x.
    /// </summary>
    void rot()
    {
        if (!oneDead)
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
    /// Both rolls are ints from 0 to 99. The hit lands only if percent is at least the first and
    /// dmgChance at least the second. For example, percent 50 and dmgChance 80 pass with 51/100 ×
    /// 81/100 ≈ 41%.
    /// </summary>
    public void DMG(int percent)
    {
        float ch = Random.Range(0, 100);
        float dmgCh = Random.Range(0, 100);

        if (percent >= ch && dmgChance >= dmgCh && enStats.health > 0 && !enStats.stun)
        {
            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;

            // Pushes away from the hero: with the hero to the right, velocity is −dmgTakenPush.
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
            GetComponent<Animator>().SetFloat("RunType", 0f);
            GetComponent<Animator>().SetBool("Attack_1", false);
            GetComponent<Animator>().SetBool("Attack_2", false);
            GetComponent<Animator>().SetBool("Attack_3", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Attack_1_2", false);
            GetComponent<Animator>().SetBool("BackJump", false);
            GetComponent<Animator>().SetBool("DmgTaken", true);
            GetComponent<Animator>().SetFloat("dType", 0f);

            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            backJump = false;

            at_1 = false;
            at_2 = false;
            at_3 = false;

            attackTimer = 0;

            runBack = false;

            cooldown = false;
            // Seeds the next cooldown with 40% of the current duration, for example 1.2 s of a 3 s
            // cooldown. Stun recovery resets this to zero, and the hit recovery keeps it.
            cooldownTimer = cooldownDuration / 2.5f;

            dmgTaken = true;


        }
    }

    /// <summary>
    /// Jumps away from the hero after facing them: facing right gives velocity (−58, 23). With
    /// earth set, it stays in place and returns to cooldown.
    /// </summary>
    void backjump()
    {
        if (!enStats.earth)
        {
            rot();
            if (!rotateLeft)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-58f, 23f);
            }
            if (rotateLeft)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(58f, 23f);
            }
            attackTimer = 0;
            enStats.hero.GetComponent<HeroController>().play(backJumpSound);
            backJump = true;

            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("BackJump", true);

            cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
        }

        else
        {
            cooldown = true;
        }
    }

    /// <summary>
    /// Switches attack_1 to its smash: a fast downward push, with attackTimer jumped to 3 so the
    /// grounded end of the timeline (3.8 and 4 s) follows.
    /// </summary>
    public void attack_1_down()
    {
        if (!rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(18f, -85f);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-18f, -85f);
        }
        enStats.hero.GetComponent<HeroController>().play(attack_1_downSound);
        attackTimer = 3f;
        at_2 = true;
    }

    public void attack_1_2_sound()
    {
        enStats.hero.GetComponent<HeroController>().play(attack_1_smash);

    }

    /// <summary>
    /// First dash of attack_3, at 47 units in the facing direction.
    /// </summary>
    public void attack_3_1()
    {
        if (!rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(47f, 0f);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-47f, 0f);
        }
        enStats.hero.GetComponent<HeroController>().play(attack_1_whoosh);
    }

    /// <summary>
    /// Second, slower dash of attack_3, at 33 units.
    /// </summary>
    public void attack_3_2()
    {
        if (!rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(33f, 0f);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-33f, 0f);
        }
        enStats.hero.GetComponent<HeroController>().play(attack_1_whoosh);
    }

    public void attack_2_rdySound()
    {
        enStats.hero.GetComponent<HeroController>().play(attack_2_rdy);
    }
    public void attack_2_Sound()
    {
        enStats.hero.GetComponent<HeroController>().play(attack_2_sound);
    }
    /// <summary>
    /// Spawns the poison cloud at cloudSpawn, under the same parent as the trophies, and gives it
    /// the hero reference for its damage.
    /// </summary>
    public void InstPoisCloud()
    {
        GameObject pCloud = Instantiate(cloud, cloudSpawn.position, Quaternion.identity, room.transform.parent);
        pCloud.GetComponent<EnemyDamage>().hero = enStats.hero;
    }
    public void DEADSOUND()
    {
        enStats.hero.GetComponent<HeroController>().play(deadSound);
    }
    public void SCREWSound()
    {
        enStats.hero.GetComponent<HeroController>().play(ScrewSound);
    }

    /// <summary>
    /// Refreshes the parent used for spawns from the hero's current next-room link.
    /// </summary>
    public void roomUpdate()
    {
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    }
}
