/*
 * Drives one melee enemy as a per-frame state machine: Update handles death, stun and hit-stagger
 * first, then runs whichever of three timed attacks, the back-off run or the approach-and-wait
 * cooldown is flagged. FixedUpdate moves the body for the cooldown and back-off states. The flags
 * attack_1/2/3, runBack and cooldown hand control to one another, and attackTimer is shared by
 * every attack and the back-off, so each hand-over resets it to 0. rangeToHero and heightToHero
 * are cached here for FixedUpdate and the turning logic. AGR starts the fight, DMG is the entry
 * point for hits, and OnGround is fed in from a separate trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class CitizenCont : MonoBehaviour
{
    /// <summary>
    /// Set only through AGR and cleared in dead; the Fight region runs attacks and the back-off
    /// only while it is true.
    /// </summary>
    public bool agr;
    /// <summary>
    /// rangeToHero and heightToHero are the hero's position minus this object's on x and y, so a
    /// positive range means the hero is to the right; startSpeed keeps speed as read in Start.
    /// </summary>
    public float speed, startSpeed, rangeToHero, heightToHero;
    /// <summary>
    /// Delayed turn: rotateReady is raised when the hero crosses to the side behind, and
    /// rotateTimer counts until the turn is applied (0.2 s while backing off, 0.4 s in cooldown).
    /// </summary>
    bool rotateReady;
    float rotateTimer;
    /// <summary>
    /// True while the object is rotated 180 degrees about Y, which also flips transform.right, so
    /// forward movement and each attack's push follow it.
    /// </summary>
    public bool rotateLeft;

    /// <summary>
    /// Time into the current attack or back-off; shared by all of them, so each must reset it to 0
    /// when it hands over.
    /// </summary>
    float attackTimer;
    public bool attack_1, attack_2, attack_3;
    /// <summary>
    /// One-shot guards inside an attack so a velocity change or sound fires on a single frame;
    /// cleared whenever an attack ends or is interrupted.
    /// </summary>
    bool at_1, at_2;
    public bool runBack;
    /// <summary>
    /// Back-off length, rolled between 0.5 and 1.2 s on its first frame.
    /// </summary>
    float runBackDuration;
    /// <summary>
    /// Written from outside by the ground trigger; most attack starts, stops and landing checks
    /// require it.
    /// </summary>
    public bool OnGround;

    /// <summary>
    /// cooldownDuration is rerolled between the min and max at each hand-over; cooldownTimer counts
    /// up toward it while cooldown is set.
    /// </summary>
    float cooldownTimer, cooldownDuration;
    public float MinCooldownDuration, MaxCooldownDuration;
    public bool cooldown;

    /// <summary>
    /// Local copy of enStats.stun, so the entry sound and stop happen once and a counter attack is
    /// chosen when the external flag clears.
    /// </summary>
    bool stun;
    /// <summary>
    /// Hit-stagger after DMG succeeds; lasts dmgTakenDuration and pauses the Fight region.
    /// </summary>
    bool dmgTaken;
    float dmgTakenTimer;
    public float dmgTakenDuration;
    public float dmgTakenPush;
    /// <summary>
    /// Percent chance, 0 to 100, that a hit staggers this enemy; see DMG.
    /// </summary>
    public float dmgChance;

    /// <summary>
    /// trophyObject_1/2 are the loot prefabs spawned in dead and trophyScript_1/2 the item objects
    /// handed to them; chanceToDrop is a percent checked against a roll of 0 to 100.
    /// </summary>
    public GameObject trophyObject_1, trophyObject_2, trophyScript_1, trophyScript_2;
    public int chanceToDrop;

    EnemyStats enStats;
    /// <summary>
    /// Read from the hero's next-room link; its parent becomes the parent of dropped loot.
    /// roomUpdate refreshes it.
    /// </summary>
    GameObject room;
    /// <summary>
    /// Set at the end of dead so death handling runs once; the state regions and rot stop acting
    /// after it.
    /// </summary>
    bool oneDead;
    public GameObject fightZone;

    [Header("ЗВУКИ")]
    public AudioClip whoosh;
    public AudioClip jumpSound;
    public AudioClip dmgTakenSound;
    public AudioClip deadSound;

    void Start()
    {
        // The hero reference must already be set on EnemyStats here, since room is read through
        // it.
        enStats = GetComponent<EnemyStats>();
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;

        startSpeed = speed;

        // Difficulty scaling: Diff 1 lengthens both waits to 130%, Diff 3 halves them and cuts
        // dmgChance to 80%; any other value, including the 0 GetInt returns for a missing key,
        // leaves them as set. Example: a min of 2 s becomes 2 / 100 * 130 = 2.6 s on Diff 1 and 1
        // s on Diff 3.
        if(PlayerPrefs.GetInt("Diff") == 1)
        {
            MinCooldownDuration = MinCooldownDuration / 100 * 130;
            MaxCooldownDuration = MaxCooldownDuration / 100 * 130;
        }
        if (PlayerPrefs.GetInt("Diff") == 3)
        {
            MinCooldownDuration = MinCooldownDuration / 100 * 50;
            MaxCooldownDuration = MaxCooldownDuration / 100 * 50;
            dmgChance = dmgChance / 100 * 80;
        }
        // Float Random.Range, so the first wait falls anywhere from min to max inclusive.
        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
    }

    void Update()
    {
        #region Dead
        // Death is checked first each frame; oneDead, set inside dead, keeps it from repeating.
        if (enStats.health <= 0 && !oneDead)
        {
            dead();
        }
        // Entering stun: only on the frame enStats.stun first turns on, play the hit sound and
        // zero the velocity if grounded; the STUN region below then holds the state.
        if (enStats.stun && !stun)
        {
            enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
            if (OnGround)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
            stun = true;
        }
        #endregion

        #region dmgTaken
        // Stagger recovery: after dmgTakenDuration the enemy strikes back with the forward
        // attack_2 when the hero is within 18 units horizontally, it is grounded and lightning is
        // off; otherwise it returns to cooldown. cooldownTimer keeps the head start DMG gave it
        // while cooldownDuration is rolled anew.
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
                if (rangeToHero >= -18 && rangeToHero <= 18 && OnGround && !enStats.lightning)
                {
                    attack_2 = true;
                    enStats.OpenWound();
                    // Face the hero before the counter, since attack_2 lunges along the facing.
                    rot();
                }
                else
                {
                    cooldown = true;
                }
            }
        }
        #endregion

        #region STUN
        // While stunned, every frame clears all attack, back-off, cooldown and stagger state and
        // holds the hit animation with dType 1, so nothing below runs or resumes mid-attack.
        if (stun && !oneDead)
        {
            
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetFloat("RunType", 0);

            GetComponent<Animator>().SetBool("Attack_1", false);
            GetComponent<Animator>().SetBool("Attack_2", false);
            GetComponent<Animator>().SetBool("Attack_3", false);
            GetComponent<Animator>().SetBool("Jump", false);

            GetComponent<Animator>().SetBool("DmgTaken", true);
            GetComponent<Animator>().SetFloat("dType", 1);

            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            at_1 = false;
            at_2 = false;
            attackTimer = 0;

            cooldown = false;
            cooldownTimer = 0;

            runBack = false;

            dmgTaken = false;
            dmgTakenTimer = 0;

            // Stun has ended, so choose a counter. With the hero on the ground band (height above
            // -2 and below 4) and within 15 units, a hero behind the facing gets attack_3 and one
            // in front gets attack_2; otherwise cooldown. Example: facing right with rangeToHero
            // -10 means the hero is behind, so attack_3. A range of exactly 0 matches neither side
            // and falls to cooldown.
            if (!enStats.stun)
            {
                GetComponent<Animator>().SetBool("DmgTaken", false);
                stun = false;
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;

                bool at = false;

                if (heightToHero > -2 && heightToHero < 4 && OnGround && !enStats.lightning)
                {
                    if (rangeToHero >= -15 && rangeToHero < 0 && !at)
                    {
                        if (!rotateLeft)
                        {
                            attack_3 = true;
                        }
                        else
                        {
                            attack_2 = true;
                        }
                        enStats.OpenWound();
                        at = true;
                    }
                    if (rangeToHero <= 15 && rangeToHero > 0 && !at)
                    {
                        if (rotateLeft)
                        {
                            attack_3 = true;
                        }
                        else
                        {
                            attack_2 = true;
                        }
                        enStats.OpenWound();
                        at = true;
                    }
                }

                if (!at)
                {
                    cooldown = true;
                }   
            }
        }
        #endregion

        #region Fight
        // Attacks and the back-off run only while aggroed and not dead, stunned or staggered;
        // since these regions follow the ones above, a state set earlier in the same frame starts
        // here at once.
        if (agr && !oneDead && !stun && !dmgTaken)
        {
            #region Attack_1
            // The jumping attack: animation flag from 0.1 to 0.5 s, leap at 0.67 s with velocity
            // 86 along the facing and 21 up, whoosh at 1 s, and a landing window from 1.30 to 1.65
            // s.
            if (attack_1)
            {
                attackTimer += Time.deltaTime;

                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_1", true);
                }
                if (attackTimer >= 0.67 && !at_2)
                {
                    if (!rotateLeft)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(86 , 21);
                    }
                    if (rotateLeft)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(-86, 21);
                    }
                    enStats.hero.GetComponent<HeroController>().play(jumpSound);
                    at_2 = true;
                }
                if (attackTimer >= 1 && !at_1)
                {
                    enStats.hero.GetComponent<HeroController>().play(whoosh);
                    at_1 = true;
                }
                // Landing window: once grounded, stop and, if the hero is on the ground band
                // within 15 units, chain into attack_3 when the hero is behind or attack_2 when in
                // front. The attack_2 and attack_3 regions come later in this Update, so the
                // chained attack starts this same frame with attackTimer back at 0.
                if (attackTimer >= 1.30 && attackTimer <= 1.65 && OnGround)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;
                    if (heightToHero > -2 && heightToHero < 4 && !enStats.lightning)
                    {
                        rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                        if (rangeToHero >= -15 && rangeToHero < 0)
                        {
                            if (!rotateLeft)
                            {
                                attack_3 = true;
                                enStats.OpenWound();
                                attackTimer = 0;
                                attack_1 = false;
                                at_2 = false;
                                at_1 = false;
                                GetComponent<Animator>().SetBool("Attack_1", false);
                            }
                            else
                            {
                                attack_2 = true;
                                attackTimer = 0;
                                attack_1 = false;
                                at_2 = false;
                                at_1 = false;
                                GetComponent<Animator>().SetBool("Attack_1", false);
                            }     
                        }
                        if (rangeToHero <= 15 && rangeToHero > 0)
                        {
                            if (rotateLeft)
                            {
                                attackTimer = 0;
                                attack_1 = false;
                                at_2 = false;
                                at_1 = false;
                                attack_3 = true;
                                enStats.OpenWound();
                                GetComponent<Animator>().SetBool("Attack_1", false);
                            }
                            else
                            {
                                attack_2 = true;
                                attackTimer = 0;
                                attack_1 = false;
                                at_2 = false;
                                at_1 = false;
                                GetComponent<Animator>().SetBool("Attack_1", false);
                            }
                        }
                    }
                }
                // No chain happened: drop to idle at 1.6 s and hand over to cooldown at 1.8 s,
                // turning to face the hero.
                if (attackTimer >= 1.6)
                {
                    GetComponent<Animator>().SetBool("Attack_1", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 1.8)
                {
                    attackTimer = 0;
                    attack_1 = false;
                    at_2 = false;
                    at_1 = false;
                    cooldown = true;
                    rot();
                }
            }
            #endregion

            #region Attack_2
            // The forward dash: lunge at 55 along the facing at 0.87 s, stop on the ground and
            // show idle from 1.25 s, end in cooldown at 1.45 s.
            if (attack_2)
            {
                attackTimer += Time.deltaTime;

                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_2", true);
                }
                if (attackTimer >= 0.87 && !at_2)
                {
                    if (!rotateLeft)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(55, 0);
                    }
                    if (rotateLeft)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(-55, 0);
                    }
                    enStats.hero.GetComponent<HeroController>().play(whoosh);
                    at_2 = true;
                }
                if (attackTimer >= 1.25)
                {
                    if (OnGround)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    }
                    GetComponent<Animator>().SetBool("Attack_2", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                // From 1.06 to 1.4 s, a hero who has slipped behind (within 15 units, on the
                // ground band) triggers attack_3 at once; Idle is cleared again because the 1.25 s
                // step above may already have set it this frame.
                if (attackTimer >= 1.06 && attackTimer <= 1.4)
                {
                    rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                    heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;

                    if (heightToHero > -2 && heightToHero < 4 && !enStats.lightning)
                    {

                        
                            if (rangeToHero >= -15 && rangeToHero < 0 && !rotateLeft)
                            {
                            attack_3 = true;
                            enStats.OpenWound();
                            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                            GetComponent<Animator>().SetBool("Idle", false);
                            attackTimer = 0;
                            attack_2 = false;
                            at_2 = false;
                            at_1 = false;
                            GetComponent<Animator>().SetBool("Attack_2", false);
                        }

                            if (rangeToHero <= 15 && rangeToHero > 0 && rotateLeft)
                            {
                            attack_3 = true;
                            enStats.OpenWound();
                            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                            GetComponent<Animator>().SetBool("Idle", false);
                            attackTimer = 0;
                            attack_2 = false;
                            at_2 = false;
                            at_1 = false;
                            GetComponent<Animator>().SetBool("Attack_2", false);
                        }
                        
                    }
                }

                // Hand over to cooldown; rot turns to the hero since the dash may have carried
                // past them.
                if (attackTimer >= 1.45)
                {
                    attackTimer = 0;
                    attack_2 = false;
                    at_2 = false;
                    at_1 = false;
                    cooldown = true;
                    rot();
                }
            }
            #endregion

            #region Attack_3
            // Strikes toward the back: at 0.78 s the velocity is 23 opposite the facing, so a
            // right-facing enemy moves left toward a hero behind it; idle from 1.3 s and cooldown
            // at 1.5 s. It never chains further.
            if (attack_3)
            {
                attackTimer += Time.deltaTime;

                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_3", true);
                }
                if (attackTimer >= 0.78 && !at_2)
                {
                    if (!rotateLeft)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(-23, 0);
                    }
                    if (rotateLeft)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(23, 0);
                    }
                    enStats.hero.GetComponent<HeroController>().play(whoosh);
                    at_2 = true;
                }
                if (attackTimer >= 1.3)
                {
                    GetComponent<Animator>().SetBool("Attack_3", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 1.5)
                {
                    attackTimer = 0;
                    attack_3 = false;
                    at_2 = false;
                    at_1 = false;
                    cooldown = true;
                    rot();
                }
            }
            #endregion

            #region RunBack
            // Back-off: FixedUpdate walks the enemy backwards while this runs, and after the
            // rolled duration it picks its next move by distance.
            if (runBack)
            {
                // attackTimer is still 0 on the first frame because every hand-over resets it, so
                // the duration is rolled once per back-off.
                if (attackTimer <= 0)
                {
                    runBackDuration = Random.Range(0.5f, 1.2f);
                }
                // While enStats.earth is set the enemy does not move (FixedUpdate checks it too),
                // so the animator shows idle or jump instead of run.
                if (!enStats.earth)
                {
                    GetComponent<Animator>().SetBool("Idle", false);

                    if (OnGround)
                    {
                        GetComponent<Animator>().SetBool("Run", true);
                        GetComponent<Animator>().SetBool("Jump", false);
                    }
                    if (!OnGround)
                    {
                        GetComponent<Animator>().SetBool("Run", false);
                        GetComponent<Animator>().SetBool("Jump", true);
                    }
                }
                else
                {
                    GetComponent<Animator>().SetBool("Run", false);

                    if (OnGround)
                    {
                        GetComponent<Animator>().SetBool("Idle", true);
                        GetComponent<Animator>().SetBool("Jump", false);
                    }
                    if (!OnGround)
                    {
                        GetComponent<Animator>().SetBool("Idle", false);
                        GetComponent<Animator>().SetBool("Jump", true);
                    }
                }

                GetComponent<Animator>().SetFloat("RunType", 1);
                // Turn toward the hero 0.2 s after they cross behind. This reads rangeToHero from
                // before the refresh below, and a range of exactly 0 only clears the pending turn.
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

                // Arm a turn only when the hero is on the side opposite the facing and no turn is
                // pending.
                if (rangeToHero > 0 && rotateLeft && !rotateReady)
                {
                    rotateReady = true;
                }
                if (rangeToHero < 0 && !rotateLeft && !rotateReady)
                {
                    rotateReady = true;
                }

                attackTimer += Time.deltaTime;
                // While lightning is set no branch is taken, so the back-off simply continues past
                // its duration.
                if (attackTimer >= runBackDuration && !enStats.lightning)
                {
                    // On the ground band, choose by horizontal distance: within 18 units the dash
                    // attack_2, over 18 up to 38 the jump attack_1, beyond 38 back to cooldown to
                    // close in. Example: rangeToHero -25 gives attack_1. Off the ground or off the
                    // band, cooldown.
                    if (OnGround && heightToHero > -2 && heightToHero < 4)
                    {
                        if (rangeToHero >= -18 && rangeToHero <= 18)
                        {
                            attack_2 = true;
                            enStats.OpenWound();
                        }
                        if (((rangeToHero >= -38 && rangeToHero < -18) || (rangeToHero <= 38 && rangeToHero > 18)))
                        {
                            attack_1 = true;
                            enStats.OpenWound();
                        }
                        if (rangeToHero < -38 || rangeToHero > 38)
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
                    // The chosen attack starts next frame, since its region already ran earlier in
                    // this Update.
                    runBack = false;
                    rot();
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                }
            }
            #endregion
        }
        #endregion

        #region Cooldown
        // Approach-and-wait between attacks: turns toward the hero with a 0.4 s delay, shows run
        // or idle to match what FixedUpdate does, and starts an attack once cooldownTimer passes
        // the wait.
        if (cooldown && !oneDead && !stun)
        {
            GetComponent<Animator>().SetFloat("RunType", 0);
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

            cooldownTimer += Time.deltaTime;
            // Animation mirrors FixedUpdate: run when more than 6 units away horizontally, or
            // within 6 but with the hero below -1 or above 4 in height; otherwise idle. In the
            // air, jump; under earth, never run.
            if(!enStats.earth)
            {
                if (rangeToHero < -6 || rangeToHero > 6)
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
            // Within 18 units, once the wait is over and the hero is on the ground band, integer
            // Random.Range(1, 4) yields 1, 2 or 3: 1 or 2 (two in three) starts attack_2, 3 starts
            // the back-off.
            if (rangeToHero >= -18 && rangeToHero <= 18 && !enStats.lightning)
            {
                if (cooldownTimer >= cooldownDuration && heightToHero > -2 && heightToHero < 4 && OnGround)
                {
                    int who = Random.Range(1, 4);
                    if (who <= 2)
                    {
                        attack_2 = true;
                        enStats.OpenWound();
                    }
                    if (who == 3)
                    {
                        runBack = true;
                    }
                    // Face the hero, reroll the wait and zero the timer so the next cooldown
                    // starts fresh; the chosen state begins next frame.
                    rot();
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                    cooldown = false;
                    cooldownTimer = 0;
                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Jump", false);
                }
            }
            // From 18 to 38 units the wait doubles before the jumping attack.
            if((rangeToHero >= -38 && rangeToHero < -18 || rangeToHero <= 38 && rangeToHero > 18) && !enStats.lightning)
            {
                // Example: with cooldownDuration 1.5 s, a hero 25 units away triggers the jump
                // attack only after 3 s. Beyond 38 units nothing is picked and the enemy keeps
                // closing in.
                if (cooldownTimer >= cooldownDuration * 2 && heightToHero > -2 && heightToHero < 4 && OnGround)
                {
                    attack_1 = true;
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
        #endregion
    }
    /// <summary>
    /// Moves by setting transform.position rather than through the Rigidbody2D, along
    /// transform.right, so the facing decides direction. It uses rangeToHero and heightToHero as
    /// last cached by Update.
    /// </summary>
    void FixedUpdate()
    {
        if (!oneDead && cooldown && !stun && !dmgTaken && !enStats.earth)
        {
            // Cooldown approach uses the same distance and height test as the Run animation, so it
            // stops within 6 units when the hero is level.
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
        // Back-off walks opposite the facing at the same speed.
        if (!oneDead && runBack && !stun && !dmgTaken && !enStats.earth)
        {
            transform.position += transform.right * -speed * Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Called once from Update when health reaches 0 or below. Saves the kill under
    /// enStats.enemyKey, notifies the fight zone if one is set, stops aggro, plays death and blood
    /// sounds, clears the animator, credits the kill and experience, unlocks the bestiary entry and
    /// may drop loot.
    /// </summary>
    void dead()
    {
        PlayerPrefs.SetInt(enStats.enemyKey, 1);
        if(fightZone != null)
        {
            fightZone.GetComponent<FightZone>().enemyDead();
        }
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
        GetComponent<Animator>().SetBool("DmgTaken", false);
        enStats.hero.GetComponent<HeroStats>().kills++;
        enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true;
        enStats.bestiaryButton.interactable = true;
        // Russian, Ukrainian and Belarusian system languages get stateText, all others
        // EngStateText; the trophy texts below use the same split.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
        }
        else
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
        }
        enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp);
        // While trophyScript_1's Equipment is not open, a drop is either trophy with even odds
        // (Random.Range(0, 2) gives 0 or 1); once it is open, only trophy 2 can drop.
        if (!trophyScript_1.GetComponent<Equipment>().isOpen)
        {
            // Integer Random.Range(0, 101) gives 0 to 100, so chanceToDrop 25 drops on rolls 0 to
            // 25, 26 of 101 values; 100 always drops and 0 still drops on a roll of 0.
            int rr = Random.Range(0, 101);
            if (chanceToDrop >= rr)
            {
                int what = Random.Range(0, 2);

                if (what == 0)
                {
                    // Loot appears 4 units above the body and is parented to the room's parent,
                    // not to this enemy.
                    GameObject loot = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                    loot.GetComponent<GetEquip>().itemScript = trophyScript_1;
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
                if(what == 1)
                {
                    GameObject loot = Instantiate(trophyObject_2, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                    loot.GetComponent<GetEquip>().itemScript = trophyScript_2;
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
        }
        else
        {
            int rr = Random.Range(0, 101);
            if (chanceToDrop >= rr)
            {

                GameObject loot = Instantiate(trophyObject_2, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                loot.GetComponent<GetEquip>().itemScript = trophyScript_2;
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

        // Set last; from here the Update regions, FixedUpdate and rot do nothing for this enemy.
        oneDead = true;
    }

    /// <summary>
    /// Starts the fight: sets agr, enters cooldown and faces the hero. Repeated calls while agr is
    /// set do nothing.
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
    /// Turns instantly to face the hero and refreshes rangeToHero as a side effect; with the hero
    /// at exactly the same x the facing is kept.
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
    /// Two independent integer rolls of 0 to 99: the hit staggers only if percent and dmgChance
    /// both reach their roll. Example: percent 30 passes on rolls 0 to 30, 31 in 100. Nothing
    /// happens when health is 0 or below or while stunned.
    /// </summary>
    public void DMG(int percent)
    {
        float rnd = Random.Range(0, 100);
        float rnd2 = Random.Range(0, 100);

        if (percent >= rnd && dmgChance >= rnd2 && enStats.health > 0 && !enStats.stun)
        {
            // Push away from the hero by dmgTakenPush; with the hero at the same x no push is set
            // and the old velocity stays.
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

            GetComponent<Animator>().SetBool("DmgTaken", true);
            GetComponent<Animator>().SetFloat("dType", 0);

            // Cancel every attack and the back-off so the stagger fully interrupts them.
            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            at_1 = false;
            at_2 = false;
            attackTimer = 0;
            runBack = false;

            cooldown = false;
            // Cooldown is off during the stagger, but the timer starts at 40% of the wait
            // (duration / 2.5, so 2 s gives 0.8 s), letting a later cooldown attack sooner.
            cooldownTimer = cooldownDuration / 2.5f;

            dmgTaken = true;
        }
    }
    /// <summary>
    /// Re-reads the room from the hero's current next-room link, so loot dropped later is parented
    /// under the current room's parent.
    /// </summary>
    public void roomUpdate()
    {
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    }
}
