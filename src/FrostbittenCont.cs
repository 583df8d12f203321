/*
 * Runs one melee enemy as a frame-timed state machine kept in flags: after aggro it alternates a
 * cooldown phase, in which it chases and faces the hero, with one of three timed attacks, a run
 * backwards or a back jump. It also reacts to hits, to stun reported by EnemyStats and to death.
 * Update advances the timers and Animator parameters for whichever flags are set. FixedUpdate
 * moves the transform for the same flags, and both read the shared rangeToHero, heightToHero,
 * OnGround and rotation. Start must run first because most methods reach the hero through enStats.
 * The attack, back-jump and run-back logic waits until AGR has set agr.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrostbittenCont : MonoBehaviour
{
    // Агр
    public bool agr = false;

    // Скорость бега
    public float speed;

    // Начальная скорость
    public float startSpeed;

    // Отдаление
    public float rangeToHero;

    // Высота
    public float heightToHero;

    // Готов ли чтобы сменить сторону
    private bool rotateReady = false;

    // Время для смены стороны
    private float rotateTimer = 0f;

    // Повернут ли к герою теперь
    public bool rotateLeft = true;

    // Таймер атаки
    private float attackTimer = 0f;

    // Атака №1
    public bool attack_1 = false;

    // Атака №2
    public bool attack_2 = false;

    // Атака №3
    public bool attack_3 = false;

    // Объект спайков
    public GameObject SpikeObj;
    /// <summary>
    /// Live spike instance made by INSTSPIKES; Update keeps it 5 units above the enemy while it
    /// exists, and stun, DMG, BACKJUMPAFT and dead destroy it.
    /// </summary>
    private GameObject spike;

    // Задний прыжок
    public bool backJump = false;

    // Бег назад
    public bool runBack = false;
    /// <summary>
    /// Seconds the current run backwards lasts, drawn between 0.5 and 1.2 on the first frame of
    /// each run.
    /// </summary>
    private float runBackDuration;

    // Грунт
    public bool OnGround;

    // Таймер задержки
    private float cooldownTimer;

    // Время задержки
    private float cooldownDuration;

    // Минимальное время перед атакой
    public float MinCooldownDuration;

    // Максимальное время перед атакой
    public float MaxCooldownDuration;

    // Задержка
    public bool cooldown;

    // Оглушённость
    private bool stun;

    // Получаемый урон
    private bool dmgTaken = false;

    // Таймер полученного урона
    private float dmgTakenTimer;

    // Длительность полученного урона
    public float dmgTakenDuration;

    // Сила толчка при уроне
    public float dmgTakenPush;

    // Шанс получить урон
    public float dmgChance;

    // Тропей 1
    public GameObject trophyObject_1;
    // Тропей 2
    public GameObject trophyObject_2;
    /// <summary>
    /// Item scripts handed to the GetEquip of the dropped trophy when dead spawns trophyObject_1 or
    /// trophyObject_2.
    /// </summary>
    public GameObject trophyScript_1;
    public GameObject trophyScript_2;
    // Шанс на получение тропея
    public int chanceToDrop;

    /// <summary>
    /// Each clip is played through the hero's HeroController.play, not from an audio source on this
    /// enemy.
    /// </summary>
    [Header("ЗВУКИ")]
    // Свист
    public AudioClip whoosh;
    // Прыжок
    public AudioClip jumpSound;
    // Спайки
    public AudioClip spikes;
    // Получение урона
    public AudioClip dmgTakenSound;
    // смерть врага
    public AudioClip deadSound;

    /// <summary>
    /// Cached in Start; nearly every method reads the hero reference, health, stun and the earth
    /// and lightning flags from it.
    /// </summary>
    private EnemyStats enStats;
    /// <summary>
    /// Room object from the hero's nextRoomObjects; spikes and trophies are parented to its parent,
    /// and roomUpdate refreshes it.
    /// </summary>
    private GameObject room;

    // Смерть
    private bool oneDead = false;

    // Боевая зона
    public GameObject fightZone;

    // Запуск при начале игры
    private void Start()
    {
        enStats = GetComponent<EnemyStats>();
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;

        startSpeed = speed;
        // Нормальная сложность
        if(PlayerPrefs.GetInt("Diff") == 1)
        {
            // Example: a 2 to 4 s range becomes 2.6 to 5.2 s, so each wait before an attack is 30%
            // longer.
            MinCooldownDuration = MinCooldownDuration / 100f * 130f;
            MaxCooldownDuration = MaxCooldownDuration / 100f * 130f;
        }
        // Сложная сложность
        if (PlayerPrefs.GetInt("Diff") == 3)
        {
            // Example: a 2 to 4 s range becomes 1 to 2 s, and a dmgChance of 50 becomes 40, so DMG
            // staggers on 41 of its 100 rolls instead of 51.
            MinCooldownDuration = MinCooldownDuration / 100f * 50f;
            MaxCooldownDuration = MaxCooldownDuration / 100f * 50f;
            dmgChance = dmgChance / 100f * 80f;
        }
        // cooldownDuration is private with no starting value, so the first wait is drawn here;
        // later waits are redrawn after each attack, stagger and stun.
        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
    }

    // Каждый кадр
    private void Update()
    {
        // Убийство врага при 0 здоровья
        if (enStats.health <= 0 && !oneDead)
        {
            // Runs once, because dead sets oneDead and most later branches check it.
            dead();
        }

        // Оглушение
        if (enStats.stun && !stun)
        {
            // Fires on the first frame of an EnemyStats stun, while the local flag is still false;
            // only a grounded enemy is halted, so an airborne one keeps its velocity.
            enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
            if (OnGround)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
            stun = true;
        }

        if(dmgTaken && !oneDead)
        {
            // The stagger set by DMG lasts dmgTakenDuration. Afterwards a new wait is drawn, and
            // values 1 to 62 of Random.Range(1, 101) start a back jump while the other 38 return
            // to cooldown. cooldownTimer keeps the head start DMG gave it.
            dmgTakenTimer += Time.deltaTime;
            if(dmgTakenTimer >= dmgTakenDuration)
            {
                dmgTakenTimer = 0;
                dmgTaken = false;
                GetComponent<Animator>().SetBool("DmgTaken", false);
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                // Выбор гда атаковать
                int r = Random.Range(1, 101);
                if (r <= 62)
                {
                    BACKJUMP();
                }
                else
                {
                    cooldown = true;
                }
            }
        }

        // Параметры для стана
        if (stun && !oneDead)
        {
            // Every stunned frame clears all attack, run and jump state and holds the hit
            // animation with dType 1 (DMG uses 0). Nothing resumes until EnemyStats drops the
            // stun.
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

            if (spike != null)
            {
                Destroy(spike);
            }

            attackTimer = 0;
            cooldown = false;
            cooldownTimer = 0;
            runBack = false;
            dmgTaken = false;
            dmgTakenTimer = 0;

            if (!enStats.stun)
            {
                // Recovery follows the stagger rule: it redraws the wait, then makes the same 62%
                // back jump or cooldown roll, with cooldownTimer already at 0.
                GetComponent<Animator>().SetBool("DmgTaken", false);
                stun = false;
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                // Выбор гда атаковать
                int r = Random.Range(1, 101);
                if (r <= 62)
                {
                    BACKJUMP();
                }
                else
                {
                    cooldown = true;
                }
            }
        }

        // Атака №1
        if (agr && !oneDead && !stun && !dmgTaken)
        {
            // All attack, back-jump and run-back timing shares the one attackTimer. It runs only
            // after AGR, and never while dead, stunned or staggered.
            if (attack_1)
            {
                attackTimer += Time.deltaTime;
                // Attack_1 is raised between 0.1 and 0.5 s and dropped for Idle at 2.15 s. At 2.30
                // s the attack ends by handing over to cooldown, facing the hero.
                if (attackTimer >= 0.1f && attackTimer <= 0.5f)
                {
                    GetComponent<Animator>().SetBool("Attack_1", true);
                }
                if (attackTimer >= 2.15f)
                {
                    GetComponent<Animator>().SetBool("Attack_1", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 2.30f)
                {
                    attackTimer = 0;
                    attack_1 = false;
                    cooldown = true;
                    rot();
                }
            }

            // Атака №2
            if (attack_2)
            {
                attackTimer += Time.deltaTime;
                // Same sequence as attack 1 with a longer tail: Idle at 2.65 s and the end at 2.80
                // s.
                if (attackTimer >= 0.1f && attackTimer <= 0.5f)
                {
                    GetComponent<Animator>().SetBool("Attack_2", true);
                }
                if (attackTimer >= 2.65f)
                {
                    GetComponent<Animator>().SetBool("Attack_2", false);
                    GetComponent<Animator>().SetBool("Idle", true);
                }
                if (attackTimer >= 2.80f)
                {
                    attackTimer = 0;
                    attack_2 = false;
                    cooldown = true;
                    rot();
                }
            }

            // Атака №3
            if (attack_3)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer >= 0.1f && attackTimer <= 0.5f)
                {
                    GetComponent<Animator>().SetBool("Attack_3", true);
                }
                // From 0.85 s until 4 s, attack 3 becomes a charge. RunType is 2, and FixedUpdate
                // moves the enemy at 1.5 times speed toward the side it faces. Run or Jump follows
                // OnGround unless enStats.earth holds it idle.
                if (attackTimer >= 0.85f)
                {
                    GetComponent<Animator>().SetBool("Attack_3", false);
                    if (!enStats.earth)
                    {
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
                        GetComponent<Animator>().SetBool("Jump", false);
                        GetComponent<Animator>().SetBool("Idle", true);
                    }
                    GetComponent<Animator>().SetFloat("RunType", 2);

                    // Ждём смену стороны
                    if (rotateReady)
                    {
                        // The turn comes 0.4 s after the hero was first seen behind. It uses
                        // rangeToHero from the previous frame, because that value is refreshed
                        // only below; if the hero has crossed back meanwhile, the current rotation
                        // is simply set again.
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
                    // Проверка сторон
                    rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
                    heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;
                    // Arms the delayed turn only when the hero is behind the current facing; a
                    // rangeToHero of exactly 0 arms nothing.
                    if (rangeToHero > 0 && rotateLeft && !rotateReady)
                    {
                        rotateReady = true;
                    }
                    if (rangeToHero < 0 && !rotateLeft && !rotateReady)
                    {
                        rotateReady = true;
                    }
                }
                // The charge ends at 4 s: RunType goes back to 0 and the enemy enters cooldown,
                // facing the hero.
                if (attackTimer >= 4)
                {
                    attackTimer = 0;
                    attack_3 = false;
                    GetComponent<Animator>().SetFloat("RunType", 0);
                    cooldown = true;
                    rot();
                }
            }
            // A destroyed GameObject compares as false here, so a spike removed elsewhere stops
            // being moved.
            if (spike)
            {
                spike.transform.position = new Vector2(transform.position.x, transform.position.y + 5f);
            }

            if (backJump)
            {
                attackTimer += Time.deltaTime;
                // With the 0.15 s minimum, a jump launched while OnGround is still true is not
                // ended at once. On landing, the enemy stops, gets a fresh wait and returns to
                // cooldown.
                if(attackTimer >= 0.15f && OnGround)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    attackTimer = 0;
                    GetComponent<Animator>().SetBool("BackJump", false);
                    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                    cooldown = true;
                    backJump = false;
                }
            }

            // Бег назад
            if (runBack)
            {
                // Определяем длительность
                if (attackTimer <= 0)
                {
                    // attackTimer is 0 only on the first frame of a run, so the duration is drawn
                    // once per run.
                    runBackDuration = Random.Range(0.5f, 1.2f);
                }

                // Under enStats.earth the enemy shows Idle or Jump and FixedUpdate does not move
                // it; otherwise it shows Run or Jump by OnGround. RunType 1 marks running
                // backwards.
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
                    if(OnGround)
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

                // Ждём смену стороны
                if (rotateReady)
                {
                    rotateTimer += Time.deltaTime;

                    // The backwards run turns after 0.2 s instead of the 0.4 s used elsewhere.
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
                // Проверка сторон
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

                // бег по времени
                attackTimer += Time.deltaTime;
                // When the run ends, the enemy must be grounded and the hero between 2 below and 4
                // above it. The distance then decides: within 18 units one of three attacks, from
                // 18 to 35 always the spike charge, beyond 35 cooldown. While enStats.lightning is
                // set, the run goes on past its duration.
                if (attackTimer >= runBackDuration && !enStats.lightning)
                {
                    if (OnGround && heightToHero > -2 && heightToHero < 4)
                    {
                        if (rangeToHero >= -18 && rangeToHero <= 18)
                        {
                            // Random.Range(1, 4) yields 1, 2 or 3, so each attack has a
                            // one-in-three chance.
                            int r = Random.Range(1, 4);
                            // Атака 1
                            if (r == 1)
                            {
                                attack_1 = true;
                            }
                            // Атака 2
                            if (r == 2)
                            {
                                attack_2 = true;
                            }
                            // Атака 3
                            if (r == 3)
                            {
                                attack_3 = true;
                                INSTSPIKES();
                            }
                            // OpenWound is called whenever an attack starts, never for a plain
                            // return to cooldown.
                            enStats.OpenWound();
                        }
                        // атака №3
                        if((rangeToHero >= -35 && rangeToHero < -18) || (rangeToHero <= 35 && rangeToHero > 18))
                        {
                            attack_3 = true;
                            INSTSPIKES();
                            enStats.OpenWound();
                        }
                        if(rangeToHero < -35 || rangeToHero > 35)
                        {
                            cooldown = true;
                        }
                    }
                    else
                    {
                        cooldown = true;
                    }

                    // Whatever was chosen, the run state is cleared, the enemy faces the hero and
                    // a new wait is drawn. A chosen attack advances from the next frame, since its
                    // block runs before this one.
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

        // Задержка
        if (cooldown && !oneDead && !stun)
        {
            // The cooldown phase is the chase. It needs no agr, only the cooldown flag that AGR
            // and the end of each action set.
            GetComponent<Animator>().SetFloat("RunType", 0);
            // Ждём смену стороны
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
            // Проверка сторон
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

            // cooldownTimer counts the whole phase. It is cleared only when an attack is chosen
            // below or during stun, and DMG preloads it.
            cooldownTimer += Time.deltaTime;
            // These animations match FixedUpdate's movement. Beyond 9 units the enemy runs toward
            // the side it faces. Within 9 units it runs only while the hero is lower than -1 or
            // higher than 4, and otherwise idles. In the air it always shows Jump.
            if (!enStats.earth)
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
                        if (heightToHero < -1f || heightToHero > 4)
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

            // Атака №1 - вблизи
            if (rangeToHero >= -18 && rangeToHero <= 18 && !enStats.lightning && (cooldownTimer >= cooldownDuration && heightToHero > -2 && heightToHero < 4 && OnGround))
            {
                // Выбор гда атаковать
                int r = Random.Range(1, 10);
                // Атака 1
                if (r == 1 || r == 2 || r == 3)
                {
                    // Random.Range(1, 10) yields 1 to 9, so attack 1 and attack 2 each get 3 of 9,
                    // the spike charge 1 of 9 and a run backwards 2 of 9. The pick needs the hero
                    // within 18 units, a height difference between -2 and 4, ground contact and
                    // cooldownTimer past cooldownDuration.
                    attack_1 = true;
                    enStats.OpenWound();
                }
                // Атака 2
                if (r == 4 || r == 5 || r == 6)
                {
                    attack_2 = true;
                    enStats.OpenWound();
                }
                // Атака 3
                if (r == 7)
                {
                    attack_3 = true;
                    INSTSPIKES();
                    enStats.OpenWound();
                }
                // Бег назад
                if(r == 8 || r == 9)
                {
                    // A run backwards starts without OpenWound; an attack may follow when it ends.
                    runBack = true;
                }

                // Leaving cooldown: the enemy faces the hero, draws the next wait and clears the
                // timer and movement animation, so the chosen state takes over next frame.
                rot();
                cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
                cooldown = false;
                cooldownTimer = 0;
                GetComponent<Animator>().SetBool("Run", false);
                GetComponent<Animator>().SetBool("Idle", false);
                GetComponent<Animator>().SetBool("Jump", false);
            }

            // Атака №2 - подальше
            if(((rangeToHero >= -35 && rangeToHero < -18) || (rangeToHero <= 35 && rangeToHero > 18)) && !enStats.lightning)
            {
                // Far range needs 3.5 times the wait. With a cooldownDuration of 2 s, the spike
                // charge starts after 7 s of chasing. If the hero comes within 18 units, the near
                // choice can fire after 2 s instead.
                if(cooldownTimer >= (cooldownDuration * 3.5) && heightToHero > -2 && heightToHero < 4 && OnGround)
                {
                    // Атака 3
                    attack_3 = true;
                    INSTSPIKES();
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
    /// Moves by setting the position, not the velocity, each physics step. Rotation is only 0 or
    /// 180 degrees about y, so transform.right points toward the side the enemy faces. The three
    /// cases follow the cooldown chase, the run backwards and the charge of attack 3.
    /// </summary>
    private void FixedUpdate()
    {
        // Бег по земле
        if (!oneDead && cooldown && !stun && !dmgTaken)
        {
            if (rangeToHero < -9 || rangeToHero > 9)
            {
                if(!enStats.earth)
                {
                    transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
            }
            if (rangeToHero >= -9 && rangeToHero <= 9 && !enStats.earth)
            {
                if (heightToHero < -1f || heightToHero > 4f)
                {
                    transform.position += transform.right * speed * Time.fixedDeltaTime;
                }
            }
        }

        // Бег назад
        if (!oneDead && runBack && !stun && !dmgTaken && !enStats.earth)
        {
            // Negative speed moves away from the side the enemy faces, which turns keep on the
            // hero.
            transform.position += transform.right * -speed * Time.fixedDeltaTime;
        }

        // Атака №3
        if (!oneDead && attack_3 && attackTimer >= 0.85f && !stun && !dmgTaken && !enStats.earth)
        {
            // The charge starts at 0.85 s, the same moment Update switches attack 3 to its running
            // animation.
            transform.position += transform.right * (speed * 1.5f) * Time.fixedDeltaTime;
        }
    }

    // Смерть
    private void dead()
    {
        // Stores 1 in PlayerPrefs under enStats.enemyKey, so the kill is kept across sessions.
        PlayerPrefs.SetInt(enStats.enemyKey, 1);
        if(fightZone != null)
        {
            fightZone.GetComponent<FightZone>().enemyDead();
        }
        // Clearing agr also stops the attack block in Update.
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

        // Бестиарий
        enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true;
        enStats.bestiaryButton.interactable = true;
        // Russian, Ukrainian and Belarusian system languages get stateText and any other language
        // gets EngStateText; the trophy texts below follow the same rule.
        if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
        }
        else
        {
            enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
        }
        

        // Опыт
        enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp);
        // Уничтожение спайков
        if(spike != null)
        {
            Destroy(spike);
        }
        // Выпадение тропея
        int c = Random.Range(0, 101);
        // Random.Range(0, 101) yields 0 to 100, so a chanceToDrop of 30 drops on 31 of 101 values,
        // and 100 or more always drops. Trophy 1 or 2 then comes at even odds, 4 units above the
        // enemy under the room's parent.
        if (chanceToDrop >= c)
        {
            int r = Random.Range(0, 2);
            if (r == 0)
            {
                // The spawned trophy gets its item script, and the matching trophy line in the
                // bestiary is unlocked and localized.
                GameObject trophy = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4f), Quaternion.identity, room.transform.parent);
                trophy.GetComponent<GetEquip>().itemScript = trophyScript_1;

                enStats.trophyText_1.GetComponent<EnemyBestiary>().IsOpen = true;
                if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
                {
                    enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary>().stateText;
                }
                else
                {
                    enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary>().EngStateText;
                }
            }
            if (r == 1)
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

        // oneDead is set last, after all rewards. From then on it blocks Update's main branches,
        // FixedUpdate and rot.
        GetComponent<Animator>().SetBool("Dead", true);
        oneDead = true;
    }

    // AGGGGGGGGGRRRRRRRRRRRRrrrrrrrrrrrr!!!! (True)
    public void AGR()
    {
        // The agr check makes repeat calls do nothing. Aggro starts in cooldown, facing the hero,
        // which begins the chase.
        if (!agr)
        {
            agr = true;
            cooldown = true;
            rot();
        }
    }

    // Разворот носом в главгера
    private void rot()
    {
        // Turns at once, without the delay Update uses. Euler y 0 faces right with rotateLeft
        // false, and y 180 faces left. A rangeToHero of exactly 0 keeps the current rotation.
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
    /// Two independent rolls from 0 to 99 are made: r against percent and chance against dmgChance.
    /// Example: percent 50 and dmgChance 40 stagger on 51 × 41 of 10000 pairs, about 21%. Only a
    /// living, unstunned enemy can stagger.
    /// </summary>
    public void DMG(int percent)
    {
        int r = Random.Range(0, 100);
        int chance = Random.Range(0, 100);
        if (percent >= r && dmgChance >= chance && enStats.health > 0 && !enStats.stun)
        {
            // Откидываем в относительную сторону
            rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
            // Knocks the enemy horizontally away from the hero; with the hero at the same x,
            // velocity is left as it was.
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

            if (spike != null)
            {
                Destroy(spike);
            }

            attackTimer = 0;
            runBack = false;
            cooldown = false;
            // Preloads the next cooldown. With cooldownDuration at 2.5 s the timer starts at 1 s,
            // so the first wait after the stagger is 1 s shorter.
            cooldownTimer = cooldownDuration / 2.5f;
            // dmgTaken pauses the attack block and all movement until Update ends the stagger
            // after dmgTakenDuration.
            dmgTaken = true;
        }
    }

    /// <summary>
    /// Plays through the hero's HeroController, like every sound this enemy makes.
    /// </summary>
    public void WHOOSHSOUND()
    {
        enStats.hero.GetComponent<HeroController>().play(whoosh);
    }

    public void SPIKES()
    {
        enStats.hero.GetComponent<HeroController>().play(spikes);
    }

    /// <summary>
    /// First faces the hero, then launches away from it at 50 sideways and 25 upward, and sets
    /// backJump so that Update ends the jump on landing. Under enStats.earth it only returns to
    /// cooldown.
    /// </summary>
    public void BACKJUMP()
    {
        if(!enStats.earth)
        {
            rot();
            // Влево
            if (!rotateLeft)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-50, 25);
            }
            // Вправо
            if (rotateLeft)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(50, 25);
            }
            enStats.hero.GetComponent<HeroController>().play(jumpSound);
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
    /// Uses a fresh rangeToHero but the heightToHero from Update's last refresh. If the hero is
    /// within 12 units sideways, between -8 and 20 in height, and the enemy is grounded, 42 of 100
    /// rolls cancel the current attack and spikes and jump back. Otherwise nothing changes.
    /// </summary>
    public void BACKJUMPAFT()
    {
        // Атака №1 - вблизи
        rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
        if (rangeToHero >= -12 && rangeToHero <= 12 && heightToHero > -8 && heightToHero < 20 && OnGround)
        {
            // Выбор гда атаковать
            int r = Random.Range(1, 101);
            // Атака 1 - вблизи
            if (r <= 42)
            {
                GetComponent<Animator>().SetBool("Attack_1", false);
                GetComponent<Animator>().SetBool("Attack_2", false);
                GetComponent<Animator>().SetBool("Jump", false);

                attack_1 = false;
                attack_2 = false;
                attack_3 = false;

                if (spike != null)
                {
                    Destroy(spike);
                }

                attackTimer = 0;
                runBack = false;
                cooldown = false;
                BACKJUMP();
            }
        }
    }

    /// <summary>
    /// Lunges at 62 toward the side the enemy faces and sets vertical velocity to 0; PUSH_2 does
    /// the same at 40.
    /// </summary>
    public void PUSH_1()
    {
        // Влево
        if (!rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(62, 0);
        }
        // Вправо
        if (rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-62, 0);
        }
    }
    public void PUSH_2()
    {
        // Влево
        if (!rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(40, 0);
        }
        // Вправо
        if (rotateLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-40, 0);
        }
    }

    /// <summary>
    /// Acts only on the ground, so an enemy in the air keeps its momentum.
    /// </summary>
    public void STOPVELOCITY()
    {
        if (OnGround)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
    }

    // Создание спайков перед врагом
    public void INSTSPIKES()
    {
        // Spawns the spike 5 units above the enemy under the room's parent and gives the hero to
        // the EnemyDamage of its four linked children; Update then keeps it above the enemy.
        spike = Instantiate(SpikeObj, new Vector2(transform.position.x, transform.position.y + 5f), Quaternion.identity, room.transform.parent);
        spike.GetComponent<LinkToObjects>().Obj_1.GetComponent<EnemyDamage>().hero = enStats.hero;
        spike.GetComponent<LinkToObjects>().Obj_2.GetComponent<EnemyDamage>().hero = enStats.hero;
        spike.GetComponent<LinkToObjects>().Obj_3.GetComponent<EnemyDamage>().hero = enStats.hero;
        spike.GetComponent<LinkToObjects>().Obj_4.GetComponent<EnemyDamage>().hero = enStats.hero;

        enStats.hero.GetComponent<HeroController>().play(enStats.hero.GetComponent<HeroMagic>().FireSword_1_Sound);
    }

    public void roomUpdate()
    {
        // Re-reads the room from the hero's current nextRoomObjects, so later spikes and trophies
        // are placed under the new room.
        room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    }
}
