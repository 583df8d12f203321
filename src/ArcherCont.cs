/*
 * Runs a ranged enemy as a per-frame state machine made of boolean flags: cooldown (approach or
 * wait), attack_1 and attack_2 (timed shot sequences), runBack, backJump, dmgTaken and stun.
 * Update moves these flags forward, reads health, stun, earth and lightning from EnemyStats, and
 * drives the Animator. FixedUpdate moves the transform during cooldown and runBack, using the
 * ranges that Update stored last. Every attack, hit or stun path ends by setting cooldown or
 * calling BackJump, so control returns to the cooldown loop. OnGround is written from outside by
 * ArcherGround, and the death sequence runs once, guarded by oneDead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcherCont : MonoBehaviour
{
  /// <summary>
  /// Gates the attack, runBack and backJump branch of Update; AGR sets it and dead clears it.
  /// </summary>
  public bool agr;

  public float speed;
  public float startSpeed;
  /// <summary>
  /// Hero x minus own x; a positive value means the hero is to the right. FixedUpdate reads
  /// whatever value Update or rot stored last.
  /// </summary>
  public float rangeToHero;
  /// <summary>
  /// Hero y minus own y; a positive value means the hero is above.
  /// </summary>
  public float heightToHero;
  /// <summary>
  /// Armed when the hero is on the side the archer is not facing; the turn then happens after
  /// rotateTimer passes 0.2 s in runBack or 0.4 s in cooldown.
  /// </summary>
  private bool rotateReady;
  private float rotateTimer;
  /// <summary>
  /// True while rotated 180 degrees about Y, which means facing left.
  /// </summary>
  public bool rotateLeft;

  /// <summary>
  /// Shared by the attack_1, attack_2, backJump and runBack phases, and each phase resets it to 0
  /// when it ends, so only one of them should be active at a time.
  /// </summary>
  private float attackTimer;
  public bool attack_1;
  public GameObject arrow_1;
  public Transform arrow_1_Spawn;
  public bool attack_2;
  public GameObject arrow_2;

  public bool backJump;
  public bool runBack;
  /// <summary>
  /// Drawn once per run-back, between 0.8 and 1.75 s.
  /// </summary>
  private float runBackDuration;

  public bool OnGround;

  /// <summary>
  /// Counts up during cooldown and is compared with cooldownDuration at close range or with 1.5
  /// times that value at mid range.
  /// </summary>
  private float cooldownTimer;
  private float cooldownDuration;
  public float MinCooldownDuration;
  public float MaxCooldownDuration;
  public bool cooldown;

  /// <summary>
  /// Local mirror of enStats.stun, so the stun entry actions run once per stun.
  /// </summary>
  private bool stun;
  private bool dmgTaken;
  private float dmgTakenTimer;
  public float dmgTakenDuration;
  public float dmgTakenPush;
  /// <summary>
  /// Percent chance, checked in DMG, that a hit causes recoil.
  /// </summary>
  public float dmgChance;

  public GameObject trophyObject_1;
  public GameObject trophyObject_2;
  public GameObject trophyScript_1;
  public GameObject trophyScript_2;
  /// <summary>
  /// Percent chance used in dead; a value of 100 or more always drops a trophy.
  /// </summary>
  public int chanceToDrop;

  private EnemyStats enStats;
  private GameObject room;
  /// <summary>
  /// Set at the end of dead so the death sequence runs once and every other branch stops.
  /// </summary>
  private bool oneDead;

  public GameObject fightZone;

  [Header("ЗВУКИ")]
  public AudioClip stringSound;
  public AudioClip ShotSound;
  public AudioClip jumpSound;
  public AudioClip dmgTakenSound;
  public AudioClip deadSound;

  void Start()
  {
    enStats = GetComponent<EnemyStats>();
    // Arrows and trophies are parented to this object's parent, so roomUpdate must refresh it when
    // the hero's next room changes.
    room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
    startSpeed = speed;
    // Diff 1 lengthens cooldowns by 30% (2 s becomes 2.6 s). Diff 3 halves them and scales
    // dmgChance to 80% (50 becomes 40). Other values leave everything unchanged.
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
    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
  }

  void Update()
  {
    // Checked first so that oneDead, set inside dead, blocks the later branches in this same
    // frame.
    if (enStats.health <= 0f && !oneDead)
    {
      dead();
    }

    if (enStats.stun && !stun)
    {
      enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
      // Velocity is zeroed only on the ground, so an airborne archer keeps falling or drifting.
      if (OnGround)
      {
        GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
      }
      stun = true;
    }
    if (dmgTaken && !oneDead)
    {
      dmgTakenTimer += Time.deltaTime;
      // Recovery from a hit: a 55 of 100 roll (1 to 100) back-jumps unless earth is set, and
      // otherwise the archer returns to cooldown. cooldownTimer keeps the head start that DMG gave
      // it.
      if (dmgTakenTimer >= dmgTakenDuration)
      {
        dmgTakenTimer = 0f;
        dmgTaken = false;
        GetComponent<Animator>().SetBool("DmgTaken", false);
        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
        int backJumpChance = Random.Range(1, 101);
        if (backJumpChance <= 55f && !enStats.earth)
        {
          BackJump();
        }
        else
        {
          cooldown = true;
        }
      }
    }

    // While stunned, each frame clears every action flag and timer and holds the DmgTaken pose
    // with dType 1 (DMG uses 0). When enStats.stun clears, an 80% roll back-jumps unless earth is
    // set, and otherwise the archer enters cooldown.
    if (stun && !oneDead)
    {
      GetComponent<Animator>().SetBool("Idle", false);
      GetComponent<Animator>().SetBool("Run", false);
      GetComponent<Animator>().SetFloat("RunType", 0f);
      GetComponent<Animator>().SetBool("Attack_1", false);
      GetComponent<Animator>().SetBool("Attack_2", false);
      GetComponent<Animator>().SetBool("Jump", false);
      GetComponent<Animator>().SetBool("BackJump", false);
      GetComponent<Animator>().SetBool("DmgTaken", true);
      GetComponent<Animator>().SetFloat("dType", 1f);

      attack_1 = false;
      attack_2 = false;
      backJump = false;
      attackTimer = 0f;

      cooldown = false;
      cooldownTimer = 0f;

      runBack = false;

      dmgTaken = false;
      dmgTakenTimer = 0f;

      if (!enStats.stun)
      {
        GetComponent<Animator>().SetBool("DmgTaken", false);
        stun = false;

        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
        int backJumpChance = Random.Range(1, 101);
        if (backJumpChance <= 80f && !enStats.earth)
        {
          BackJump();
        }
        else
        {
          cooldown = true;
        }
      }
    }
    // Actions advance only while the archer is aggroed, alive, not stunned and not recoiling from
    // a hit.
    if (agr && !oneDead && !stun && !dmgTaken)
    {
      if (attack_1)
      {
        // attack_1 timeline: Attack_1 is raised between 0.1 and 0.5 s, Idle returns at 1.95 s, and
        // at 2.1 s the archer goes to cooldown facing the hero. The arrow itself is spawned by
        // ATTACK_1_SHOT.
        attackTimer += Time.deltaTime;
        if (attackTimer >= 0.1 && attackTimer <= 0.5)
        {
          GetComponent<Animator>().SetBool("Idle", false);
          GetComponent<Animator>().SetBool("Attack_1", true);
        }
        if (attackTimer >= 1.95)
        {
          GetComponent<Animator>().SetBool("Attack_1", false);
          GetComponent<Animator>().SetBool("Idle", true);
        }
        if (attackTimer >= 2.1)
        {
          attackTimer = 0f;
          attack_1 = false;
          cooldown = true;
          rot();
        }
      }
      if (attack_2)
      {
        // Same timeline as attack_1, with a shorter tail: Idle returns at 1.9 s and the attack
        // ends at 2.05 s.
        attackTimer += Time.deltaTime;
        if (attackTimer >= 0.1 && attackTimer <= 0.5)
        {
          GetComponent<Animator>().SetBool("Idle", false);
          GetComponent<Animator>().SetBool("Attack_2", true);
        }
        if (attackTimer >= 1.9)
        {
          GetComponent<Animator>().SetBool("Attack_2", false);
          GetComponent<Animator>().SetBool("Idle", true);
        }
        if (attackTimer >= 2.05)
        {
          attackTimer = 0f;
          attack_2 = false;
          cooldown = true;
          rot();
        }
      }
      if (backJump)
      {
        attackTimer += Time.deltaTime;
        // The 0.15 s minimum stops the jump from ending at takeoff while OnGround may still be
        // true; after landing, a 60% roll fires attack_1 unless lightning is set, and otherwise
        // the archer enters cooldown.
        if (attackTimer >= 0.15 && OnGround)
        {
          GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
          attackTimer = 0f;
          cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
          backJump = false;
          GetComponent<Animator>().SetBool("BackJump", false);
          int chance = Random.Range(1, 101);
          if (chance <= 60f && !enStats.lightning)
          {
            attack_1 = true;
            enStats.OpenWound();
            GetComponent<Animator>().SetBool("Idle", true);
          }
          else
          {
            cooldown = true;
          }
        }
      }
      if (runBack)
      {
        // attackTimer is 0 only on the first run-back frame, because it is incremented below, so
        // the duration is drawn once.
        if (attackTimer <= 0f)
        {
          runBackDuration = Random.Range(0.8f, 1.75f);
        }

        // With earth set, the run-back shows Idle instead of Run; FixedUpdate does not move the
        // archer either.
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
        GetComponent<Animator>().SetFloat("RunType", 1f);
        if (rotateReady)
        {
          rotateTimer += Time.deltaTime;
          if (rotateTimer > 0.2f)
          {
            rotateReady = false;
            if (rangeToHero > 0f)
            {
              transform.rotation = Quaternion.Euler(0f, 0f, 0f);
              rotateLeft = false;
            }
            if (rangeToHero < 0f)
            {
              transform.rotation = Quaternion.Euler(0f, 180f, 0f);
              rotateLeft = true;
            }
            rotateTimer = 0f;
          }
        }
        // Refreshed after the turn check, so a delayed turn acts on the previous frame's range.
        rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
        heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;
        if (rangeToHero > 0f && rotateLeft && !rotateReady)
        {
          rotateReady = true;
        }
        if (rangeToHero < 0 && !rotateLeft && !rotateReady)
        {
          rotateReady = true;
        }
        attackTimer += Time.deltaTime;
        // When the run ends (and only while lightning is clear): if grounded and the height is
        // between -2 and 4, a range within 20 gives attack_1, a range of 20 to 40 gives attack_1
        // on 1–2 or attack_2 on 3–5 (2/5 and 3/5), and a range beyond 40 gives cooldown. Any other
        // height or being airborne also gives cooldown.
        if (attackTimer >= runBackDuration && !enStats.lightning)
        {
          if (OnGround && heightToHero > -2f && heightToHero < 4f)
          {
            if (rangeToHero >= -20f && rangeToHero <= 20f)
            {
              attack_1 = true;
              enStats.OpenWound();
            }
            if ((rangeToHero >= -40 && rangeToHero < -20) || (rangeToHero <= 40 && rangeToHero > 20))
            {
              int firstOrSecondAttack = Random.Range(1, 6);
              if (firstOrSecondAttack == 1 || firstOrSecondAttack == 2)
              {
                attack_1 = true;
              }
              if (firstOrSecondAttack >= 3)
              {
                attack_2 = true;
              }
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

          // Ending the run clears the movement poses, resets the shared timer and faces the hero
          // at once.
          GetComponent<Animator>().SetBool("Run", false);
          GetComponent<Animator>().SetBool("Idle", false);
          GetComponent<Animator>().SetBool("Jump", false);
          attackTimer = 0f;
          runBack = false;
          rot();
          cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
        }
      }
    }
    if (cooldown && !oneDead && !stun)
    {
      GetComponent<Animator>().SetFloat("RunType", 0f);
      // Same delayed turn as in runBack, with a longer 0.4 s delay.
      if (rotateReady)
      {
        rotateTimer += Time.deltaTime;
        if (rotateTimer > 0.4f)
        {
          rotateReady = false;
          if (rangeToHero > 0f)
          {
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            rotateLeft = false;
          }
          if (rangeToHero < 0f)
          {
            transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            rotateLeft = true;
          }
          rotateTimer = 0f;
        }
      }

      rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
      heightToHero = GetComponent<EnemyStats>().hero.transform.position.y - transform.position.y;
      if (rangeToHero > 0f && rotateLeft && !rotateReady)
      {
        rotateReady = true;
      }
      if (rangeToHero < 0 && !rotateLeft && !rotateReady)
      {
        rotateReady = true;
      }

      cooldownTimer += Time.deltaTime;
      // The pose matches FixedUpdate movement: beyond 24 units the archer runs toward the hero;
      // within 24 units it runs only if the height is outside -1 to 4, and otherwise idles. With
      // earth set it only idles or falls.
      if (!enStats.earth)
      {
        if (rangeToHero < -24f || rangeToHero > 24f)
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

        if (rangeToHero >= -24f && rangeToHero <= 24f)
        {
          if (OnGround)
          {
            if (heightToHero < -1f || heightToHero > 4f)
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

      // Close-range exit: Random.Range(1, 4) returns 1 to 3, so 1–2 start attack_1 (2/3) and 3
      // starts a run-back (1/3). Either way the cooldown ends and the timer resets.
      if (rangeToHero >= -20 && rangeToHero <= 20 && !enStats.lightning && cooldownTimer >= cooldownDuration && heightToHero > -2f && heightToHero < 4f && OnGround)
      {
        int attackOrRun = Random.Range(1, 4);
        if(attackOrRun <= 2)
        {
          attack_1 = true;
          enStats.OpenWound();
        }
        if (attackOrRun == 3)
        {
          runBack = true;
        }
        rot();
        cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
        cooldown = false;
        cooldownTimer = 0f;
        GetComponent<Animator>().SetBool("Run", false);
        GetComponent<Animator>().SetBool("Idle", false);
        GetComponent<Animator>().SetBool("Jump", false);
      }

      // Mid-range band is -45 to -20 on the left and 20 to 40 on the right. The wait is 1.5 times
      // cooldownDuration (2 s becomes 3 s), then attack_1 is chosen with 2/5 and attack_2 with
      // 3/5.
      if (((rangeToHero >= -45f && rangeToHero < -20f) || (rangeToHero <= 40 && rangeToHero > 20)) && !enStats.lightning)
      {
        if (cooldownTimer >= cooldownDuration* 1.5 && heightToHero > -2f && heightToHero < 4f && OnGround)
        {
          int firstOrSecondAttack = Random.Range(1, 6);
          if (firstOrSecondAttack == 1 || firstOrSecondAttack == 2)
          {
            attack_1 = true;
          }
          if (firstOrSecondAttack >= 3)
          {
            attack_2 = true;
          }
          enStats.OpenWound();
          rot();
          cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
          cooldown = false;
          cooldownTimer = 0f;
          GetComponent<Animator>().SetBool("Run", false);
          GetComponent<Animator>().SetBool("Idle", false);
          GetComponent<Animator>().SetBool("Jump", false);
        }
      }
    }
  }

  /// <summary>
  /// Movement follows transform.right, which is the facing direction. Cooldown moves forward,
  /// run-back moves backward, and both use ranges from the last Update at speed units per second.
  /// </summary>
  private void FixedUpdate()
  {
    if (!oneDead && cooldown && !stun && !dmgTaken && !enStats.earth)
    {
      if (rangeToHero < -24f || rangeToHero > 24f)
      {
          transform.position += transform.right * speed * Time.fixedDeltaTime;
      }
      if (rangeToHero >= -24f && rangeToHero <= 24f)
      {
        if (heightToHero < -1f || heightToHero > 4f)
        {
          transform.position += transform.right * speed * Time.fixedDeltaTime;
        }
      }
    }
    if (!oneDead && runBack && !stun && !dmgTaken && !enStats.earth)
    {
      transform.position += transform.right * -speed * Time.fixedDeltaTime;
    }
  }

  void dead()
  {
    // Stores 1 under the enemy's key, presumably so the kill persists, then notifies the fight
    // zone, plays sounds, clears poses, counts the kill, unlocks the bestiary entry in the system
    // language and grants experience.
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
    GetComponent<Animator>().SetFloat("RunType", 0f);
    GetComponent<Animator>().SetBool("Attack_1", false);
    GetComponent<Animator>().SetBool("Attack_2", false);
    GetComponent<Animator>().SetBool("Jump", false);
    GetComponent<Animator>().SetBool("BackJump", false);
    GetComponent<Animator>().SetBool("DmgTaken", false);
    enStats.hero.GetComponent<HeroStats>().kills += 1;
    enStats.bestiaryButton.GetComponent<EnemyBestiary>().IsOpen = true;
    enStats.bestiaryButton.interactable = true;
    if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
    {
      enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().stateText;
    }
    else
    {
      enStats.bestiaryButton.GetComponent<EnemyBestiary>().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary>().EngStateText;
    }
    enStats.hero.GetComponent<HeroStats>().giveExp(enStats.giveExp);

    // The roll is 0 to 100 inclusive: chanceToDrop 30 succeeds on 31 of 101 values, and 0 succeeds
    // only on a roll of 0. A second roll then picks either trophy with equal odds.
    int randomPercent = Random.Range(0, 101);
    if (chanceToDrop >= randomPercent)
    {
      int random = Random.Range(0, 2);
      if(random == 0)
      {
        GameObject trophy = Instantiate(trophyObject_1, new Vector2(transform.position.x, transform.position.y + 4f), Quaternion.identity, room.transform.parent);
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
      if(random == 1)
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

    // Set last so the health check at the top of Update does not run dead again.
    GetComponent<Animator>().SetBool("Dead", true);
    oneDead = true;
  }

  /// <summary>
  /// Repeated calls do nothing. The first call starts in cooldown, already facing the hero.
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
  /// Turns at once with no delay; if the x positions are equal, the facing stays unchanged.
  /// </summary>
  private void rot()
  {
    if (!oneDead)
    {
      rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
      if (rangeToHero > 0f)
      {
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        rotateLeft = false;
      }
      if (rangeToHero < 0f)
      {
        transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        rotateLeft = true;
      }
    }
  }

  /// <summary>
  /// Launches up and away from the hero it now faces: facing right gives (-57, 24), facing left
  /// gives (57, 24). Landing is handled in Update only while agr is set.
  /// </summary>
  private void BackJump()
  {
    rot();
    if (!rotateLeft)
    {
      GetComponent<Rigidbody2D>().velocity = new Vector2(-57, 24f);
    }
    if (rotateLeft)
    {
      GetComponent<Rigidbody2D>().velocity = new Vector2(57f, 24f);
    }
    backJump = true;
    enStats.hero.GetComponent<HeroController>().play(jumpSound);
    GetComponent<Animator>().SetBool("Run", false);
    GetComponent<Animator>().SetBool("Idle", false);
    GetComponent<Animator>().SetBool("BackJump", true);
    cooldownDuration = Random.Range(MinCooldownDuration, MaxCooldownDuration);
  }

  /// <summary>
  /// When the hero is within 14 units horizontally, heightToHero (as last stored) is between -8 and
  /// 20, and the archer is grounded, a 45% roll cancels the current attack, run or cooldown and
  /// back-jumps.
  /// </summary>
  public void BACKJUMPAFT()
  {
    rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
    if(rangeToHero >= -14f && rangeToHero <= 14f && heightToHero > -8f && heightToHero < 20f && OnGround)
    {
      int chance = Random.Range(1, 101);
      if(chance <= 45f)
      {
        GetComponent<Animator>().SetBool("Attack_1", false);
        GetComponent<Animator>().SetBool("Attack_2", false);
        GetComponent<Animator>().SetBool("Jump", false);
        attack_1 = false;
        attack_2 = false;
        attackTimer = 0f;
        runBack = false;
        cooldown = false;
        BackJump();
      }
    }
  }

  public void DMG(int percent)
  {
    // Both rolls are integers from 0 to 99. For example, percent 50 and dmgChance 80 pass on 51
    // and 81 of 100 values. The hit is ignored at zero health or while stunned.
    float rand = Random.Range(0, 100);
    float charge = Random.Range(0, 100);
    if (percent >= rand && dmgChance >= charge && enStats.health > 0 && !enStats.stun)
    {
      rangeToHero = GetComponent<EnemyStats>().hero.transform.position.x - transform.position.x;
      if (rangeToHero > 0f)
      {
        GetComponent<Rigidbody2D>().velocity = new Vector2(-dmgTakenPush, 0f);
      }
      if (rangeToHero < 0f)
      {
        GetComponent<Rigidbody2D>().velocity = new Vector2(dmgTakenPush, 0f);
      }
      enStats.hero.GetComponent<HeroController>().play(dmgTakenSound);
      GetComponent<Animator>().SetBool("Idle", false);
      GetComponent<Animator>().SetBool("Run", false);
      GetComponent<Animator>().SetFloat("RunType", 0f);
      GetComponent<Animator>().SetBool("Attack_1", false);
      GetComponent<Animator>().SetBool("Attack_2", false);
      GetComponent<Animator>().SetBool("Jump", false);
      GetComponent<Animator>().SetBool("BackJump", false);
      GetComponent<Animator>().SetBool("DmgTaken", true);
      GetComponent<Animator>().SetFloat("dType", 0f);

      attack_1 = false;
      attack_2 = false;
      backJump = false;
      attackTimer = 0f;

      runBack = false;

      cooldown = false;
      // Gives the next cooldown a head start: a duration of 5 s makes the timer start at 2 s. A
      // stun resets it to 0.
      cooldownTimer = cooldownDuration / 2.5f;

      dmgTaken = true;
    }
  }

  public void STRINGSOUND()
  {
    // Sounds play through the hero's HeroController, so they go out from the hero object.
    enStats.hero.GetComponent<HeroController>().play(stringSound);
  }

  public void ATTACK_1_SHOT()
  {
    // Uses the archer's rotation so the arrow inherits its facing, and gives the arrow the hero it
    // should damage.
    GameObject arrow = Instantiate(arrow_1, arrow_1_Spawn.position, transform.rotation, room.transform.parent);
    arrow.GetComponent<EnemyDamage>().hero = enStats.hero;
    enStats.hero.GetComponent<HeroController>().play(ShotSound);
  }

  public void ATTACK_2_SHOT()
  {
    // arrow_2 is tilted 50 degrees about Z and mirrored about Y when facing left. Its three linked
    // child objects each receive the hero.
    GameObject arrow = Instantiate(arrow_2, arrow_1_Spawn.position, transform.rotation, room.transform.parent);
    if(rotateLeft == false)
    {
      arrow.transform.rotation = Quaternion.Euler(0f, 0f, 50f);
    }
    else
    {
      arrow.transform.rotation = Quaternion.Euler(0f, 180f, 50f);
    }
    arrow.GetComponent<LinkToObjects>().Obj_1.GetComponent<EnemyDamage>().hero = enStats.hero;
    arrow.GetComponent<LinkToObjects>().Obj_2.GetComponent<EnemyDamage>().hero = enStats.hero;
    arrow.GetComponent<LinkToObjects>().Obj_3.GetComponent<EnemyDamage>().hero = enStats.hero;
    enStats.hero.GetComponent<HeroController>().play(ShotSound);
  }

  public void roomUpdate()
  {
    // Call this when the hero's nextRoomObjects changes so that new spawns go under the current
    // room.
    room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
  }
}
