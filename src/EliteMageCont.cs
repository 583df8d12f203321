/*
 * Runs one enemy's combat as a set of boolean states (cooldown, attack_1..3, backJump, runBack)
 * that Update advances with timers and dice rolls, while FixedUpdate moves the transform during
 * cooldown and runBack. Hits come in through DMG, and stuns come through the stun flag on the
 * shared EnemyStats. Both clear every other state, and when they end the enemy either leaps away
 * through BACKJUMP or falls back to cooldown. OnGround is written from outside by EliteMageGround
 * and gates landing, attack choice and stun handling. AGR starts the loop by setting cooldown, and
 * dead runs once when health reaches zero to grant rewards and possibly drop a trophy.
 */
using UnityEngine;
using UnityEngine.UI;

public class EliteMageCont : MonoBehaviour
{
    /// <summary>
    /// Master switch for the attack and retreat logic in Update. AGR sets it and dead clears it.
    /// Stun and hit recovery are still handled while it is false.
    /// </summary>
    public bool agr;
    public float speed;
    public float startSpeed;
    /// <summary>
    /// Signed horizontal offset, hero x minus enemy x, so a positive value means the hero is to the
    /// right. It is refreshed only in cooldown, runBack, rot and DMG, so FixedUpdate and the
    /// delayed turn read the last stored value.
    /// </summary>
    public float rangeToHero;
    /// <summary>
    /// Hero y minus enemy y, so a positive value means the hero is higher. Attack choice requires
    /// it to lie within a band, for example between -2 and 4 for the close cooldown attack.
    /// </summary>
    public float heightToHero;
    /// <summary>
    /// Delayed-turn flag. It is set when the hero is on the side opposite rotateLeft. The turn
    /// happens once rotateTimer passes 0.4 s in cooldown or 0.2 s in runBack.
    /// </summary>
    private bool rotateReady;
    private float rotateTimer;
    /// <summary>
    /// True when the enemy is rotated 180° about Y, that is, facing negative x. transform.right
    /// flips with that rotation, so this also tells which way FixedUpdate moves it.
    /// </summary>
    public bool rotateLeft;
    /// <summary>
    /// Shared by the three attacks, backJump and runBack. Each state resets it to 0 when it ends,
    /// and runBack depends on that 0 to roll its duration on its first frame.
    /// </summary>
    private float attackTimer;
    public bool attack_1;
    public GameObject lghtMissile;
    public Transform lghtMissileSpawn;
    public Transform lookAtObj;
    public bool attack_2;
    public GameObject pillar;
    public bool attack_3;
    public bool backJump;
    public bool runBack;
    /// <summary>
    /// Rolled between 0.5 s and 1.2 s at the start of each retreat.
    /// </summary>
    private float runBackDuration;
    public bool OnGround;
    /// <summary>
    /// Time spent in the current cooldown. It is compared against cooldownDuration for close
    /// attacks and against twice that value for mid-range attacks.
    /// </summary>
    private float cooldownTimer;
    private float cooldownDuration;
    public float MinCooldownDuration;
    public float MaxCooldownDuration;
    public bool cooldown;
    /// <summary>
    /// Local copy of enStats.stun, used to detect the frame a stun starts and the frame it ends.
    /// </summary>
    private bool stun;
    private bool dmgTaken;
    private float dmgTakenTimer;
    public float dmgTakenDuration;
    public float dmgTakenPush;
    /// <summary>
    /// Percent chance that DMG triggers a hit reaction, compared against a roll of 0 to 99.
    /// </summary>
    public float dmgChance;
    public GameObject trophyObject_1;
    public GameObject trophyObject_2;
    public GameObject trophyScript_1;
    public GameObject trophyScript_2;
    /// <summary>
    /// Percent compared against a roll of 0 to 100. For example, 50 passes on rolls 0 to 50, which
    /// is 51 of 101 values.
    /// </summary>
    public int chanceToDrop;
    private EnemyStats enStats;
    /// <summary>
    /// Its parent transform is used as the parent of every missile, pillar and trophy this enemy
    /// spawns. roomUpdate refreshes it.
    /// </summary>
    private GameObject room;
    /// <summary>
    /// Set at the very end of dead. Every state block checks it, so dead runs only once.
    /// </summary>
    private bool oneDead;
    /// <summary>
    /// Optional. dead checks it for null before notifying it.
    /// </summary>
    public GameObject fightZone;
    /// <summary>
    /// None of these clips is played on this object; each is passed to the hero's
    /// HeroController.play.
    /// </summary>
    [Header("ЗВУКИ")]
    public AudioClip whoosh;
    public AudioClip missileSpawn;
    public AudioClip jumpSound;
    public AudioClip dmgTakenSound;
    public AudioClip deadSound;
    public AudioClip deadSoundWeapDust;

    void Start()
    {
        enStats = GetComponent<EnemyStats>();
        // Takes the room from the hero's nextRoomObjects at spawn time. Spawned objects are
        // parented under this room's parent.
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
        startSpeed = speed;

        // Diff 1 lengthens both cooldown bounds by 30% (2 s becomes 2.6 s). Diff 3 halves them and
        // scales dmgChance to 80% (50 becomes 40). These overwrite the public fields in place.
        if (PlayerPrefs.GetInt("Diff") == 1)
        {
            MinCooldownDuration = MinCooldownDuration / 100f * 130f;
            MaxCooldownDuration = MaxCooldownDuration / 100f * 130f;
        }

        if (PlayerPrefs.GetInt("Diff") == 3)
        {
            MinCooldownDuration = MinCooldownDuration / 100f * 50f;
            MaxCooldownDuration = MaxCooldownDuration / 100f * 50f;
            dmgChance = dmgChance / 100f * 80f;
        }

        // The float overload of Random.Range can return either bound.
        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
    }

    void Update()
    {
        // Death is checked first in each frame. Every later block is gated on oneDead, which dead
        // sets.
        if (enStats.health <= 0 && !oneDead)
        {
            dead();
        }

        // Reacts only on the frame the stun begins, so the sound plays once per stun.
        if (enStats.stun && !stun)
        {
            enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);

            // Velocity is zeroed only on the ground, so a stun in mid-air does not freeze the
            // enemy in place.
            if (OnGround)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }

            stun = true;
        }

        // Recovery after a DMG reaction. For dmgTakenDuration seconds every combat block below is
        // blocked.
        if (dmgTaken && !oneDead)
        {
            dmgTakenTimer += Time.deltaTime;

            if (dmgTakenTimer >= dmgTakenDuration)
            {
                dmgTakenTimer = 0;
                dmgTaken = false;

                GetComponent<Animator>().SetBool("DmgTaken", false);

                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                // Random.Range(1, 101) returns 1 to 100, so this gives a 70% chance to leap away
                // and a 30% chance to go straight to cooldown.
                int rand = Random.Range(1, 101);

                if (rand <= 70)
                {
                    BACKJUMP();
                }
                else 
                {
                    cooldown = true;
                }
            }
        }

        // Runs on every frame of the stun. It keeps the hurt animation (dType 1) and wipes every
        // state, timer and pending cooldown.
        if (stun && !oneDead)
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
            backJump = false;
            attackTimer = 0;
            cooldown = false;
            cooldownTimer = 0;
            runBack = false;
            dmgTaken = false;
            dmgTakenTimer = 0;

            // The stun ends when EnemyStats clears its flag. The enemy then leaps away 80% of the
            // time and otherwise enters cooldown with a fresh duration.
            if (!enStats.stun)
            {
                GetComponent<Animator>().SetBool("DmgTaken", false);

                stun = false;
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                int rand = Random.Range(1, 101);

                if (rand <= 80)
                {
                    BACKJUMP();
                }
                else
                {
                    cooldown = true;
                }
            }
        }

        // Main loop. At most one of the attack, backJump and runBack flags is set by the code
        // here, and each finishes by handing off to cooldown or BACKJUMP.
        if (agr && !oneDead && !stun && !dmgTaken)
        {
            // Timeline for attack_1: the animation bool is raised between 0.1 s and 0.5 s, dropped
            // to Idle at 3 s, and the state ends at 3.1 s with a 25% chance of leaping away.
            if (attack_1)
            {
                attackTimer += Time.deltaTime;

                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_1", true);
                }
                if (attackTimer >= 3)
                {
                    GetComponent<Animator>().SetBool("Attack_1", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 3.1)
                {
                    attackTimer = 0;
                    attack_1 = false;
                    int rand = Random.Range(1, 101);

                    if (rand <= 25)
                    {
                        BACKJUMP();
                    }
                    else
                    {
                        cooldown = true;
                    }

                    // Faces the hero again after the attack, so the next state starts turned
                    // toward the hero.
                    rot();
                }
            }

            // Timeline for attack_2: the animation starts between 0.1 s and 0.5 s, goes Idle at
            // 2.6 s, ends at 2.8 s, and has a 25% chance of a back jump.
            if (attack_2)
            {
                attackTimer += Time.deltaTime;

                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_2", true);
                }
                if (attackTimer >= 2.6)
                {
                    GetComponent<Animator>().SetBool("Attack_2", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 2.8)
                {
                    attackTimer = 0;
                    attack_2 = false;
                    int rand = Random.Range(1, 101);

                    if (rand <= 25)
                    {
                        BACKJUMP();
                    }
                    else
                    {
                        cooldown = true;
                    }

                    rot();
                }
            }

            // Timeline for attack_3: the animation starts between 0.1 s and 0.5 s, goes Idle at
            // 2.15 s, ends at 2.25 s, and has a 40% chance of a back jump.
            if (attack_3)
            {
                attackTimer += Time.deltaTime;

                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_3", true);
                }
                if (attackTimer >= 2.15)
                {
                    GetComponent<Animator>().SetBool("Attack_3", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 2.25)
                {
                    attackTimer = 0;
                    attack_3 = false;
                    int rand = Random.Range(1, 101);

                    if (rand <= 40)
                    {
                        BACKJUMP();
                    }
                    else
                    {
                        cooldown = true;
                    }

                    rot();
                }
            }

            // Waits for a landing after BACKJUMP. The 0.15 s delay lets the body lift off first,
            // because OnGround can still be true in the first frames after the velocity is set.
            if (backJump)
            {
                attackTimer += Time.deltaTime;

                if (attackTimer >= 0.15 && OnGround)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    attackTimer = 0;

                    GetComponent<Animator>().SetBool("BackJump", false);

                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                    cooldown = true;

                    backJump = false;
                }
            }
            
            // Retreat: FixedUpdate walks the enemy backward while it faces the hero. Afterwards it
            // attacks or returns to cooldown depending on distance.
            if (runBack)
            {
                // attackTimer is 0 only on the first frame, since it grows below, so the duration
                // is rolled once per retreat.
                if (attackTimer <= 0)
                {
                    runBackDuration = Random.Range(0.5f, 1.2f);
                }

                // While enStats.earth is set, the enemy shows Idle or Jump instead of Run, which
                // matches FixedUpdate skipping its movement then.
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

                // RunType 1 marks the backward run. Cooldown sets it back to 0.
                GetComponent<Animator>().SetFloat("RunType", 1);

                // Finishes a pending turn using the rangeToHero stored on the previous frame.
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


                attackTimer += Time.deltaTime;


                // While enStats.lightning is set, no choice is made and the retreat simply
                // continues past its duration.
                if (attackTimer >= runBackDuration && !enStats.lightning)
                {
                    

                    if (OnGround && heightToHero > -3 && heightToHero < 10)
                    {
                        // Within ±22 units, one of the three attacks is chosen with equal odds.
                        if (rangeToHero >= -22 && rangeToHero <= 22)
                        {
                            int rand = Random.Range(1, 4);

                            if (rand == 1) 
                            { 
                                attack_1 = true; 
                            }
                            if (rand == 2) 
                            { 
                                attack_2 = true; 
                            }
                            if (rand == 3) 
                            { 
                                attack_3 = true; 
                            }

                            // Called each time an attack is chosen; retreat and cooldown never
                            // call it.
                            enStats.OpenWound();
                        }

                        // Between 22 and 45 units on either side, only attack_1 or attack_2 can be
                        // chosen. An offset of exactly 22 falls in the close band above.
                        if (rangeToHero >= -45 && rangeToHero < -22 || rangeToHero <= 45 && rangeToHero > 22)
                        {
                            int rand = Random.Range(1, 3);

                            if (rand == 1) 
                            { 
                                attack_1 = true; 
                            }
                            if (rand == 2) 
                            { 
                                attack_2 = true; 
                            }

                            enStats.OpenWound();
                        }

                        // Beyond 45 units, or outside the height band or in the air, the enemy
                        // returns to cooldown to close the distance.
                        if (rangeToHero < -45 || rangeToHero > 45)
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
                    // Faces the hero after the retreat, so the enemy turns back toward the hero
                    // before the next state.
                    rot();
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                }
            }
        }

        // Cooldown: the enemy approaches the hero and waits for its timer before choosing the next
        // move.
        if (cooldown && !oneDead && !stun)
        {
            GetComponent<Animator>().SetFloat("RunType", 0);

            // The 0.4 s turn delay is twice the delay used during the retreat.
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

            // The animation mirrors FixedUpdate's movement rule. The enemy runs when more than 20
            // units away, or when within 20 units but the height offset is outside -1 to 4.
            // Otherwise it idles, and it shows Jump whenever it is off the ground.
            if (!enStats.earth)
            {
                if (rangeToHero < -20 || rangeToHero > 20)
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

                if (rangeToHero >= -20 && rangeToHero <= 20)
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
                if (!OnGround)
                {
                    GetComponent<Animator>().SetBool("Idle", false);
                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("Jump", true);
                }
            }

            // Close attack: the hero must be within ±22 units, with a height offset between -2 and
            // 4, and the enemy on the ground. Between 20 and 22 units the enemy may still be
            // running when this fires.
            if (rangeToHero >= -22 && rangeToHero <= 22 && !enStats.lightning && cooldownTimer >= cooldownDuration
                && heightToHero > -2 && heightToHero < 4 && OnGround)
            {
                // Random.Range(1, 10) returns 1 to 9. Each attack has a 2/9 chance and a retreat
                // has a 3/9 chance.
                int rand = Random.Range(1, 10);

                if (rand == 1 || rand == 2)
                {
                    attack_1 = true;
                    enStats.OpenWound();
                }
                if (rand == 3 || rand == 4)
                {
                    attack_2 = true;
                    enStats.OpenWound();
                }
                if (rand == 5 || rand == 6)
                {
                    attack_3 = true;
                    enStats.OpenWound();
                }
                if (rand == 7 || rand == 8 || rand == 9)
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

            // Mid-range attack: the enemy must wait twice the duration (3 s becomes 6 s) and
            // accepts a looser height band. Because the same timer keeps running, closing to
            // within 22 units switches to the shorter wait.
            if ((rangeToHero >= -45 && rangeToHero < -22 || rangeToHero <= 45 && rangeToHero > 22) && !enStats.lightning)
            {
                if (cooldownTimer >= cooldownDuration*2 && heightToHero > -3 && heightToHero < 10 && OnGround)
                {
                    int rand = Random.Range(1, 3);

                    if (rand == 1) { attack_1 = true; }
                    if (rand == 2) { attack_2 = true; }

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
    /// Moves the transform directly rather than through the Rigidbody2D. transform.right points
    /// toward the hero once the enemy has turned, so cooldown steps forward and runBack steps
    /// backward at the same speed.
    /// </summary>
    private void FixedUpdate()
    {
        if (!oneDead && cooldown && !stun && !dmgTaken && !enStats.earth)
        {
            // Uses the same distance and height thresholds as the cooldown animation, so the
            // enemy's movement matches its Run animation.
            if (rangeToHero < -20 || rangeToHero > 20)
            {
                transform.position += transform.right * speed * Time.fixedDeltaTime;
            }


            if (rangeToHero >= -20 && rangeToHero <= 20)
            {
                if (heightToHero < -1 || heightToHero > 4)
                {
                    transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
            }
        }

        if (!oneDead && runBack && !stun && !dmgTaken && !enStats.earth)
        {
            transform.position += transform.right * (-speed) * Time.fixedDeltaTime;
        }
    }

    private void dead()
    {
        // Writes 1 under this enemy's key in PlayerPrefs, which persists across sessions.
        PlayerPrefs.SetInt(enStats.enemyKey, 1);

        if (fightZone != null)
        {
            fightZone.GetComponent<FightZone>().enemyDead();
        }

        // Clearing agr stops the main loop. oneDead, set at the end of this method, blocks the
        // remaining blocks.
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
        GetComponent<Animator>().SetBool("BackJump", false);
        GetComponent<Animator>().SetBool("DmgTaken", false);

        enStats.hero.GetComponent<HeroStats>().kills += 1;

        enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true;

        enStats.bestiaryButton.interactable = true;

        // Russian, Ukrainian and Belarusian system languages get stateText; all others get
        // EngStateText. The same rule is used for both trophy texts below.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
        }
        else
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
        }

        enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp);

        // Random.Range(0, 101) returns 0 to 100, so chanceToDrop 100 always drops and a negative
        // value never does.
        int rand = Random.Range(0, 101);

        if (chanceToDrop >= rand)
        {
            // Random.Range(0, 2) returns 0 or 1, so each trophy is equally likely.
            int rand1 = Random.Range(0, 2);
            if (rand1 == 0)
            {
                // Spawned 4 units above the enemy, parented under the room's parent. Number 2 is
                // given to this trophy and 3 to the other.
                GameObject trophy = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophy.GetComponent<GetEquip>().itemScript = trophyScript_1;
                trophy.GetComponent<GetEquip>().Number = 2;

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

            if (rand1 == 1)
            {
                GameObject trophy = Instantiate(trophyObject_2, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophy.GetComponent<GetEquip>().itemScript = trophyScript_2;
                trophy.GetComponent<GetEquip>().Number = 3;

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
    /// Takes effect only on its first call. It starts the loop in cooldown, already facing the
    /// hero.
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
    /// Turns the enemy instantly, with no delay, and refreshes rangeToHero. An offset of exactly 0
    /// leaves the rotation unchanged.
    /// </summary>
    private void rot()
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
    /// Two independent rolls from 0 to 99 must both pass. For example, percent 30 with dmgChance 50
    /// passes about 31% × 51%, roughly 16% of the time. This method changes no health; it only
    /// plays the hit reaction.
    /// </summary>
    public void DMG(int percent)
    {
        float per = Random.Range(0, 100);
        float dmgChan = Random.Range(0, 100);

        if (percent >= per && dmgChance >= dmgChan && enStats.health > 0 && !enStats.stun)
        {
            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;

            // Pushes the enemy away from the hero at dmgTakenPush speed.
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
            backJump = false;
            attackTimer = 0;
            runBack = false;

            cooldown = false;
            // Gives the next cooldown a head start: a duration of 5 s starts the timer at 2 s.
            // When recovery ends, the duration is rerolled but this timer is kept.
            cooldownTimer = cooldownDuration / 2.5f;

            dmgTaken = true;
        }
    }

    public void WHOOSHSOUND()
    {
        enStats.hero.GetComponent<HeroController>().play(whoosh);
    }

    public void DEADWEAPDUST()
    {
        enStats.hero.GetComponent<HeroController>().play(deadSoundWeapDust);
    }

    /// <summary>
    /// Aims lookAtObj at the hero's centerHero, then spawns the missile at the spawn point's
    /// current position and rotation and gives it the hero as its target.
    /// </summary>
    public void LGHTMISSILE()
    {
        lookAtObj.LookAt(enStats.hero.GetComponent<HeroStats>().centerHero);

        GameObject lghtmsl = Instantiate(lghtMissile, lghtMissileSpawn.position, lghtMissileSpawn.rotation, room.transform.parent);
        lghtmsl.GetComponent<EnemyDamage>().hero = enStats.hero;
        enStats.hero.GetComponent<HeroController>().play(missileSpawn);
        enStats.hero.GetComponent<HeroController>().play(enStats.hero.GetComponent<HeroMagic>().FireSword_1_Sound);
    }

    /// <summary>
    /// Spawns the pillar at the hero's position at the moment of the call.
    /// </summary>
    public void PILLARSPAWN()
    {
        GameObject plr = Instantiate(pillar, enStats.hero.transform.position, Quaternion.identity, room.transform.parent);
        plr.GetComponent<EnemyDamage>().hero = enStats.hero;
        plr.GetComponent<playSoundEvent>().hero = enStats.hero;
        enStats.hero.GetComponent<HeroController>().play(enStats.hero.GetComponent<HeroMagic>().FireSword_1_Sound);
    }

    /// <summary>
    /// rot runs first, so the leap always goes away from the hero. When the enemy faces right, the
    /// velocity is (-62, 21). While enStats.earth is set, the enemy enters cooldown instead.
    /// </summary>
    public void BACKJUMP()
    {
        if (!enStats.earth)
        {
            rot();

            if (!rotateLeft)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-62, 21);
            }

            if (rotateLeft)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(62, 21);
            }

            enStats.hero.GetComponent<HeroController>().play(jumpSound);

            backJump = true;

            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("BackJump", true);

            // cooldownTimer is left untouched, so any head start from DMG carries into the
            // cooldown that follows the landing.
            cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
        }
        else
        {
            cooldown = true;
        }
    }

    /// <summary>
    /// Re-reads the room from the hero's nextRoomObjects, so later spawns are parented under the
    /// new room's parent.
    /// </summary>
    public void roomUpdate()
    {
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    }
}
