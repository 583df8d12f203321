/*
 * Runs an enemy that, once aggressive, cycles between chasing the hero, firing a two-missile
 * volley and backing away. Update is a per-frame state machine over the flags cooldown (chase),
 * attack_1 (volley), runBack (retreat), dmgTaken and stun, and it drives Animator parameters and
 * timers. FixedUpdate moves the body using the same flags and the rangeToHero and heightToHero
 * values that Update last stored. ToxicAgr calls AGR to start the fight, ToxicGround sets
 * OnGround, and DMG handles hits. EnemyStats supplies health, status flags and the hero, and dead
 * runs once when health falls to zero or below.
 */
using UnityEngine;

public class ToxicCont : MonoBehaviour 
{

    /// <summary>
    /// Set by AGR and cleared by dead. The volley and retreat logic in Update runs only while it is
    /// true.
    /// </summary>
    public bool agr;

    public float speed;
    public float startSpeed;
    /// <summary>
    /// Hero position minus this enemy's position, so a positive rangeToHero means the hero is to
    /// the right and a positive heightToHero means the hero is above. The chase and retreat
    /// branches refresh both values, and DMG, rot and dead also refresh rangeToHero. FixedUpdate
    /// reads them as last stored.
    /// </summary>
    public float rangeToHero;
    public float heightToHero;
    /// <summary>
    /// Marks a pending turn. It is set when the hero is on the side opposite the current facing.
    /// After a delay counted by rotateTimer (0.2 s while retreating, 0.4 s while chasing), the body
    /// flips toward the hero. Both branches share the one timer.
    /// </summary>
    private bool rotateReady;
    private float rotateTimer;
    /// <summary>
    /// True when the body has the 180° Y rotation, so transform.right points to world left. Missile
    /// direction, the choice of death animation and turning all read it.
    /// </summary>
    public bool rotateLeft;

    /// <summary>
    /// Clock for the current volley, also reused as the clock for a retreat. It is reset to 0
    /// whenever either one ends or is interrupted.
    /// </summary>
    private float attackTimer;
    private bool attack_1;
    public GameObject ToxicMissile;
    public Transform ToxicMissileSpawn;
    /// <summary>
    /// Number of missiles already fired in the current volley: 0, 1 or 2. Testing it makes each
    /// missile spawn once, even though the timer conditions stay true on later frames.
    /// </summary>
    private float mNumb;

    public bool runBack;
    private float runBackDuration;

    /// <summary>
    /// Written by ToxicGround. Attacks are only chosen while it is true, and a stun stops the body
    /// only on the ground.
    /// </summary>
    public bool OnGround;
    /// <summary>
    /// While cooldown is true the enemy chases, and cooldownTimer counts up toward
    /// cooldownDuration, which is rolled between MinCooldownDuration and MaxCooldownDuration. The
    /// enemy can pick its next action only once that wait has elapsed.
    /// </summary>
    private float cooldownTimer;
    private float cooldownDuration;
    public float MinCooldownDuration;
    public float MaxCooldownDuration;
    public bool cooldown;

    /// <summary>
    /// Local copy of enStats.stun. It detects the frame on which a stun begins and holds the
    /// stunned state until enStats.stun clears.
    /// </summary>
    private bool stun;

    /// <summary>
    /// Hit-reaction state started by DMG. It lasts dmgTakenDuration seconds, and during that time
    /// movement and the aggressive block are suspended.
    /// </summary>
    private bool dmgTaken;
    private float dmgTakenTimer;
    public float dmgTakenDuration;
    public float dmgTakenPush;
    /// <summary>
    /// Percent chance, rolled in DMG, that a hit interrupts the enemy.
    /// </summary>
    public float dmgChance;

    /// <summary>
    /// Two possible drops. On death the chosen object is instantiated and given its matching script
    /// object through GetEquip.itemScript.
    /// </summary>
    public GameObject trophyObject_1;
    public GameObject trophyObject_2;
    public GameObject trophyScript_1;
    public GameObject trophyScript_2;
    /// <summary>
    /// Percent chance that a trophy drops at all, compared against a roll in dead.
    /// </summary>
    public int chanceToDrop;

    private EnemyStats enStats;
    GameObject room;

    /// <summary>
    /// Set at the end of dead. The action branches of Update and FixedUpdate test it, so after
    /// death the enemy stops acting and dead is not called again.
    /// </summary>
    private bool oneDead;
    /// <summary>
    /// These clips are played through the hero's HeroController.play, not from this object.
    /// </summary>
    [Header("ЗВУКИ")]
    public AudioClip attack_1_sound;
    public AudioClip attack_1_rdy;
    public AudioClip dmgTakenSound;
    public AudioClip deadSound;

    // Use this for initialization
    void Start () 
    {
        // Caches EnemyStats and the room object whose parent will hold spawned missiles and
        // trophies. It scales the cooldown bounds before the first roll, so the very first chase
        // wait already uses the scaled range.
        enStats = GetComponent<EnemyStats>();
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
        startSpeed = speed;

        if(PlayerPrefs.GetInt("Diff") == 1)
        {
            // A stored Diff value of 1 stretches the waits to 130%: bounds of 2 and 4 become 2.6
            // and 5.2 seconds.
            MinCooldownDuration = MinCooldownDuration / 100 * 130;
            MaxCooldownDuration = MaxCooldownDuration / 100 * 130;
        }
        if(PlayerPrefs.GetInt("Diff") == 3)
        {
            // A stored Diff value of 3 halves the waits (2 and 4 become 1 and 2) and cuts
            // dmgChance to 80% of itself, for example 50 becomes 40.
            MinCooldownDuration = MinCooldownDuration / 100 * 50;
            MaxCooldownDuration = MaxCooldownDuration / 100 * 50;
            dmgChance = dmgChance / 100 * 80;
        }

        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The branches run in a fixed order each frame: death check, stun entry, hit-reaction
        // timer, stun hold, volley and retreat, then chase. A flag changed by an earlier branch
        // therefore takes effect in a later one on the same frame.
        if(enStats.health <= 0 && oneDead == false)
        {
            dead();
        }

        // Runs once at the start of a stun, when enStats.stun is true but the local flag is still
        // false. It plays the hurt sound and stops the body only if it is on the ground, so a stun
        // in mid-air keeps its fall.
        if(enStats.stun == true && stun == false)
        {
            enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);

            if(OnGround == true) GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            stun = true;
        }

        // Counts down the hit reaction set up by DMG.
        if(dmgTaken == true && oneDead == false)
        {
            dmgTakenTimer += Time.deltaTime;

            if(dmgTakenTimer >= dmgTakenDuration)
            {
                dmgTakenTimer = 0;
                dmgTaken = false;

                GetComponent<Animator>().SetBool("DmgTaken", false);

                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);

                // Integer Random.Range excludes its upper bound, so this gives 1, 2 or 3 with
                // equal odds: resume chasing, start a volley, or retreat.
                int rangeForAttack = Random.Range(1, 4);

                if(rangeForAttack == 1)
                {
                    cooldown = true;
                }

                if(rangeForAttack == 2)
                {
                    // A volley needs enStats.lightning to be false; otherwise this roll falls back
                    // to chasing. Because dmgTaken is already cleared, the aggressive block later
                    // in this Update can start the volley on the same frame.
                    if(enStats.lightning == false)
                    {
                        GetComponent<Animator>().SetBool("Idle", true);
                        enStats.hero.GetComponent<HeroController>().play(attack_1_rdy);
                        attack_1 = true;
                        enStats.OpenWound();
                    }
                    else
                    {
                        cooldown = true;
                    }
                }

                // The retreat rolls its duration on its first frame, because DMG left attackTimer
                // at 0.
                if(rangeForAttack == 3)
                {
                    //тут должно быть назад бег
                    runBack = true;
                }
            }
        }

        // Runs on every frame of a stun. It forces the hurt animation with dType 1 (DMG uses 0)
        // and wipes the volley, chase and retreat state, so an attack in progress is cancelled,
        // not paused.
        if (stun == true && oneDead == false)
        {
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetFloat("RunType", 0);
            GetComponent<Animator>().SetBool("Attack", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("DmgTaken", true);
            GetComponent<Animator>().SetFloat("dType", 1);

            attack_1 = false;
            attackTimer = 0;
            mNumb = 0;

            cooldown = false;
            cooldownTimer = 0;
            runBack = false;

            dmgTaken = false;
            dmgTakenTimer = 0;

            // Once EnemyStats clears the stun, the wait is rerolled and chasing resumes with
            // cooldownTimer at 0, so a full wait passes before the next action.
            if (enStats.stun == false)
            {
                GetComponent<Animator>().SetBool("DmgTaken", false);
                stun = false;

                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);

                cooldown = true;
            }
        }

        // Runs only while the enemy is aggressive, alive, not stunned and not reacting to a hit.
        // The volley and the retreat share attackTimer as their clock.
        if (agr == true && oneDead == false && stun == false && dmgTaken == false)
        {
            //АТАКА
            //1ый
            if (attack_1 == true)
            {
                // Volley timeline on attackTimer: the attack animation is switched on between 0.1
                // and 0.5 s, the first missile fires at 1.35 s, the second at 1.45 s, the enemy
                // returns to idle at 2.0 s, and the volley finishes at 2.1 s.
                attackTimer += Time.deltaTime;

                if(attackTimer >= 0.1f && attackTimer <= 0.5f)
                {
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Attack", true);
                }

                // 1ый
                if (attackTimer >= 1.35f && mNumb <= 0)
                {
                    // The first missile flies nearly flat, at 37 horizontally and 5 upward,
                    // mirrored by rotateLeft. It is parented under the room object's parent and
                    // told which hero to damage.
                    enStats.hero.GetComponent<HeroController>().play(attack_1_sound);
                    //спавн первого замелика
                    GameObject missile1 = Instantiate(ToxicMissile, ToxicMissileSpawn.position, transform.rotation, room.transform.parent);
                    missile1.GetComponent<EnemyDamage>().hero = enStats.hero;
                    if (rotateLeft == false)
                    {
                        missile1.GetComponent<Rigidbody2D>().velocity = new Vector2(37, 5);
                    }

                    if (rotateLeft == true)
                    {
                        missile1.GetComponent<Rigidbody2D>().velocity = new Vector2(-37, 5);
                    }
                    mNumb += 1;
                }

                //2ой
                if (attackTimer >= 1.45f && mNumb <= 1)
                {
                    // The second missile is a lob: upward speed 23 with gravityScale 7. If one
                    // long frame pushes attackTimer past 1.45 s while mNumb is still 0, both
                    // missiles spawn on that frame, because the first raises mNumb to 1 and this
                    // test still passes.
                    GameObject missile2 = Instantiate(ToxicMissile, ToxicMissileSpawn.position, transform.rotation, room.transform.parent);
                    missile2.GetComponent<EnemyDamage>().hero = enStats.hero;
                    missile2.GetComponent<Rigidbody2D>().gravityScale = 7;
                    if (rotateLeft == false)
                    {
                        missile2.GetComponent<Rigidbody2D>().velocity = new Vector2(22, 23);
                    }

                    if (rotateLeft == true)
                    {
                        missile2.GetComponent<Rigidbody2D>().velocity = new Vector2(-22, 23);
                    }
                    mNumb += 1;
                }

                //конец

                if (attackTimer >= 2f)
                {
                    GetComponent<Animator>().SetBool("Idle", true);
                    GetComponent<Animator>().SetBool("Attack", false);
                }

                // Ends the volley and returns to chasing. cooldownTimer is not touched here, so
                // the next wait counts from whatever value it already holds.
                if (attackTimer >= 2.1)
                {
                    attackTimer = 0;
                    mNumb = 0;
                    attack_1 = false;
                    cooldown = true;
                }
            }
            //БЕГ НАЗАД
            
            if (runBack == true)
            {
                // runBackDuration is rolled between 0.6 and 1.4 s only while attackTimer is still
                // 0, which is the retreat's first frame, because attackTimer grows by deltaTime
                // further down.
                if(attackTimer <= 0)
                {
                    runBackDuration = Random.Range(0.6f, 1.4f);
                }

                // While enStats.earth is set, FixedUpdate does not move the enemy, so this shows
                // idle or jump instead of a run.
                if (enStats.earth == false)
                {
                    GetComponent<Animator>().SetBool("Idle", false);
                    if (OnGround == true)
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
                    GetComponent<Animator>().SetBool("Run", false);
                    if (OnGround == true)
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
                // RunType stays at 1 for the whole retreat; the chase branch, the stun hold and
                // DMG set it back to 0.
                GetComponent<Animator>().SetFloat("RunType", 1);

                // Turns toward the hero after a 0.2 s delay. FixedUpdate moves a retreat along
                // -transform.right, so facing the hero makes the retreat carry the enemy away from
                // the hero.
                if (rotateReady == true)
                {
                    rotateTimer += Time.deltaTime;

                    if (rotateTimer > 0.2f)
                    {
                        rotateReady = false;

                        if(rangeToHero > 0)
                        {
                            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                            rotateLeft = false;
                        }

                        if(rangeToHero < 0)
                        {
                            transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                            rotateLeft = true;
                        }

                        rotateTimer = 0;
                    }
                }

                // The offsets are refreshed after the turn check, so a completed turn uses the
                // side stored on an earlier frame. A hero at exactly the same x (rangeToHero 0)
                // neither arms a turn nor changes the facing.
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
                // Once the duration is spent with lightning off, a grounded enemy rolls 1 or 2
                // with equal odds: 1 resumes chasing and 2 starts a volley. An airborne enemy
                // always resumes chasing. While lightning is on, the retreat keeps going and
                // attackTimer keeps growing.
                if (attackTimer >= runBackDuration && enStats.lightning == false)
                {
                    if (OnGround == true)
                    {
                        int runRange = Random.Range(1, 3);
                        if (runRange == 1)
                        {
                            attackTimer = 0;
                            cooldown = true;
                            runBack = false;
                        }
                        if (runRange == 2)
                        {
                            GetComponent<Animator>().SetBool("Run", false);
                            GetComponent<Animator>().SetBool("Idle", true);
                            // attackTimer is zeroed so the volley timeline starts from 0.
                            attackTimer = 0;
                            attack_1 = true;
                            enStats.OpenWound();
                            enStats.hero.GetComponent<HeroController>().play(attack_1_rdy);
                            runBack = false; 
                        }
                    }
                    else
                    {
                        attackTimer = 0;
                        cooldown = true;
                        runBack = false;
                    }

                    // The wait is rerolled whichever outcome was chosen; a volley will use this
                    // value when it ends and chasing resumes.
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                }
            }
        }
        //БЕГ ВПЕРЕД
        if (cooldown == true && oneDead == false && stun == false)
        { 
            // Chase branch. It does not test agr, so it runs whenever cooldown is set. A turn
            // completes only 0.4 s after the hero changes side.
            GetComponent<Animator>().SetFloat("RunType", 0);
            if (rotateReady == true)
            {
                rotateTimer += Time.deltaTime;

                if(rotateTimer > 0.4f)
                {
                    rotateReady = false;

                    if (rangeToHero > 0)
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                        rotateLeft = false;
                    }

                    if (rangeToHero < 0)
                    {
                        transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        rotateLeft = true;
                    }

                    rotateTimer = 0;
                }
            }

            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
            heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;

            if (rangeToHero>0 && rotateLeft == true && rotateReady == false)
            {
                rotateReady = true;
            }

            if (rangeToHero<0 && rotateLeft == false && rotateReady == false)
            {
                rotateReady = true;
            }  

            // cooldownTimer keeps counting while no attack can be chosen (hero out of the height
            // window, enemy airborne, or hero beyond 55 units), so the enemy acts on the first
            // frame the conditions allow.
            cooldownTimer += Time.deltaTime;
            if(enStats.earth == false)
            {
                //если дистанция до героя между двумя диапазонами (+-6)
                if (rangeToHero <-6 || rangeToHero > 6)
                {
                    // More than 6 units away horizontally, the enemy runs on the ground or shows
                    // jump in the air. FixedUpdate moves it under the same ±6 and height
                    // thresholds, so the two places must change together.
                    if (OnGround == true)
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
                    if (OnGround == true)
                    {
                        // Within 6 units it still runs when the hero is more than 1 below or more
                        // than 4 above it. For example, heightToHero 5 keeps it running, while 2
                        // makes it stand idle.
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
                if (OnGround == true)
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

            
            //если дистанция до героя менbше дальнего диапазона (-55, 55) и боьше ближнего (-12, 12)
            //возможность атаковать ближней атакой
            //если расстояние больше - выбираем атаку
            if (rangeToHero >= -12 && rangeToHero <= 12 && enStats.lightning == false && cooldownTimer >= cooldownDuration)
            {
                // Close range (within 12 units, lightning off, wait elapsed) also needs the hero
                // between 17 below and 4 above, with the enemy grounded. A 50/50 roll from
                // Random.Range(1, 3) then picks a volley or a retreat. Either way the enemy faces
                // the hero at once through rot, rerolls the wait and leaves the chase.
                if (heightToHero > -17 && heightToHero < 4 && OnGround == true)
                {
                    int rangeForAttack = Random.Range(1, 3);
                    if (rangeForAttack == 1)
                    {
                        enStats.hero.GetComponent<HeroController>().play(attack_1_rdy);
                        attack_1 = true;
                        enStats.OpenWound();
                    }

                    if(rangeForAttack == 2)
                    {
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
            }

            // Far range, 12 to 55 units on either side, always leads to a volley. It waits for the
            // wait plus 0.6 s and uses a tighter height window of 2 below to 4 above. For example,
            // with a 3 s wait a distant hero is fired on no earlier than 3.6 s into the chase.
            // Beyond 55 units the enemy only chases.
            if (((rangeToHero >= -55 && rangeToHero < -12) || (rangeToHero <= 55 && rangeToHero > 12)) && enStats.lightning == false)
            {
                if (cooldownTimer >= cooldownDuration + 0.6f && heightToHero > -2 && heightToHero < 4 && OnGround == true)
                {
                    attack_1 = true;
                    enStats.OpenWound();
                    enStats.hero.GetComponent<HeroController>().play(attack_1_rdy);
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
    //движение при беге

    void FixedUpdate()
    {
        // transform.right is turned toward world left by the 180° Y rotation, so adding positive
        // speed always moves the enemy the way it faces. Chasing moves forward and retreating
        // moves backward. Neither happens while earth, a stun, a hit reaction or death is active.
        if (oneDead == false && cooldown == true && stun == false && dmgTaken == false && enStats.earth == false)
        {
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

        if(oneDead == false && runBack == true && stun == false && dmgTaken == false && enStats.earth == false)
        {
            transform.position += transform.right * (-speed) * Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Called only from Update, which checks oneDead first, and oneDead is set at the end, so this
    /// body runs once. It first stores 1 in PlayerPrefs under enStats.enemyKey.
    /// </summary>
    void dead()
    {
        PlayerPrefs.SetInt(enStats.enemyKey, 1);

        agr = false;
        enStats.hero.GetComponent<HeroController>().play(deadSound);
        enStats.hero.GetComponent<HeroController>().play(enStats.hero.GetComponent<HeroController>().Blood);
        GetComponent<Animator>().SetBool("Idle", false);
        GetComponent<Animator>().SetBool("Run", false);
        GetComponent<Animator>().SetBool("Attack", false);
        GetComponent<Animator>().SetBool("Attack_2", false);
        GetComponent<Animator>().SetBool("Jump", false);
        GetComponent<Animator>().SetBool("DmgTaken", false);

        //анимация в сторону игрока
        rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;

        // DeadType is 0 when the enemy faces the hero and 1 when the hero is behind it. For
        // example, a hero to the right (rangeToHero > 0) with rotateLeft false gives 0. At
        // rangeToHero exactly 0 the parameter is left unchanged.
        if (rangeToHero > 0)
        {
            if (rotateLeft == false)
            {
                GetComponent<Animator>().SetFloat("DeadType", 0);
            }
            else
            {
                GetComponent<Animator>().SetFloat("DeadType", 1);
            }
        }

        if (rangeToHero < 0)
        {
            if (rotateLeft == false)
            {
                GetComponent<Animator>().SetFloat("DeadType", 1);
            }
            else
            {
                GetComponent<Animator>().SetFloat("DeadType", 0);
            }
        }


        enStats.hero.GetComponent<HeroStats>().kills++;
        enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true;
        enStats.bestiaryButton.interactable = true;
        // The bestiary text comes from stateText for Russian, Ukrainian or Belarusian system
        // languages and from EngStateText otherwise. The trophy texts below use the same rule.
        if (Application.systemLanguage == SystemLanguage.Russian ||
              Application.systemLanguage == SystemLanguage.Ukrainian ||
              Application.systemLanguage == SystemLanguage.Belarusian)
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text =
                enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
        }
        else
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text =
                enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
        }


        enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp);

        //выдаёт вещь за убийство

        int trophyRand = Random.Range(0, 101);
        // Integer Random.Range excludes its upper bound, so trophyRand runs from 0 to 100.
        // chanceToDrop 100 always drops, 0 still drops on a roll of 0 (1 in 101), and 30 drops on
        // 31 of the 101 rolls. The trophy type is then 0 or 1 with equal odds.
        if (chanceToDrop >= trophyRand)
        {
            int whatTrophyDrop = Random.Range(0, 2);

            // Only the bestiary text of the trophy that actually dropped is unlocked. The item
            // spawns 4 units above the body.
            if (whatTrophyDrop == 0)
            {
                GameObject trophy = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophy.GetComponent<GetEquip>().itemScript = trophyScript_1;
                enStats.trophyText_1.GetComponent<EnemyBestiary>().IsOpen = true;
                if (Application.systemLanguage == SystemLanguage.Russian ||
                     Application.systemLanguage == SystemLanguage.Ukrainian ||
                     Application.systemLanguage == SystemLanguage.Belarusian)
                {
                    enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary>().stateText;
                }
                else
                {
                    enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary>().EngStateText;
                }
            }
            if (whatTrophyDrop == 1)
            {
                GameObject trophy = Instantiate(trophyObject_2, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophy.GetComponent<GetEquip>().itemScript = trophyScript_2;
                enStats.trophyText_2.GetComponent<EnemyBestiary>().IsOpen = true;
                if (Application.systemLanguage == SystemLanguage.Russian ||
                     Application.systemLanguage == SystemLanguage.Ukrainian ||
                     Application.systemLanguage == SystemLanguage.Belarusian)
                {
                    enStats.trophyText_2.text = enStats.trophyText_2.GetComponent<EnemyBestiary>().stateText;
                }
                else
                {
                    enStats.trophyText_2.text = enStats.trophyText_2.GetComponent<EnemyBestiary>().EngStateText;
                }
            }
        }
        //анимация смерти и остановка действий
        GetComponent<Animator>().SetBool("Dead", true);
        // Set last, after the Dead animation flag, so that Update never calls this method again.
        oneDead = true;
    }

    /// <summary>
    /// Enters combat: the first call starts the chase and turns the enemy toward the hero at once,
    /// with no turn delay. Later calls do nothing because agr is already true.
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
    /// Faces the hero immediately instead of through the delayed turn, and refreshes rangeToHero
    /// for FixedUpdate. A hero at exactly the same x keeps the current facing. A pending delayed
    /// turn (rotateReady) is not cleared and can still flip the body later. After death it does
    /// nothing.
    /// </summary>
    void rot()
    {
        if (oneDead == false)
        {
            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;

            if (rangeToHero > 0)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                rotateLeft = false;
            }

            if (rangeToHero < 0)
            {
                transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                rotateLeft = true;
            }
        }
    }

    /// <summary>
    /// Two independent integer rolls from 0 to 99 must both pass (percent &gt;= the first,
    /// dmgChance &gt;= the second), and the enemy must be alive and not stunned. For example,
    /// percent 50 and dmgChance 40 pass with 51% × 41%, about 21% odds per hit.
    /// </summary>
    public void DMG(int percent)
    {
        float invInt = Random.Range(0, 100);
        float chanceInt = Random.Range(0, 100);

        if(percent >= invInt && dmgChance >= chanceInt && enStats.health > 0 && enStats.stun == false)
        {
            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;

            // Knocks the body away from the hero at dmgTakenPush. At rangeToHero exactly 0 the
            // velocity is left unchanged.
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
            GetComponent<Animator>().SetBool("Attack", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("DmgTaken", true);
            GetComponent<Animator>().SetFloat("dType", 0);

            attack_1 = false;
            attackTimer = 0;
            mNumb = 0;
         
            runBack = false;
            cooldown = false;
            
            // cooldownTimer is preset to 40% of the current wait, for example 3 s becomes 1.2 s.
            // If recovery returns to chasing, that head start counts against the newly rolled
            // wait.
            cooldownTimer = cooldownDuration / 2.5f;
            dmgTaken = true;
        }
    }
    /// <summary>
    /// Re-reads the object that Start cached, so missiles and trophies spawned afterwards are
    /// parented under the newly read object's parent.
    /// </summary>
    public void roomUpdate()
    {
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    }
}
