using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hero's controller: the state flags the other scripts read and set, taking hits, freezing,
/// death, the camera follow and the shared sounds and texts. Movement input lives with the host.
/// </summary>
public class HeroController : MonoBehaviour
{
    public enum AttackType { Default, Sword, Hammer, Dagger, Spear }
    public AttackType type;

    public float speed;
    public bool ControlOn = true;
    public bool OnGround;
    public bool OnG;
    public bool leftM;
    public bool rightM;
    public bool RotateLeft;
    public bool attack;
    public float attackAnim;
    public bool cooldownAttackBool;
    public bool roll;
    public bool kickDown;
    public float kickDownDamage;
    public bool highJump;
    public bool HJcd;
    public bool UseMagic;
    public bool damageTaken;
    public bool damageTakenCD;
    public bool ice;
    public bool Dead;
    public bool stepCd;
    public bool startWatSplash;

    [Header("НАВЫКИ")]
    public bool kickDownSkill;
    public bool DoubleJumpSkill;
    public bool FrostResistanceSkill;
    public bool HighJumpSkill;

    [Header("КАМЕРА")]
    public GameObject cam;
    public GameObject camFollowObject;
    public Transform camFollowTransform;
    public bool camFollowX = true;
    public bool camFollowY = true;
    private float shakeTimer;
    private float shakePower;
    private Vector3 shakeOffset;

    [Header("ТЕКСТЫ И ЭФФЕКТЫ")]
    public GameObject worldCanvas;
    public Text DamageText;
    public Text BurningText;
    public Text IceText;
    public Text LightningText;
    public Text PoisonText;
    public Text EarthText;
    public Text LaserText;
    public GameObject fireDebObj;
    public GameObject iceDebObj;
    public GameObject lightningDebObj;
    public GameObject poisonDebObj;
    public GameObject earthDebObj;
    public GameObject bloodDebObj;
    public GameObject laserDebObj;
    public GameObject laserDebExp;

    [Header("ЗВУКИ")]
    public AudioClip PunchDamage;
    public AudioClip SwordDamage;
    public AudioClip HammerDamage;
    public AudioClip DaggerDamage;
    public AudioClip SpearDamage;
    public AudioClip FireDamage;
    public AudioClip IceDamage;
    public AudioClip LightningDamage;
    public AudioClip EarthDamage;
    public AudioClip BloodDamage;
    public AudioClip LaserDamage;
    public AudioClip fireDeb;
    public AudioClip iceDeb;
    public AudioClip lightningDeb;
    public AudioClip poisonDeb;
    public AudioClip earthDeb;
    public AudioClip bloodDeb;
    public AudioClip bloodDebDamage;
    public AudioClip laserDeb;
    public AudioClip laserDebExpSound;
    public AudioClip TINKLE;
    public AudioClip Bleeding;
    public AudioClip minusArmor;
    public AudioClip Blood;
    public AudioClip CyclePoison;
    public AudioClip CycleBleeding;
    public AudioClip CycleBurning;
    public AudioClip landing;
    public AudioClip waterSplash;
    public AudioClip levelUp;
    public AudioClip helpSound;
    public AudioClip astralSound;

    private HeroStats HS;
    private StatusBarScript BAR;
    private float damageTakenTimer;
    private float damageTakenDuration = 0.4f;
    private float damageTakenCDDuration = 0.6f;
    private float iceDuration;
    private float iceTimer;
    private float stepTimer;
    private float stepDuration = 0.25f;
    private float watTimer;

    void Start()
    {
        HS = GetComponent<HeroStats>();
        BAR = GetComponent<StatusBarScript>();
    }

    void Update()
    {
        // The stagger ends first, then the damage cooldown, after which a new hit can land.
        if (damageTaken || damageTakenCD)
        {
            damageTakenTimer += Time.deltaTime;
            if (damageTaken && damageTakenTimer >= damageTakenDuration)
            {
                damageTaken = false;
                damageTakenCD = true;
                damageTakenTimer = 0;
                GetComponent<Animator>().SetBool("DmgTaken", false);
            }
            if (damageTakenCD && damageTakenTimer >= damageTakenCDDuration)
            {
                damageTakenCD = false;
                damageTakenTimer = 0;
            }
        }
        // The freeze lasts its own time. It drains the status bar only while HeroStats runs no
        // immunity or debuff on it.
        if (ice)
        {
            iceTimer += Time.deltaTime;
            bool statsBar = HS.Immunity || HS.poison || HS.bleeding || HS.burning;
            if (!statsBar) BAR.barDuration.fillAmount -= Time.deltaTime / iceDuration;
            if (iceTimer >= iceDuration)
            {
                if (!statsBar) BAR.barObject.SetActive(false);
                IceDestroy();
            }
        }
        // Entry splashes come back 0.2 s after TransRoom turns them off, as SwampGuardCont does.
        if (!startWatSplash)
        {
            watTimer += Time.deltaTime;
            if (watTimer >= 0.2f) { startWatSplash = true; watTimer = 0; }
        }
        if (stepCd)
        {
            stepTimer += Time.deltaTime;
            if (stepTimer >= stepDuration) { stepCd = false; stepTimer = 0; }
        }

        //КАМЕРА
        camFollowObject.transform.position = camFollowTransform.position;
        Vector3 camPos = cam.transform.position - shakeOffset;
        if (camFollowX) camPos.x = camFollowObject.transform.position.x;
        if (camFollowY) camPos.y = camFollowObject.transform.position.y;
        shakeOffset = new Vector3(0, 0, 0);
        if (shakeTimer > 0)
        {
            shakeTimer -= Time.deltaTime;
            shakeOffset = new Vector3(Random.Range(-shakePower, shakePower), Random.Range(-shakePower, shakePower), 0);
        }
        cam.transform.position = camPos + shakeOffset;
    }

    /// <summary>
    /// A hit on the hero. Only the resistance percentage of dmg gets through (armour for physical
    /// hits, magic otherwise); dir true pushes to the right, away from an enemy on the left; debuff
    /// 1 freezes, 2 to 4 go to HeroStats.debuff.
    /// </summary>
    public void damage(float dmg, bool physical, float pushX, float pushY, bool dir, int dm, int debuff, float debuffTime, float debuffDamage)
    {
        if (physical) HS.healthChange(-(dmg / 100 * HS.armorResistance));
        else HS.healthChange(-(dmg / 100 * HS.magResistance));

        if (dir) GetComponent<Rigidbody2D>().velocity = new Vector2(pushX, pushY);
        else GetComponent<Rigidbody2D>().velocity = new Vector2(-pushX, pushY);
        damageTaken = true;
        damageTakenCD = false;
        damageTakenTimer = 0;
        GetComponent<Animator>().SetBool("DmgTaken", true);
        GetComponent<Animator>().SetFloat("dm", dm);

        if (debuff == 1)
        {
            ice = true;
            iceDuration = debuffTime;
            iceTimer = 0;
            BAR.iceBarActive();
        }
        if (debuff >= 2) HS.debuff(debuff, debuffTime, debuffDamage);

        if (HS.health <= 0 && !Dead) dead(dm);
    }

    /// <summary>The hero stops: no control, no movement.</summary>
    public void dead(int dm)
    {
        Dead = true;
        ControlOn = false;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        GetComponent<Animator>().SetFloat("dm", dm);
        GetComponent<Animator>().SetBool("Dead", true);
    }

    /// <summary>Ends a freeze with its shatter effect and resets the status text.</summary>
    public void IceDestroy()
    {
        if (ice)
        {
            ice = false;
            Instantiate(BAR.iceDestroyEffect, BAR.iceDestroySpawn.position, Quaternion.identity);
            HS.iceDestrText();
        }
    }

    public void CameraShake(float time, float power)
    {
        shakeTimer = time;
        shakePower = power;
    }

    public void cancelMoveSneak()
    {
        leftM = false;
        rightM = false;
        GetComponent<Animator>().SetBool("Run", false);
        GetComponent<Animator>().SetBool("Sneak", false);
    }

    /// <summary>A hard landing leaves the hero crouched until the move is cancelled.</summary>
    public void SneakLock()
    {
        GetComponent<Animator>().SetBool("Sneak", true);
    }

    public void RollOff()
    {
        roll = false;
        GetComponent<Animator>().SetBool("Roll", false);
    }

    public void OnGOff() { OnG = false; }

    /// <summary>Leaving the ground: OnG stays up until the hero stands on ground again.</summary>
    public void OnGrounding()
    {
        OnGround = false;
        OnG = true;
    }

    public void kickDownOff(bool onGround)
    {
        kickDown = false;
        GetComponent<Animator>().SetBool("KickDown", false);
        if (onGround) GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }

    public void HighJumpCdReset()
    {
        highJump = false;
        HJcd = false;
    }

    public void AttackCooldownReset() { cooldownAttackBool = false; }

    public void play(AudioClip clip)
    {
        GetComponent<HeroStats>().play(clip);
    }
}
