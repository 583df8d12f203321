/*
 * Runs this enemy's fight as a set of flags: cooldown, runBack and attack_1/2/3. Each frame,
 * Update advances the active flag and picks the next one by a random roll weighted by the hero's
 * horizontal and vertical distance. FixedUpdate moves the transform according to whichever flags
 * are set. The public upper-case methods, which nothing in this class calls, push jump velocities,
 * play sounds and advance attack phases through the shared attackTimer and at_1_* flags. A stun
 * from EnemyStats wipes all attack state until it clears, then returns to cooldown. AGR must be
 * called before any of this starts.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class EliteExecCont : MonoBehaviour
{
    /// <summary>
    /// Gates only the attack and retreat branch of Update. The cooldown branch and FixedUpdate do
    /// not read it, and dead clears it.
    /// </summary>
    public bool agr;
    public float speed;
    public float startSpeed;

    /// <summary>
    /// Hero x minus own x, so a positive value means the hero is to the right. Update, rot and
    /// AT_3_JUMP refresh it; FixedUpdate reads whatever value was stored last.
    /// </summary>
    public float rangeToHero;
    public float heightToHero;

    /// <summary>
    /// Delayed turning. When the hero passes behind the enemy, rotateReady is armed, and the turn
    /// happens once rotateTimer exceeds 0.2 s during a retreat or 0.4 s during cooldown.
    /// </summary>
    bool rotateReady;
    float rotateTimer;
    /// <summary>
    /// True when the enemy faces left (180° about y). AT_1_JUMP reads it to choose the sign of its
    /// horizontal launch.
    /// </summary>
    public bool rotateLeft;

    
    /// <summary>
    /// One timer shared by whichever attack or retreat is active. Every exit resets it to 0, while
    /// AT_1_END and the attack 3 landing step jump it ahead.
    /// </summary>
    float attackTimer;
    public bool attack_1;
    /// <summary>
    /// Set and cleared by AT_1_MOVE_ON/OFF. While it is true, FixedUpdate slides the enemy forward
    /// at attack_1_Speed.
    /// </summary>
    bool at_1_Move;
    public float attack_1_Speed;
    public float attack_1_startSpeed;
    /// <summary>
    /// Set by AT_1_END to mark attack 1's recovery phase, in which attackTimer runs without a cap.
    /// </summary>
    bool at_1_1;
    public bool attack_2;
    public bool attack_3;
    /// <summary>
    /// Marks that attack 3 has switched to its landing phase, so the 1.4 s step fires only once.
    /// </summary>
    bool at_3_1;



    public bool runBack;
    /// <summary>
    /// Drawn between 0.5 and 1.2 s on the first frame of each retreat.
    /// </summary>
    float runBackDuration;

    /// <summary>
    /// Written by EliteExecGround's trigger callbacks.
    /// </summary>
    public bool OnGround;

    float cooldownTimer;
    float cooldownDuration;
    public float MinCooldownDuration;
    public float MaxCooldownDuration;
    public bool cooldown;

    /// <summary>
    /// Local copy of enStats.stun, used to detect the frame on which a stun begins and the frame on
    /// which it ends.
    /// </summary>
    bool stun;

    public GameObject trophyObject_1;
    public GameObject trophyObject_2;
    public GameObject trophyScript_1;
    public GameObject trophyScript_2;

    /// <summary>
    /// Percent chance compared against a roll of 0–100 inclusive. For example, 30 drops on rolls
    /// 0–30, which is 31 of 101 outcomes.
    /// </summary>
    public int chanceToDrop;
    private EnemyStats enStats;
    /// <summary>
    /// The parent of this object receives spawned trophies; roomUpdate refreshes it.
    /// </summary>
    private GameObject room;

    /// <summary>
    /// Set at the end of dead. It stops dead from running again and blocks every behaviour branch.
    /// </summary>
    bool oneDead;

    public GameObject fightZone;

    [Header("ЗВУКИ")]
    public AudioClip whoosh;
    public AudioClip rubbing;

    public AudioClip slamSound;

    public AudioClip jumpSound;

    public AudioClip stunSound;
    public AudioClip deadSound;
    public AudioClip deadSoundWeapDust;
    // Start is called before the first frame update
    void Start()
    {
        enStats = GetComponent<EnemyStats>();
        // Requires enStats.hero and its HeroStats.nextRoomObjects to be set before Start runs.
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
        startSpeed = speed;
        attack_1_startSpeed = attack_1_Speed;
        // Difficulty 1 stretches both cooldown bounds to 130% (2 s becomes 2.6 s), and difficulty
        // 3 halves them (2 s becomes 1 s). Other values leave them unchanged.
        if (PlayerPrefs.GetInt("Diff") == 1)
        {
            MinCooldownDuration = MinCooldownDuration / 100 * 130;
            MaxCooldownDuration = MaxCooldownDuration / 100 * 130;
        }
        if (PlayerPrefs.GetInt("Diff") == 3)
        {
            MinCooldownDuration = MinCooldownDuration / 100 * 50;
            MaxCooldownDuration = MaxCooldownDuration / 100 * 50;
        }
        cooldownDuration = UnityEngine.Random.Range(MinCooldownDuration, MaxCooldownDuration);
    }

    // Update is called once per frame
    void Update()
    {
        // Checked before everything else, so the frame in which health reaches zero runs no attack
        // logic after dead sets oneDead.
        if (enStats.health <= 0 && !oneDead)
        {
            dead();
        }

        // Runs only on the first stunned frame. A grounded enemy is halted, while an airborne one
        // keeps its velocity.
        if (enStats.stun && !stun)
        {
            enStats.hero.GetComponent<HeroController>().play(stunSound);
            if(OnGround)
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            stun = true;
        }
        // Repeats every stunned frame, so any attack in progress is abandoned rather than resumed,
        // and animation events that fire meanwhile find their flags already cleared.
        if (stun && !oneDead)
        {
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetFloat("RunType", 0);
            GetComponent<Animator>().SetBool("Attack_1", false);
            GetComponent<Animator>().SetBool("Attack_2", false);
            GetComponent<Animator>().SetBool("Attack_3", false);
            GetComponent<Animator>().SetBool("Attack_3_2", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Disabled", true);
            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            at_3_1 = false;
            at_1_1 = false;
            at_1_Move = false;
            attackTimer = 0;
            cooldown = false;
            cooldownTimer = 0;
            runBack = false;
            // When the stun ends, the enemy goes back to cooldown with a freshly drawn duration
            // and a zeroed timer.
            if (!enStats.stun)
            {
                GetComponent<Animator>().SetBool("Disabled", false);
                stun = false;
                cooldownDuration = UnityEngine.Random.Range(MinCooldownDuration, MaxCooldownDuration);
                cooldown = true;
            }
        }

        if (agr && !oneDead && !stun)
        {


            if (attack_1)
            {
                // Before AT_1_END fires, the timer stops once it passes 2. After AT_1_END sets
                // at_1_1, it runs freely.
                if (!at_1_1 && attackTimer <= 2)
                {
                    attackTimer += Time.deltaTime;
                }
                if (at_1_1)
                {
                    attackTimer += Time.deltaTime;
                }
                // A window instead of an exact time, so whichever frame lands between 0.1 and 0.5
                // s starts the animation.
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_1", true);
                }
                if (at_1_1 && OnGround)
                {
                    GetComponent<Animator>().SetBool("Idle", true);
                    GetComponent<Animator>().SetBool("Jump", false);
                }
                if (at_1_1 && !OnGround)
                {
                    GetComponent<Animator>().SetBool("Jump", true);
                    GetComponent<Animator>().SetBool("Idle", false);
                }
                // AT_1_END sets the timer to 3.25, so this ends attack 1 one second later, but
                // only once the enemy is grounded.
                if (attackTimer >= 4.25 && at_1_1 && OnGround)
                {
                    attackTimer = 0;
                    attack_1 = false;
                    cooldown = true;
                    at_1_1 = false;
                    rot();
                }
                // Sliding forward while airborne aborts attack 1 at once into cooldown. AT_1_JUMP
                // clears at_1_Move before launching, so its own jump does not trigger this.
                if (at_1_Move && !OnGround)
                {
                    attackTimer = 0;
                    attack_1 = false;
                    cooldown = true;
                    at_1_1 = false;
                    at_1_Move = false;
                    rot();
                    GetComponent<Animator>().SetBool("Attack_1", false);
                    GetComponent<Animator>().SetBool("Jump", true);
                }
            }

            // Fixed timeline with no ground check: the animation starts at about 0.1 s, switches
            // to idle at 3.1 s, and the attack ends at 3.2 s.
            if (attack_2)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_2", true);
                }
                if (attackTimer >= 3.1)
                {
                    GetComponent<Animator>().SetBool("Attack_2", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 3.2)
                {
                    attackTimer = 0;
                    attack_2 = false;
                    cooldown = true;
                    rot();
                }
            }

            if (attack_3)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_3", true);
                }
                // The first grounded frame after 1.4 s starts the landing phase and moves the
                // timer to 3. Because this check runs before the 4 s checks below, a late landing
                // still gets a full second of Attack_3_2 before the attack ends at 4.1 s.
                if (attackTimer >= 1.4 && OnGround && !at_3_1)
                {


                    GetComponent<Animator>().SetBool("Attack_3", false);
                    GetComponent<Animator>().SetBool("Attack_3_2", true);
                    attackTimer = 3;
                    at_3_1 = true;
                }
                if (attackTimer >= 4 && OnGround)
                {
                    GetComponent<Animator>().SetBool("Attack_3_2", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 4.1 && OnGround)
                {
                    attackTimer = 0;
                    attack_3 = false;
                    cooldown = true;
                    at_3_1 = false;
                    rot();
                }
            }

            if (runBack)
            {
                // attackTimer is 0 only on the first retreat frame, because it is increased below,
                // so the duration is drawn once per retreat.
                if(attackTimer <= 0)
                {

                    runBackDuration = UnityEngine.Random.Range(0.5f, 1.2f);
                }
                // While enStats.earth is set, FixedUpdate does not move the enemy, so the
                // animation shows idle or jump instead of running.
                if (!enStats.earth )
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

                // RunType is 1 here and 0 during cooldown, stun and death.
                GetComponent<Animator>().SetFloat("RunType", 1);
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
                // Distances are refreshed after the turn check, so a pending turn uses the
                // previous frame's rangeToHero.
                rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;

                // Arms the delayed turn only when the hero is on the side the enemy faces away
                // from.
                if (rangeToHero > 0 && rotateLeft && !rotateReady)
                {
                    rotateReady = true;
                }
                if (rangeToHero < 0 && !rotateLeft && !rotateReady)
                {
                    rotateReady = true;
                }

                attackTimer += Time.deltaTime;

                // While enStats.lightning is set, the retreat keeps going past its duration.
                // Otherwise the enemy picks its next action once the duration is over.
                if(attackTimer >= runBackDuration && !enStats.lightning)
                {
                    if (OnGround && heightToHero > -3 && heightToHero < 10)
                    {
                        if (rangeToHero >= -25 && rangeToHero <= 25)
                        {
                            // Range(1,4) yields 1–3. Within 25 units, attack 2 comes up 2 times in
                            // 3 and attack 1 comes up 1 time in 3.
                            int index = UnityEngine.Random.Range(1, 4);
                            if (index <= 2)
                            {
                                attack_2 = true;
                            }
                            if (index == 3)
                            {
                                attack_1 = true;
                            }
                            enStats.OpenWound();
                        }
                        // Between 25 and 50 units on either side, attack 1 and attack 3 are
                        // equally likely.
                        if (rangeToHero >= -50 && rangeToHero < -25 || rangeToHero <= 50 && rangeToHero > 25)
                        {
                            
                            int index = UnityEngine.Random.Range(1, 3);
                            if (index == 1)
                            {
                                attack_1 = true;
                            }
                            if (index == 2)
                            {
                                attack_3 = true;
                            }
                            enStats.OpenWound();
                        }
                        if (rangeToHero < -50|| rangeToHero > 50)
                        {
                            cooldown = true;
                        }
                    }
                    else
                    {
                        // Airborne, or with the hero more than 3 below or 10 or more above, the
                        // enemy skips attacking and returns to cooldown.
                        cooldown = true;
                    }

                    // Clears the movement animations and faces the hero immediately, whichever
                    // branch was chosen, and draws the duration for the next cooldown.
                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Jump", false);
                    attackTimer = 0;
                    runBack = false;
                    rot();
                    at_1_1 = false;
                    cooldownDuration = UnityEngine.Random.Range(MinCooldownDuration, MaxCooldownDuration);
                }

            }
        }

        // Unlike the branch above, this does not check agr.
        if(cooldown && !oneDead && !stun)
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

            // These animation choices mirror FixedUpdate's movement rule. The enemy runs when more
            // than 15 units away horizontally, or when within 15 but the height difference is
            // below -1 or above 4; otherwise it idles.
            if(!enStats.earth)
            {
                if (rangeToHero < -15 || rangeToHero > 15)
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
                if (rangeToHero >= -15 && rangeToHero <= 15)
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

            // The timer keeps growing while the hero is out of range, so an overdue cooldown
            // triggers as soon as the hero comes within 25 units at a valid height.
            if (rangeToHero >= -25 && rangeToHero <= 25 && !enStats.lightning)
            {
                if (cooldownTimer >= cooldownDuration && heightToHero > -3 && heightToHero < 10 && OnGround)
                {
                    // Range(1,11) yields 1–10: 1–4 (40%) start attack 2, 5–7 (30%) attack 1, and
                    // 8–10 (30%) a retreat. OpenWound is called only for the two attacks.
                    int index = UnityEngine.Random.Range(1, 11);
                    if (index <= 4)
                    {
                        attack_2 = true;
                        enStats.OpenWound();
                    }
                    if (index >= 5 && index <= 7)
                    {
                        attack_1 = true;
                        enStats.OpenWound();
                    }
                    if (index >= 8)
                    {
                        runBack = true;
                    }

                    rot();
                    cooldownDuration = UnityEngine.Random.Range(MinCooldownDuration, MaxCooldownDuration);
                    cooldown = false;
                    cooldownTimer = 0;
                    at_1_1 = false;
                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Jump", false);
                }
            }
            // Between 25 and 50 units the wait is 2.5 times longer. For example, a 2 s duration
            // needs 5 s before attack 1 or 3 is chosen at even odds. Beyond 50 units no attack is
            // chosen.
            if ((rangeToHero >= -50 && rangeToHero < -25 || rangeToHero <= 50 && rangeToHero > 25) && !enStats.lightning )
            {

                if (cooldownTimer >= cooldownDuration * 2.5 && heightToHero > -3 && heightToHero < 10 && OnGround)
                {
                    int index = UnityEngine.Random.Range(1, 3);
                    if (index == 1)
                    {
                        attack_1 = true;
                    }
                    if (index == 2)
                    {
                        attack_3 = true;
                    }
                    enStats.OpenWound();
                    rot();
                    cooldownDuration = UnityEngine.Random.Range(MinCooldownDuration, MaxCooldownDuration);
                    cooldown = false;
                    cooldownTimer = 0;
                    at_1_1 = false;
                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Jump", false);
                }
            }
            
        }
    }

    /// <summary>
    /// Moves the transform directly instead of setting Rigidbody2D velocity, so this motion adds to
    /// the velocities set by the jump methods. transform.right flips with the 180° rotation, so a
    /// positive speed always moves toward the side the enemy faces.
    /// </summary>
    private void FixedUpdate()
    {
        if (!oneDead)
        {
            if (cooldown && !stun && !enStats.earth)
            {
                if (rangeToHero < -15 || rangeToHero > 15)
                {
                    transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
                if (rangeToHero >= -15 && rangeToHero <= 15)
                {
                    if (heightToHero < -1 || heightToHero > 4)
                    {
                        transform.position += transform.right * speed * Time.fixedDeltaTime;
                    }
                }
            }
            if (runBack && !stun && !enStats.earth)
            {
                // The negative speed moves the enemy backwards while it keeps facing the hero.
                transform.position += transform.right * -speed * Time.fixedDeltaTime;
            }
            if (at_1_Move && !stun)
            {
                transform.position += transform.right * attack_1_Speed * Time.fixedDeltaTime;
            }
        }
    }


    /// <summary>
    /// Writes 1 to PlayerPrefs under enStats.enemyKey and notifies the optional fight zone. It then
    /// plays the death sounds, clears the animation flags, and adds a kill and experience to the
    /// hero.
    /// </summary>
    void dead()
    {
        PlayerPrefs.SetInt(enStats.enemyKey, 1);
        if (fightZone != null)
            fightZone.GetComponent<FightZone>().enemyDead();
        agr = false;
        enStats.hero.GetComponent<HeroController>().play(deadSound);
        enStats.hero.GetComponent<HeroController>().play(enStats.hero.GetComponent<HeroController>().PunchDamage);
        GetComponent<Animator>().SetBool("Idle", false);
        GetComponent<Animator>().SetBool("Run", false);
        GetComponent<Animator>().SetFloat("RunType", 0);
        GetComponent<Animator>().SetBool("Attack_1", false);
        GetComponent<Animator>().SetBool("Attack_2", false);
        GetComponent<Animator>().SetBool("Attack_3", false);
        GetComponent<Animator>().SetBool("Jump", false);
        GetComponent<Animator>().SetBool("Disabled", false);
        enStats.hero.GetComponent<HeroStats>().kills++;
        enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true;
        enStats.bestiaryButton.interactable = true;
        // Russian, Belarusian and Ukrainian system languages get stateText; every other language
        // gets EngStateText. The same rule is repeated for each trophy text below.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Ukrainian)
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
        }
        else
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
        }

        enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp);
        int index = UnityEngine.Random.Range(0, 101);
        if (chanceToDrop >= index)
        {
            // Once a drop happens, each of the two trophies has an even chance.
            int index2 = UnityEngine.Random.Range(0, 2);
            if(index2 == 0)
            {
                // Spawned 4 units above the enemy under the room's parent, so roomUpdate must have
                // run after a room change for the trophy to land in the current room.
                GameObject trophy = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophy.GetComponent<GetEquip>().itemScript = trophyScript_1;
                trophy.GetComponent<GetEquip>().Number = 2;
                enStats.trophyText_1.GetComponent<EnemyBestiary>().IsOpen = true;
                if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Ukrainian)
                {
                    enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary>().stateText;
                }
                else
                {
                    enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary>().EngStateText;
                }
            }
            if (index2 == 1)
            {
                GameObject trophy = Instantiate(trophyObject_2, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophy.GetComponent<GetEquip>().itemScript = trophyScript_2;
                trophy.GetComponent<GetEquip>().Number = 2;
                enStats.trophyText_2.GetComponent<EnemyBestiary>().IsOpen = true;
                if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Ukrainian)
                {
                    enStats.trophyText_2.text = enStats.trophyText_2.GetComponent<EnemyBestiary>().stateText;
                }
                else
                {
                    enStats.trophyText_2.text = enStats.trophyText_2.GetComponent<EnemyBestiary>().EngStateText;
                }
            }
        }
        // oneDead is set last, after all the one-time death work has run.
        GetComponent<Animator>().SetBool("Dead", true);
        oneDead = true;
    }

    public void AGR()
    {
        // Only the first call does anything: it starts the enemy in cooldown, turned toward the
        // hero.
        if (!agr)
        {
            agr = true;
            cooldown = true;
            rot();
        }
    }

    /// <summary>
    /// Turns at once without the rotateReady delay. When rangeToHero is exactly 0, the current
    /// facing is kept.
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

    public void WHOOSHSOUND()
    {
        enStats.hero.GetComponent<HeroController>().play(whoosh);
    }

    public void AT_1_MOVE_ON()
    {
        at_1_Move = true;
    }

    public void AT_1_MOVE_OFF()
    {
        at_1_Move = false;
    }
    public void AT_1_JUMP()
    {
        at_1_Move = false;
        // Launches 40 units/s in the facing direction and 50 units/s upward.
        if (!rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(40, 50);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-40, 50);
        }
        enStats.hero.GetComponent<HeroController>().play(jumpSound);
    }

    public void RUBBING()
    {
        enStats.hero.GetComponent<HeroController>().play(rubbing);
    }

    public void AT_1_END()
    {
        GetComponent<Animator>().SetBool("Attack_1", false);
        at_1_1 = true;
        // Places the timer one second before the 4.25 s end check in Update.
        attackTimer = 3.25f;
    }

    public void AT_2_JUMP()
    {
        // Straight up at 60 units/s, with no horizontal push.
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 60);
        enStats.hero.GetComponent<HeroController>().play(jumpSound);
    }

    public void AT_3_JUMP()
    {
        rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
        // Horizontal speed is twice the current gap, so a hero 10 units to the right gives a
        // velocity of (20, 33). The enemy then turns to face the hero.
        GetComponent<Rigidbody2D>().velocity = new Vector2(rangeToHero * 2, 33);
        rot();
        enStats.hero.GetComponent<HeroController>().play(jumpSound);
    }

    public void SLAM()
    {
        enStats.hero.GetComponent<HeroController>().play(slamSound);
        enStats.hero.GetComponent<HeroController>().CameraShake(0.3f, 1.5f);
        // Only a grounded enemy is stopped, as at the start of a stun.
        if(OnGround)
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }

    public void DEADWEAPDUST()
    {
        enStats.hero.GetComponent<HeroController>().play(deadSoundWeapDust);
    }

    /// <summary>
    /// Re-reads the hero's current next-room object so later trophy drops spawn under the right
    /// parent.
    /// </summary>
    public void roomUpdate()
    {
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    }
}
