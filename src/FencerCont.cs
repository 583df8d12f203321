/*
 * Runs a single enemy's fight behaviour as a set of state flags: three attacks, running back,
 * cooldown, a hurt state, a stun and death. Update advances whichever flag is set, using its
 * timer, and mirrors it onto Animator parameters. FixedUpdate moves the transform using the
 * last-read offsets to the hero. After AGR switches the enemy on, cooldown chases or waits and
 * then picks an attack or a run-back. Each attack runs its timeline and returns to cooldown. DMG
 * and the stun flag on EnemyStats can interrupt any state, and dead() ends everything once.
 */
using UnityEngine;
using UnityEngine.UI;

public class FencerCont : MonoBehaviour
{
    /// <summary>
    /// Set only by AGR() here. While it is false, Update skips the attack and run-back branch.
    /// </summary>
    public bool agr;

    public float speed;
    public float startSpeed;
    /// <summary>
    /// Hero x minus own x, so positive means the hero is to the right. Update, rot, rollRot and DMG
    /// refresh it, and FixedUpdate moves on whatever value was stored last.
    /// </summary>
    public float rangeToHero;
    public float heightToHero;
    /// <summary>
    /// When the hero crosses to the other side, rotateReady is set, and the turn happens only after
    /// rotateTimer passes 0.2 s while running back or 0.4 s in cooldown.
    /// </summary>
    private bool rotateReady;
    private float rotateTimer;
    /// <summary>
    /// True when the transform is turned 180° about Y. The push and jump methods read it to mirror
    /// their X velocity.
    /// </summary>
    public bool rotateLeft;

    /// <summary>
    /// Shared by whichever attack or run-back is active and reset to 0 at every hand-over.
    /// FixedUpdate also reads it to time the attack_3 dash.
    /// </summary>
    private float attackTimer;

    /// <summary>
    /// Each attack flag drives its own timeline in Update. The selection branches set one of them
    /// at a time and call enStats.OpenWound with it.
    /// </summary>
    public bool attack_1;
    public bool attack_2;
    /// <summary>
    /// Velocity set by AT_2_JUMP. X is negated when facing left.
    /// </summary>
    public float jumpX;
    public float jumpY;
    public bool attack_3;
    /// <summary>
    /// Prefab spawned by INSTSURIK at surikSpawn.
    /// </summary>
    public GameObject surik;
    public Transform surikSpawn;

    public bool runBack;
    /// <summary>
    /// Rolled between 0.5 and 1.2 s on the first frame of a run-back.
    /// </summary>
    private float runBackDuration;

    /// <summary>
    /// Written by FencerGround from trigger contacts with "Ground" colliders.
    /// </summary>
    public bool OnGround;

    /// <summary>
    /// Elapsed time and the current target for a cooldown. The target is rerolled between
    /// MinCooldownDuration and MaxCooldownDuration at each state change. Start scales both bounds
    /// by the "Diff" setting.
    /// </summary>
    private float cooldownTimer;
    private float cooldownDuration;
    public float MinCooldownDuration;
    public float MaxCooldownDuration;
    public bool cooldown;

    /// <summary>
    /// Local copy of enStats.stun, used to catch the moment the stun starts so the sound and the
    /// velocity stop happen once.
    /// </summary>
    private bool stun;

    private bool dmgTaken;
    /// <summary>
    /// Hurt state entered by DMG. It lasts dmgTakenDuration seconds.
    /// </summary>
    private float dmgTakenTimer;
    public float dmgTakenDuration;
    /// <summary>
    /// Horizontal speed applied away from the hero by DMG. dmgChance is a percent compared against
    /// a roll of 0–99.
    /// </summary>
    public float dmgTakenPush;
    public float dmgChance;

    /// <summary>
    /// On death, one of the two trophy prefabs may spawn. The matching script object is handed to
    /// its GetEquip.
    /// </summary>
    public GameObject trophyObject_1;
    public GameObject trophyObject_2;
    public GameObject trophyScript_1;
    public GameObject trophyScript_2;
    /// <summary>
    /// Percent-like drop chance compared against a roll of 0–100 in dead().
    /// </summary>
    public int chanceToDrop;

    private EnemyStats enStats;

    /// <summary>
    /// Obj_1 of the hero's nextRoomObjects. Its parent becomes the parent of spawned projectiles
    /// and trophies, and roomUpdate re-reads it.
    /// </summary>
    private GameObject room;

    /// <summary>
    /// Set at the end of dead(). Every state branch checks it, so death runs once and all behaviour
    /// stops.
    /// </summary>
    private bool oneDead;

    /// <summary>
    /// Optional. When set, dead() notifies its FightZone.
    /// </summary>
    public GameObject fightZone;

    [Header("ЗВУКИ")]
    public AudioClip whoosh;
    public AudioClip jumpSound;
    public AudioClip tinkle;
    public AudioClip surikSound;
    public AudioClip dmgTakenSound;

    public AudioClip deadSound;

    /// <summary>
    /// EnemyStats must exist on this object, and its hero must carry HeroStats with a
    /// nextRoomObjects that has LinkToObjects. Otherwise the lookups here throw.
    /// </summary>
    void Start()
    {
        enStats = GetComponent<EnemyStats>();
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
        startSpeed = speed;

        // For example, MinCooldownDuration 2 becomes 2.6 when "Diff" is 1. With "Diff" 3 it
        // becomes 1, and dmgChance 50 drops to 40. Any other value leaves all three unchanged.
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
        // Random.Range with floats can return either bound.
        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
    }


    void Update()
    {
        // Because dead() sets oneDead, this fires on the first frame health is 0 or below and
        // never again.
        if (enStats.health <= 0 && !oneDead)
        {
            dead();
        }

        // Runs only on the frame the external stun begins. The velocity is zeroed only on the
        // ground, so an airborne enemy keeps falling.
        if (enStats.stun && !stun)
        {
            enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
            if(OnGround)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
            stun = true;
        }

        // When the hurt time runs out, the enemy either counterattacks or returns to cooldown.
        if(dmgTaken && !oneDead)
        {
            dmgTakenTimer += Time.deltaTime;
            if (dmgTakenTimer >= dmgTakenDuration)
            {
                dmgTakenTimer = 0;
                dmgTaken = false;
                GetComponent<Animator>().SetBool("DmgTaken", false);
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                // Random.Range(1, 101) gives 1–100, so this is a 40% counter with attack_3. The
                // counter needs both lightning and earth to be false; otherwise the enemy goes
                // back to cooldown.
                int rand = Random.Range(1, 101);
                if (rand <= 40 && enStats.lightning == false && enStats.earth == false)
                {
                    attack_3 = true;
                    enStats.OpenWound();
                }
                else
                {
                    cooldown = true;
                }
            }
        }

        // While stunned, every frame clears all action flags and timers and holds the DmgTaken
        // animation with dType 1. This keeps anything set elsewhere from running until the stun
        // ends.
        if(stun && !oneDead)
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
            attackTimer = 0;
            cooldown = false;
            cooldownTimer = 0;
            runBack = false;
            dmgTaken = false;
            dmgTakenTimer = 0;
            // When EnemyStats releases the stun, the same 40% choice as the hurt recovery decides
            // between an attack_3 counter and cooldown.
            if (enStats.stun == false)
            {
                GetComponent<Animator>().SetBool("DmgTaken", false);
                stun = false;
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                int rand = Random.Range(1, 101);
                if (rand <= 40 && enStats.lightning == false && enStats.earth == false)
                {
                    attack_3 = true;
                    enStats.OpenWound();
                }
                else
                {
                    cooldown = true;
                }
            }
        }

        // Attacks and run-back advance only while aggroed and not dead, stunned or hurt. Their
        // timers freeze during a hurt state, but DMG has already reset them.
        if (agr && !oneDead && !stun && !dmgTaken)
        {
            if (attack_1)
            {
                attackTimer += Time.deltaTime;
                // attack_1 timeline: the animation bool is raised between 0.1 and 0.5 s, Idle is
                // shown from 2.9 s, and at 3.1 s the state ends in cooldown facing the hero.
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_1", true);
                }
                if (attackTimer >= 2.9)
                {
                    GetComponent<Animator>().SetBool("Attack_1", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 3.1)
                {
                    attackTimer = 0;
                    attack_1 = false;
                    cooldown = true;
                    rot();
                }
            }

            if (attack_2)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_2", true);
                }
                // Idle is raised only once grounded, but the state ends at 2.6 s even if the enemy
                // is still airborne.
                if (attackTimer >= 2.4 && OnGround)
                {
                    GetComponent<Animator>().SetBool("Attack_2", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 2.6)
                {
                    attackTimer = 0;
                    attack_2 = false;
                    cooldown = true;
                    rot();
                }
            }

            // attack_3 timeline. FixedUpdate dashes forward while attackTimer is between 0.1 and
            // 0.68 s, and the state ends at 2.4 s.
            if (attack_3)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                {
                    GetComponent<Animator>().SetBool("Attack_3", true);
                }
                if (attackTimer >= 2.1 && OnGround)
                {
                    GetComponent<Animator>().SetBool("Attack_3", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 2.4)
                {
                    attackTimer = 0;
                    attack_3 = false;
                    cooldown = true;
                    rot();
                }
            }

            if (runBack)
            {
                // attackTimer is 0 only on the run-back's first frame, because it grows below. So
                // the duration is rolled once per run-back.
                if (attackTimer <= 0)
                {
                    runBackDuration = Random.Range(0.5f, 1.2f);
                }
                // When earth is set, only Idle or Jump is shown. FixedUpdate also skips the
                // backward movement, so the enemy stands still.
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
                GetComponent<Animator>().SetFloat("RunType", 1);

                // Delayed turn: the enemy faces the hero's side 0.2 s after the hero crosses over.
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

                rangeToHero = (GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x);
                heightToHero = (GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y);
                // Arms the delayed turn only when facing away from the hero. At a range of exactly
                // 0 nothing changes.
                if (rangeToHero > 0 && rotateLeft && !rotateReady)
                {
                    rotateReady = true;
                }
                if (rangeToHero < 0 && !rotateLeft && !rotateReady)
                {
                    rotateReady = true;
                }

                attackTimer += Time.deltaTime;
                // While lightning is set, the run-back never ends, because this check keeps
                // failing.
                if (attackTimer >= runBackDuration && enStats.lightning == false)
                {
                    // A follow-up needs the enemy on the ground and the hero between 2 units below
                    // and 4 above. Otherwise it falls back to cooldown.
                    if (OnGround && heightToHero > -2 && heightToHero < 4)
                    {
                        // Within 16 units, Random.Range(1, 4) picks attack_1, attack_2 or attack_3
                        // with equal odds.
                        if (rangeToHero >= -16 && rangeToHero <= 16)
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
                            enStats.OpenWound();
                        }
                        // Between 16 and 35 units it always dashes with attack_3, and beyond 35 it
                        // returns to cooldown. The three bands cover every range with no overlap.
                        if ((rangeToHero >= -35 && rangeToHero < -16) || (rangeToHero <= 35 && rangeToHero > 16))
                        {
                            attack_3 = true;
                            enStats.OpenWound();
                        }
                        if (rangeToHero < -35 || rangeToHero > 35)
                        {
                            cooldown = true;
                        }
                    }
                    else
                    {
                        cooldown = true;
                    }
                    // Clears movement animations and faces the hero. When an attack was picked,
                    // cooldown is not set here; the attack's own end sets it.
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

        // Cooldown is not gated on agr or dmgTaken. DMG clears cooldown, so it cannot overlap a
        // hurt state.
        if (cooldown && !oneDead && !stun)
        {
            GetComponent<Animator>().SetFloat("RunType", 0);
            // Same delayed turn as in the run-back, but with a 0.4 s delay.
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

            rangeToHero = (GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x);
            heightToHero = (GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y);
            if (rangeToHero > 0 && rotateLeft && !rotateReady)
            {
                rotateReady = true;
            }
            if (rangeToHero < 0 && !rotateLeft && !rotateReady)
            {
                rotateReady = true;
            }

            cooldownTimer += Time.deltaTime;

            // These animation choices match FixedUpdate's movement rule: run when more than 9
            // units away horizontally, or when close but the hero is over 1 unit below or over 4
            // above. Otherwise idle.
            if (enStats.earth == false)
            {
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

            // Close attack: within 16 units, grounded, and the hero between 2 below and 4 above,
            // once cooldownTimer reaches cooldownDuration.
            if (rangeToHero >= -16 && rangeToHero <= 16 && enStats.lightning == false && cooldownTimer >= cooldownDuration && heightToHero > -2 && heightToHero < 4 && OnGround)
            {
                // Random.Range(1, 5) gives 1–4. So each attack has a 25% chance, and the other 25%
                // starts a run-back without OpenWound.
                int rand = Random.Range(1, 5);
                if (rand == 1)
                {
                    attack_1 = true;
                    enStats.OpenWound();
                }
                if (rand == 2)
                {
                    attack_2 = true;
                    enStats.OpenWound();
                }
                if (rand == 3)
                {
                    attack_3 = true;
                    enStats.OpenWound();
                }
                if (rand == 4)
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
            // Mid-range, 16 to 35 units, waits twice as long before a dash. For example, with a
            // cooldownDuration of 1.5 the close attack can start after 1.5 s and the mid-range
            // attack_3 after 3 s.
            if (((rangeToHero >= -35 && rangeToHero < -16) || (rangeToHero <= 35 && rangeToHero > 16)) && enStats.lightning == false)
            {
                if (cooldownTimer >= cooldownDuration * 2 && heightToHero > -2 && heightToHero < 4 && OnGround)
                {
                    attack_3 = true;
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
    /// Movement uses transform.right, which points left after the 180° turn, so positive speed
    /// always moves the way the enemy faces.
    /// </summary>
    private void FixedUpdate()
    {
        if (!oneDead && cooldown && !stun && !dmgTaken && enStats.earth == false)
        {
            // With speed 10 and a 0.02 s fixed step, each step moves 0.2 units toward the facing
            // side.
            if (rangeToHero < -9 || rangeToHero > 9)
            {
                transform.position += transform.right * speed * Time.fixedDeltaTime;
            }
            if (rangeToHero >= -9 && rangeToHero <= 9)
            {
                if (heightToHero < -1 || heightToHero > 4)
                {
                    transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
            }
        }

        if (!oneDead && runBack && !stun && !dmgTaken && enStats.earth == false)
        {
            // Moves backward at speed / 1.75, so speed 14 gives 8 units per second.
            transform.position += transform.right * (-speed / 1.75f) * Time.fixedDeltaTime;
        }

        // The dash runs at 1.75 × speed. With speed 10 that is 17.5 units per second over roughly
        // 0.58 s, about 10 units.
        if (!oneDead && attack_3 && !stun && !dmgTaken)
        {
            if (attackTimer >= 0.1 && attackTimer <= 0.68)
            {
                transform.position += transform.right * (speed * 1.75f) * Time.fixedDeltaTime;
            }
        }
    }

    /// <summary>
    /// Death bookkeeping. It records the kill, notifies the fight zone, grants rewards, unlocks
    /// bestiary entries, may drop a trophy and plays the death animation.
    /// </summary>
    void dead()
    {
        // Stores 1 under this enemy's PlayerPrefs key.
        PlayerPrefs.SetInt(enStats.enemyKey, 1);
        if (fightZone != null)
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
        // Counts the kill on the hero and makes the bestiary button usable.
        enStats.hero.GetComponent<HeroStats>().kills++;
        enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true;
        enStats.bestiaryButton.interactable = true;
        // Russian, Ukrainian and Belarusian system languages get stateText; every other language
        // gets EngStateText. The trophy texts below use the same rule.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
        }
        else
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
        }
        enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp);
        // The roll is 0–100 inclusive, so chanceToDrop 30 drops on 31 of 101 outcomes. A value of
        // 100 or more always drops, and 0 still drops on a roll of 0.
        int rand = Random.Range(0, 101);
        if (chanceToDrop >= rand)
        {
            // A 50/50 choice between the two trophies, each with its own bestiary text to unlock.
            int rand2 = Random.Range(0, 2);
            if (rand2 == 0)
            {
                // Spawned 4 units above the enemy, under the room object's parent.
                GameObject trophyObj = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophyObj.GetComponent<GetEquip>().itemScript = trophyScript_1;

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
            if (rand2 == 1)
            {
                GameObject trophyObj = Instantiate(trophyObject_2, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                trophyObj.GetComponent<GetEquip>().itemScript = trophyScript_2;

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
        // Set last, so the checks above still ran against a living state.
        oneDead = true;
    }

    /// <summary>
    /// Only the first call has an effect. It switches on aggro, starts in cooldown and faces the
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
    /// Turns instantly toward the hero. At a range of exactly 0 the current facing is kept. After
    /// death it does nothing.
    /// </summary>
    void rot()
    {
        if (!oneDead)
        {
            rangeToHero = (GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x);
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
    /// Both rolls are integer Random.Range calls giving 0–99. With percent 30 the first check
    /// passes on 31 of 100 rolls, and it must also pass the dmgChance roll. No hit lands while dead
    /// or stunned.
    /// </summary>
    public void DMG(int percent)
    {
        float rand = Random.Range(0, 100);
        float randDmgChance = Random.Range(0, 100);
        if (percent >= rand && dmgChance >= randDmgChance && enStats.health > 0 && !enStats.stun)
        {
            // Knocks the enemy away from the hero: a hero on the right gives a negative X
            // velocity. The vertical velocity is replaced with 0.
            rangeToHero = (GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x);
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
            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            attackTimer = 0;
            runBack = false;
            cooldown = false;
            // The next cooldown starts 40% of the way through the current duration. For example, a
            // duration of 2 gives a timer of 0.8, checked against the value rerolled on recovery.
            cooldownTimer = cooldownDuration / 2.5f;
            dmgTaken = true;
        }
    }

    /// <summary>
    /// Sound helpers that play through the hero's HeroController.
    /// </summary>
    public void WHOOSHSOUND()
    {
        enStats.hero.GetComponent<HeroController>().play(whoosh);
    }
    /// <summary>
    /// Sets the velocity to 40 units per second in the facing direction and zeroes the vertical
    /// velocity. PUSH_2 does the same at 55.
    /// </summary>
    public void PUSH_1()
    {
        if (!rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(40, 0);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-40, 0);
        }
    }
    public void PUSH_2()
    {
        if (!rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(55, 0);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-55, 0);
        }
    }
    /// <summary>
    /// The jump mirrors only X by facing, and Y is always jumpY upward.
    /// </summary>
    public void AT_2_JUMP()
    {
        enStats.hero.GetComponent<HeroController>().play(jumpSound);
        if (!rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(jumpX, jumpY);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-jumpX, jumpY);
        }
    }
    /// <summary>
    /// If the hero's ice flag is set, cancels attack_1 and switches straight to a run-back facing
    /// the hero.
    /// </summary>
    public void at_2_ice()
    {
        if (enStats.hero.GetComponent<HeroController>().ice)
        {
            GetComponent<Animator>().SetBool("Attack_1", false);
            attackTimer = 0;
            attack_1 = false;

            runBack = true;
            rot();
        }
    }
    /// <summary>
    /// Within 22 units it faces either way with 50/50 odds, since Random.Range(1, 3) gives 1 or 2.
    /// Farther away it faces the hero through rot.
    /// </summary>
    public void rollRot()
    {
        rangeToHero = (GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x);
        if (rangeToHero >= -22 && rangeToHero <= 22)
        {
            int rand = Random.Range(1, 3);
            if (rand == 1)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
                rotateLeft = false;
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
                rotateLeft = true;
            }
        }
        else
        {
            rot();
        }
    }

    public void JUMPSOUND()
    {
        enStats.hero.GetComponent<HeroController>().play(jumpSound);
    }

    public void TINKLESOUND()
    {
        enStats.hero.GetComponent<HeroController>().play(tinkle);
    }

    /// <summary>
    /// The projectile takes the enemy's rotation, so it points the way the enemy faces. It is given
    /// the hero reference for its EnemyDamage.
    /// </summary>
    public void INSTSURIK()
    {
        GameObject n_surik = Instantiate(surik, surikSpawn.position, transform.rotation, room.transform.parent);
        n_surik.GetComponent<EnemyDamage>().hero = enStats.hero;
        enStats.hero.GetComponent<HeroController>().play(surikSound);
        enStats.hero.GetComponent<HeroController>().play(whoosh);
    }
    /// <summary>
    /// Re-reads the room object the same way Start does, so new spawns are parented under the
    /// current room's parent.
    /// </summary>
    public void roomUpdate()
    {
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    }
}
