/*
 * Runs a werewolf enemy as a set of boolean phase flags: a cooldown phase that chases the hero and
 * picks an attack, three timed attacks, a back-dash, a run-away phase, a damage stagger, a stun
 * and death. Update advances whichever flags are set, using the shared attackTimer and
 * cooldownTimer, and switches Animator parameters to match. FixedUpdate moves the transform for
 * the chase, the run-away and the attack-3 dash. EnemyStats supplies health, stun, the earth and
 * lightning flags and the hero, and WerewolfGround writes OnGround. The public upper-case methods
 * that apply jumps, lunges and sounds are never called inside this class, so they are triggered
 * from outside it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WerewolfCont : MonoBehaviour {

    public bool agr; // флаг агрессии (меняет OnAggressive (скрипт EnemyStats))
    public float speed;
    public float startSpeed; //скорость
    /// <summary>
    /// Signed horizontal offset, hero.x minus own x, so positive means the hero is to the right. It
    /// is recomputed only in the cooldown and runBack blocks, rot and DMG, and FixedUpdate reads
    /// whatever value was stored last.
    /// </summary>
    public float rangeToHero; //расстояние до героя
    /// <summary>
    /// Signed vertical offset, hero.y minus own y. It is used to skip attacks unless the hero is
    /// roughly level, from -2 to 4.
    /// </summary>
    public float heightToHero;
    /// <summary>
    /// Set when the hero has crossed to the side the werewolf is not facing. The actual turn waits
    /// for rotateTimer, which gives a short delay instead of an instant flip.
    /// </summary>
    bool rotateReady;
    float rotateTimer;
    /// <summary>
    /// True after a 180 degree Y rotation. That rotation makes transform.right point left, which is
    /// the world direction that FixedUpdate movement and the dash velocities rely on.
    /// </summary>
    public bool rotateLeft;
    /// <summary>
    /// Shared by every attack, backDash and runBack, so only one of those flags should be active at
    /// a time. Each phase resets it to 0 when it finishes.
    /// </summary>
    float attackTimer; // таймер атаки 
    public bool attack_1; // флаг первой атаки
    /// <summary>
    /// Marks the second half of attack 1, after the timer has been jumped to 10.
    /// </summary>
    bool at_1; // флаг первой атаки 1_1
    public bool attack_2; // флаг второй атаки
    public bool attack_3; // флаг третьей атаки
    /// <summary>
    /// Raised by AT_3_RUN. While it is set, the attack-3 timer is paused and FixedUpdate dashes
    /// forward at 2.5 times speed.
    /// </summary>
    bool at_3_run; //флаг бега атаки 3
    public bool backDash;
    public bool runBack;
    float runBackDuration; // продолжительность отбегания в сторону от игрока
    /// <summary>
    /// Written only by the WerewolfGround trigger callbacks. Landing checks, velocity resets and
    /// the jump impulses all depend on it.
    /// </summary>
    public bool OnGround;

    float cooldownTimer;
    /// <summary>
    /// Seconds of cooldown before a short-range attack can start, rerolled between the min and max
    /// limits. The long-range lunge waits twice this long.
    /// </summary>
    float cooldownDuration; // длительность кулдауна между атаками
    public float MinCooldownDuration;
    public float MaxCooldownDuration;
    public bool cooldown;

    /// <summary>
    /// Local copy of enStats.stun, so the sound and stop on entering a stun run on one frame only.
    /// </summary>
    bool stun;

    bool dmgTaken;
    float dmgTakenTimer;
    public float dmgTakenDuration;
    public float dmgTakenPush;
    /// <summary>
    /// Percent resistance roll used by DMG: a hit staggers only if a 0..99 roll is at or below this
    /// value.
    /// </summary>
    public float dmgChance;

    public GameObject trophyObject_1;
    public GameObject trophyObject_2;
    public GameObject trophyScript_1;
    public GameObject trophyScript_2;
    /// <summary>
    /// Compared against a 0..100 roll. For example, 30 drops a trophy on rolls 0..30, which is 31
    /// of 101 outcomes.
    /// </summary>
    public int chanceToDrop; // шанс упадения трофея 

    EnemyStats enStats; // ссылка на скрипт EnemyStats (стэтистика врага)
    /// <summary>
    /// Object whose parent becomes the parent of spawned trophies. It is refreshed by roomUpdate.
    /// </summary>
    GameObject room;

    /// <summary>
    /// Set at the end of dead(). It keeps the death code from running again and blocks every other
    /// phase.
    /// </summary>
    bool oneDead; //флаг смерти
    /// <summary>
    /// Optional. When it is set, it is told through enemyDead() that this enemy died.
    /// </summary>
    public GameObject fightZone; // зона боя, для отчета о смерти врага

    [Header("ЗВУКИ")]
    public AudioClip whoosh;
    public AudioClip jumpSound;
    public AudioClip backDashSound;
    public AudioClip dmgTakenSound;
    public AudioClip deadSound;
    public AudioClip deadWeapDust;

    void Start () {
        // Cached here and used throughout Update, so Update and the event methods depend on Start
        // having run first.
        enStats = GetComponent<EnemyStats>();
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
        startSpeed = speed;
        // Difficulty 1 stretches both cooldown limits to 130 percent, so 2..4 seconds becomes
        // 2.6..5.2. Difficulty 3 halves them and cuts dmgChance to 80 percent, so 50 becomes 40.
        // Any other value leaves the Inspector numbers unchanged.
        if (PlayerPrefs.GetInt("Diff") == 1)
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
        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
    }


    void Update () {
        // Death is checked first each frame. oneDead then makes every later block in this frame
        // and in later frames skip.
        if (enStats.health <= 0&&!oneDead) // проверка на смерть
        { dead(); }
        if (enStats.stun && !stun) // проверка на словицию "Stun" (скрипт EnemyStats)
        {
            enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
            // Horizontal speed is zeroed only on the ground, so a werewolf stunned in the air
            // keeps its momentum while it falls.
            if (OnGround) { GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0); }
            stun = true;
        }
        // The stagger lasts dmgTakenDuration. After that it ends with a rerolled cooldown and a
        // 1..100 roll: 65 or less (65 percent) back-dashes, otherwise it goes back to chasing.
        if (dmgTaken && !oneDead)
        { // таймер оглушения при получении урона (иначе аниматор не переключится в нужную анимацию)
            dmgTakenTimer += Time.deltaTime;
            if (dmgTakenTimer >= dmgTakenDuration)
            {
                dmgTakenTimer = 0;
                dmgTaken = false;
                GetComponent<Animator>().SetBool("DmgTaken", false);
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                int Ch = Random.Range(1, 101);
                if (Ch <= 65) { BACKDASH(); }
                else { cooldown = true; }
                
            }

        }
        // Runs every frame of the stun, clearing all phase flags and timers again. Any flag set
        // from outside during the stun is wiped until enStats.stun turns false, and then the
        // werewolf always tries a back-dash.
        if (stun && !oneDead) // если enStats.stun == true,то обнуляем всю информацию об атаках и переключаемся в анимацию "оглушения"
        {
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetFloat("RunType", 0);
            GetComponent<Animator>().SetBool("Attack_1", false);
            GetComponent<Animator>().SetBool("Attack_1_1", false);
            GetComponent<Animator>().SetBool("Attack_2", false);
            GetComponent<Animator>().SetBool("Attack_3", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("BackDash", false);
            GetComponent<Animator>().SetBool("DmgTaken", true);
            GetComponent<Animator>().SetFloat("dType", 1);

            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            backDash = false;
            at_1 = false;
            at_3_run = false;
            attackTimer = 0;
            cooldown = false;
            cooldownTimer = 0;
            runBack = false;
            dmgTaken = false;
            dmgTakenTimer = 0;
            if (!enStats.stun) // проверка когда "оглушение закончено (sinInvoke)
            {
                GetComponent<Animator>().SetBool("DmgTaken", false);
                stun = false;
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                BACKDASH();
            }
        }
        // Attacks, back-dash and run-away advance only while aggressive and not stunned, staggered
        // or dead. The cooldown chase below has its own guard.
        if (agr && !oneDead && !stun && !dmgTaken) //проверка на флаги агрессии от EnemyStats, оглушения и получения урона
        {
            if (attack_1) // ПЕРВАЯ АТАКА
            {
                
                attackTimer += Time.deltaTime;
                // Attack_1 is raised on any frame inside the 0.1..0.5 second window and stays set
                // until the ground check below clears it.
                if (attackTimer >= 0.1 && attackTimer <= 0.5) //включаем анимацию с 0,1 секунды (иначе анимация прерывается)
                { GetComponent<Animator>().SetBool("Attack_1", true); }
                // The second leap starts only once the werewolf is back on the ground after at
                // least 1.2 seconds. While it is still airborne, attack 1 simply waits.
                if (attackTimer >= 1.2 && OnGround && !at_1) // 1.2 секунды для графичной отработки первого прыжка (овер)
                {
                    GetComponent<Animator>().SetBool("Attack_1", false);
                    GetComponent<Animator>().SetBool("Attack_1_1", true);
                    // The timer jumps to 10 so the same timer can measure the second half. For
                    // example, 11.5 means 1.5 seconds after the second leap began.
                    attackTimer = 10; //после 1.2 секунд  перед отработкой 1_1_овера обнуляем таймер
                    at_1 = true;
                }
                // From 11.5 seconds onward, the idle or jump pose is chosen each frame from
                // OnGround, until the landing check below ends the attack.
                if (attackTimer >= 11.5 && at_1) // 11.5 и 11.6 - для графичной отработки второго прыжка (овер)
                {
                    GetComponent<Animator>().SetBool("Attack_1_1", false);
                    if (OnGround)
                    { GetComponent<Animator>().SetBool("Idle", true);
                        GetComponent<Animator>().SetBool("Jump",false); }
                    else
                    { GetComponent<Animator>().SetBool("Jump", true);
                        GetComponent<Animator>().SetBool("Idle", false);
                    }

                }
                // The attack ends only once the werewolf has landed. A 1..100 roll of 70 or less
                // (70 percent) goes back to chasing, otherwise it back-dashes, and it then turns
                // to face the hero.
                if (attackTimer >= 11.6 && at_1 && OnGround)
                { // конец первой атаки (в том числе всей второй атаки)
                    attackTimer = 0;
                    attack_1 = false;
                    at_1 = false;
                    float Ch = Random.Range(1, 101);
                    if (Ch <= 70) { cooldown = true; } // включаем кд перед следующей атакой
                    else { BACKDASH(); } 
                    rot();
                }

            }
            if (attack_2) //ВТОРАЯ АТАКА
            {
               
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                { GetComponent<Animator>().SetBool("Attack_2", true); }
                // Attack 2 lasts a fixed 2.3 seconds. From 2.2 seconds the Idle pose is shown for
                // the last tenth of a second.
                if (attackTimer >= 2.2)
                { GetComponent<Animator>().SetBool("Attack_2", false);
                    GetComponent<Animator>().SetBool("Idle", true); }
                if (attackTimer >= 2.3) // конец второй атаки
                { attackTimer = 0;
                    attack_2 = false;
                    float Ch = Random.Range(1, 101);
                    if (Ch <= 70) { cooldown = true; }
                    else { BACKDASH(); }
                    rot();
                }
            }
            if (attack_3) // ТРЕТЬЯ АТАКА
            {
                // While the forward dash is active, the timer is frozen. The 1.5 and 1.6 second
                // thresholds therefore count only time outside the dash.
                if (!at_3_run)
                { attackTimer += Time.deltaTime; } // таймер 3 атаки(без таймера 3-run (перед ударом)
                if (attackTimer >= 0.1 && attackTimer <= 0.5)
                { GetComponent<Animator>().SetBool("Attack_3", true); }
                if (attackTimer >= 1.5)
                { GetComponent<Animator>().SetBool("Attack_3", false);
                    GetComponent<Animator>().SetBool("Idle", true); }
                // Leaving the ground during the dash cuts attack 3 short. It goes straight to
                // cooldown without the back-dash roll and without turning.
                if (at_3_run && !OnGround) // условие на конец третьей атаки, проверка на купол до удара (в прыжке нельзя) 
                { // конец третьей атаки
                    attackTimer = 0;
                    attack_3 = false;
                    at_3_run = false;
                    GetComponent<Animator>().SetBool("Attack_3", false);
                    cooldown = true; // включаем кд
                }
                // A normal finish uses the same 70/30 cooldown or back-dash roll as the other
                // attacks.
                if (attackTimer >= 1.6) // конец третьей атаки по таймеру
                { attackTimer = 0;
                    attack_3 = false;
                    float Ch = Random.Range(1, 101);
                    if (Ch <= 70) { cooldown = true; }
                    else { BACKDASH(); }
                    rot();
                }
            }
            if (backDash) // УВОРОТ В СТОРОНУ ОТ ИГРОКА
            {
                attackTimer += Time.deltaTime;
                // For the first 0.2 seconds the dash velocity is reapplied every frame, 60 units
                // away from the facing direction. After that, physics carries it until it is
                // stopped at 0.48 seconds.
                if (attackTimer <= 0.2)
                {
                    if (!rotateLeft)
                    { GetComponent<Rigidbody2D>().velocity = new Vector2(-60, 0); }
                    if (rotateLeft)
                    { GetComponent<Rigidbody2D>().velocity = new Vector2(60, 0); }
                }
                // A back-dash always ends in the cooldown chase, with a fresh cooldown length.
                if (attackTimer >= 0.48)
                {
                    GetComponent<Animator>().SetBool("BackDash", false);
                    if (OnGround) { GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0); }
                    attackTimer = 0;
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                    cooldown = true;
                    backDash = false;
                }
            }
            if (runBack) // УБЕГАЕМ ОТ ИГРОКА
            {
                // The timer starts at 0 when runBack is entered, so the run length of 0.5..1.2
                // seconds is rolled on the first frame only.
                if (attackTimer <= 0)
                {
                    runBackDuration = Random.Range(0.5f, 1.2f);
                }
                // When enStats.earth is set, FixedUpdate does not move the werewolf, so the idle
                // pose is shown instead of running.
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
                // RunType 1 selects the backward-run animation. The cooldown chase sets it back to
                // 0.
                GetComponent<Animator>().SetFloat("RunType", 1);
                if (rotateReady)
                {
                    rotateTimer += Time.deltaTime;
                    // Turns 0.2 seconds after the hero switches sides. Because movement is along
                    // minus transform.right, the werewolf keeps running away from the hero after
                    // turning.
                    if (rotateTimer>0.2f)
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
                    rotateReady = true;// смена направления взгляда для создания бэк-руна
                }
                if (rangeToHero < 0 && !rotateLeft && !rotateReady)
                {
                   rotateReady = true;// смена направления взгляда для создания бэк-руна
                }
                attackTimer += Time.deltaTime;
                // While enStats.lightning is set, the timer keeps growing but the run-away does
                // not end until the flag clears.
                if (attackTimer >= runBackDuration && !enStats.lightning) // если прошло время отбегания
                {
                    // The next action is chosen by distance. Within 18 units, attacks 1, 2 and 3
                    // are each one third. From 18 to 40 units, only the leaping attacks 1 and 3
                    // are used, one half each; for example, rangeToHero of -25 gives one of these
                    // two. Beyond 40 units, or when not level with the hero or not grounded, it
                    // goes back to chasing.
                    if (OnGround && heightToHero > -2 && heightToHero < 4)
                    {
                        if (rangeToHero >= -18 && rangeToHero <= 18)
                        {
                            int Ch = Random.Range(1, 4);
                            if (Ch == 1)
                            { attack_1 = true; }
                            if (Ch == 2)
                            { attack_2 = true; }
                            if (Ch == 3)
                            { attack_3 = true; }
                            // OpenWound is called only when an attack is actually chosen, not when
                            // it falls back to cooldown.
                            enStats.OpenWound();
                        }
                        if (rangeToHero >= -40 && rangeToHero < -18 || rangeToHero <= 40 && rangeToHero > 18)
                        {
                            int Ch = Random.Range(1, 3); // бег в спину
                            if (Ch == 1)
                            { attack_1 = true; }
                            if (Ch == 2)
                            { attack_3 = true; }
                            enStats.OpenWound();
                        }
                        if (rangeToHero < -40 || rangeToHero > 40)
                        {
                            cooldown = true;
                        }
                    }
                    else
                    {
                        cooldown = true;
                    }
                        // Movement poses are cleared here so that the chosen attack's own Animator
                        // flag takes over on the next frame.
                        GetComponent<Animator>().SetBool("Run", false);
                        GetComponent<Animator>().SetBool("Idle", false);
                        GetComponent<Animator>().SetBool("Jump", false);
                        attackTimer = 0;
                        runBack = false;
                        rot();
                    // The cooldown length is rerolled, but cooldownTimer is not reset here. It
                    // keeps whatever value it had when this cooldown started.
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                }

            }
        }
        // Unlike the block above, this does not check agr, so it starts only after AGR or some
        // other code raises cooldown.
        if (cooldown && !oneDead && !stun) // ПАУЗА ОЖИДАНИЯ ПЕРЕД АТАКОЙ (УПРОЩЕННЫЙ БЕГ В СТОРОНУ ИГРОКА)
        {
            GetComponent<Animator>().SetFloat("RunType", 0);
            if (rotateReady)
            {
                rotateTimer += Time.deltaTime;
                // Here the turn waits 0.4 seconds, twice as long as in runBack, so the hero can
                // slip behind the werewolf for longer while it chases.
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
                rotateReady = true;// смена направления взгляда для создания бэк-руна
            }
            if (rangeToHero < 0 && !rotateLeft && !rotateReady)
            {
                rotateReady = true;// смена направления взгляда для создания бэк-руна
            }
                cooldownTimer += Time.deltaTime;
            if (!enStats.earth)
            {
                // Farther than 12 units it runs toward the hero. Within 12 units it runs only when
                // the hero is well above or below (height outside -2..8), and otherwise stands
                // idle.
                if (rangeToHero < -12 || rangeToHero > 12) // подбег в сторону игрока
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
                if (rangeToHero >= -12 && rangeToHero <= 12) //дистанция атаки
                {
                    if (OnGround)
                    {
                        if (heightToHero < -2 || heightToHero > 8)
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
            // Short-range attack. It needs the cooldown to have elapsed, the hero within 18 units
            // and level (-2 to 4), the werewolf grounded, and no lightning.
            if (rangeToHero >= -18 && rangeToHero <= 18 && !enStats.lightning && cooldownTimer >= cooldownDuration&&heightToHero>-2&&heightToHero<4 && OnGround) // короткое расстояние (Первая атака)
            {
                // The roll gives 1..9. The values 1-2, 3-4 and 5-6 choose attacks 1, 2 and 3 (2/9
                // each), and 7..9 (3/9) run away instead, without OpenWound.
                int Ch = Random.Range(1, 10);
                if (Ch == 1 || Ch == 2)
                {
                    attack_1 = true;
                    enStats.OpenWound();
                }
                if (Ch == 3 || Ch == 4)
                {
                    attack_2 = true;
                    enStats.OpenWound();
                }
                if (Ch == 5 || Ch == 6)
                {
                    attack_3 = true;
                    enStats.OpenWound();
                }
                if (Ch >= 7) { runBack = true; }
                rot();
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                cooldown = false;
                cooldownTimer = 0;
                GetComponent<Animator>().SetBool("Run", false);
                GetComponent<Animator>().SetBool("Idle", false);
                GetComponent<Animator>().SetBool("Jump", false);
            }
            // Long-range lunge from 18 to 40 units. It needs twice the cooldown: with
            // cooldownDuration 1.5, the werewolf chases for 3 seconds before leaping. Beyond 40
            // units it just keeps chasing.
            if ((rangeToHero >= -40 && rangeToHero < -18 || rangeToHero <= 40 && rangeToHero > 18) && !enStats.lightning) // длинное расстояние (подход к бэк-удару)
            {
                if (cooldownTimer >= cooldownDuration*2&&heightToHero>-2&&heightToHero<4 && OnGround)
                {
                    int Ch = Random.Range(1, 3);
                    if (Ch == 1) { attack_1 = true; }
                    if (Ch == 2) { attack_3 = true; }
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
    private void FixedUpdate()
    {
        // Movement runs here at the fixed physics step. It reads the rangeToHero and heightToHero
        // values last stored by Update.
        if (!oneDead && cooldown && !stun && !dmgTaken && !enStats.earth) // подбег в сторону игрока
        {
            if (rangeToHero < -12 || rangeToHero > 12)
            {
                transform.position += transform.right * speed * Time.fixedDeltaTime;
            }
            if (rangeToHero >= -12 && rangeToHero <= 12)
            {
                // Inside 12 units, movement continues only if the hero is below -1 or above 8 in
                // height.
                if (heightToHero < -1 || heightToHero > 8)
                {
                    transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
            }
            
        }
        if (!oneDead && runBack && !stun && !dmgTaken && !enStats.earth) // бег в сторону от игрока
        {
            // Backs away along minus transform.right at two thirds of the chase speed. For
            // example, speed 30 gives 20 units per second.
            transform.position += transform.right * (-speed / 1.5f) * Time.fixedDeltaTime;

        }
        if (!oneDead && at_3_run && !stun && !dmgTaken) // бег усиленный в сторону игрока перед третей атакой
        {
            // The attack-3 dash does not check enStats.earth, unlike the other two movements. With
            // speed 30 it moves 75 units per second.
            transform.position += transform.right * (speed * 2.5f) * Time.fixedDeltaTime;
        }
        
    }
    void dead() // смерть 
    {
        // Stores 1 under this enemy's key in PlayerPrefs, which keeps the kill recorded between
        // sessions.
        PlayerPrefs.SetInt(enStats.enemyKey, 1); // вешаем ключ
        if(fightZone!=null)
        {
            fightZone.GetComponent<FightZone>().enemyDead();
        }
        agr = false;
        // Sounds are played through the hero's HeroController rather than an AudioSource on this
        // object.
        enStats.hero.GetComponent<HeroController>().play(deadSound);
        enStats.hero.GetComponent<HeroController>().play(enStats.hero.GetComponent<HeroController>().Blood);
        GetComponent<Animator>().SetBool("Idle", false);
        GetComponent<Animator>().SetBool("Run", false);
        GetComponent<Animator>().SetFloat("RunType", 0);
        GetComponent<Animator>().SetBool("Attack_1", false);
        GetComponent<Animator>().SetBool("Attack_1_1", false);
        GetComponent<Animator>().SetBool("Attack_2", false);
        GetComponent<Animator>().SetBool("Attack_3", false);
        GetComponent<Animator>().SetBool("Jump", false);
        GetComponent<Animator>().SetBool("BackDash", false);
        GetComponent<Animator>().SetBool("DmgTaken", false);
            enStats.hero.GetComponent<HeroStats>().kills += 1; // +1 убийство в статах
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true; // открываем книгу
            enStats.bestiaryButton.interactable = true; // вкл кнопку в главном меню
            // Russian, Ukrainian and Belarusian system languages get stateText. Every other
            // language gets EngStateText.
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
            {
                enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
            }
            else
            {
                enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
            }
            enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp); // даем опыт герою
            int dropChance = Random.Range(0, 101); // шанс дропа трофеа
            if (chanceToDrop >= dropChance)
            {
                // The roll is 0 or 1, so each trophy is equally likely. The trophy spawns 4 units
                // above the body, under the room's parent.
                int Ch = Random.Range(0, 2);
                 
                if (Ch == 0)
                {
                    GameObject clon = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                    clon.GetComponent<GetEquip>().itemScript = trophyScript_1;
                    clon.GetComponent<GetEquip>().Number = 2;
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
                if (Ch == 1)
                {
                    GameObject clon = Instantiate(trophyObject_2, new Vector2(transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
                    clon.GetComponent<GetEquip>().itemScript = trophyScript_2;
                    clon.GetComponent<GetEquip>().Number = 2;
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

            // oneDead is set last. The Update guard therefore blocks dead() from the next frame
            // onward, not during the current one.
            GetComponent<Animator>().SetBool("Dead", true);
        oneDead = true;
    }
    public void AGR() // флаг агрессии (скрипт OnAggresive)
    {
        // Only the first call acts: it starts the cooldown chase and faces the hero. Later calls
        // are ignored while agr stays true.
        if(!agr)
        {
        agr = true;
        cooldown = true;
        rot();
        }

    }
    void rot() // разворачиваемся в сторону игрока
    {
        if(!oneDead)
        {
        rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x; //расстояние до игрока
        // When the hero is at exactly the same x, neither branch runs and the current facing is
        // kept.
        if (rangeToHero > 0)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            rotateLeft = false;
            }
            if (rangeToHero<0)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
                rotateLeft = true;
            }
        }
    }
    public void DMG(int percent) // УРОН ПО ВРАГУ (с параметром шанса оглушить)
    {
        // Both rolls are integers 0..99, and both must pass to stagger. For example, percent 50
        // and dmgChance 40 give 51 percent × 41 percent, about 21 percent. Damage during a stun or
        // after death never staggers.
        float dmg = Random.Range(0,100);
        float dmg2 = Random.Range(0, 100); // параметр стойкости
        if (percent >= dmg && dmgChance>=dmg2 && enStats.health>0 && !enStats.stun) 
        {
            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x; //расстояние до игрока
            if (rangeToHero > 0)
            {
                // Knockback is dmgTakenPush units per second away from the hero's side.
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
            GetComponent<Animator>().SetBool("Attack_1_1", false);
            GetComponent<Animator>().SetBool("Attack_2", false);
            GetComponent<Animator>().SetBool("Attack_3", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("BackDash", false);
            GetComponent<Animator>().SetBool("DmgTaken", true);
            // dType 0 marks a damage stagger. The stun block uses 1 for the same DmgTaken
            // animation.
            GetComponent<Animator>().SetFloat("dType", 0);

            attack_1 = false;
            attack_2 = false;
            attack_3 = false;
            backDash = false;
            at_1 = false;
            at_3_run = false;
            attackTimer = 0;
            runBack = false;
            cooldown = false;
            // This pre-fills the timer with 40 percent of the current cooldown, so the chase after
            // the stagger reaches its attack sooner. For example, a duration of 2 starts the timer
            // at 0.8.
            cooldownTimer = cooldownDuration / 2.5f;
            dmgTaken = true;

        }
    }

    public void WHOOSHSOUND()
    {
        enStats.hero.GetComponent<HeroController>().play(whoosh);
    }





    public void BACKDASH() // УВОРОТ ПОСЛЕ АТАКИ
    {
        // When enStats.earth is set, no dash happens and the werewolf falls straight back to the
        // cooldown chase.
        if (!enStats.earth)
        {
            // Facing the hero first makes the dash velocity below push away from the hero, not
            // away from the stale facing.
            rot();
            if (!rotateLeft)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-60, 0);
            }
            if (rotateLeft)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(60, 0);
            }
            enStats.hero.GetComponent<HeroController>().play(backDashSound);
            // Update keeps this velocity for 0.2 seconds and ends the dash at 0.48 seconds using
            // attackTimer.
            backDash = true;
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("BackDash", true);
            cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
        }
        else
        { cooldown = true; }
    }
    public void AT_1() //  ТОЛЧОК В ПРЫЖКЕ ПЕРВОЙ АТАКИ
    {

        // The forward-upward leap is applied only on the ground, but the jump sound plays either
        // way.
        if (OnGround)
        {
            if (!rotateLeft)
            {

                GetComponent<Rigidbody2D>().velocity = new Vector2(110, 30);
            }
            else
            {

                GetComponent<Rigidbody2D>().velocity = new Vector2(-110, 30);
            }
        }
        enStats.hero.GetComponent<HeroController>().play(jumpSound);
    }
    public void AT_1_1() // ТОЛЧОК ВО ВТОРОМ ПРЫЖКЕ ПЕРВОЙ АТАКИ
    {
        if (OnGround)
        {
            if (!rotateLeft)
            {
                // The second leap is steeper and slower than the first: 75 by 55 instead of 110 by
                // 30.
                GetComponent<Rigidbody2D>().velocity = new Vector2(75, 55);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-75, 55);
            }
        }
        enStats.hero.GetComponent<HeroController>().play(jumpSound);
    }
    public void AT_2() // Толчок вперед во время второй атаки
    {
        if (OnGround)
        {
            if (!rotateLeft)
            {
                // Ground-only forward lunge of 72 units per second in the facing direction.
                GetComponent<Rigidbody2D>().velocity = new Vector2(72, 0);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-72, 0);
            }
        }
    }
    public void AT_3_RUN() // ВКЛЮЧЕНИЕ БЕГА УСИЛЕННОГО В ТРЕТЕЙ АТАКЕ
    {
        // Besides moving the werewolf, this flag pauses the attack-3 timer. Attack 3 therefore
        // ends only through AT_3_RUN_OFF or by leaving the ground.
        at_3_run = true;
    }
    public void AT_3_RUN_OFF() // ВЫКЛЮЧЕНИЕ БЕГА УСИЛЕННОГО В ТРЕТЕЙ АТАКЕ
    {
        at_3_run = false;
    }
    public void STOPVELOCITY() // ОСТАНОВКА после второй атаки (чтобы не делал тройную)
    {
        // Only horizontal and vertical speed on the ground is cleared. An airborne werewolf keeps
        // falling.
        if (OnGround) { GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0); }
    }

    public void DEADWEAPDUST()
    {
        enStats.hero.GetComponent<HeroController>().play(deadWeapDust);
    }

    public void roomUpdate() // обновление комнаты (при добавлении новой пересоздает комнаты)
    {
        // Re-reads the room object so that later trophies spawn under the current room.
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    }

}
