/*
 * Holds the hero's magic state: a flag for each tier of each weapon-and-element skill, rune UI
 * objects and skill spawn references. Start caches the HeroController and HeroStats on the same
 * GameObject, and rot relies on that cached controller, so Start must run before rot.
 * SKILL_3_COOLDOWN raises a shared cooldown flag and shows the third-skill cooldown image on every
 * rune and on the pistol. OffMagic clears the controller's UseMagic and all tiered skill flags,
 * and destroys a live laser object.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class HeroMagic : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from components on this GameObject and null until then, so rot throws if
    /// called earlier.
    /// </summary>
    private HeroController HC;
    private HeroStats HS;

    [Header("СКИЛЛЫ")]
    public bool FireSword_1, FireSword_2, FireSword_3;
    public bool IceSword_1, IceSword_2, IceSword_3;
    public bool LightningSword_1, LightningSword_2, LightningSword_3;
    public bool PoisSword_1, PoisSword_2, PoisSword_3;
    public bool FireHammer_1, FireHammer_2, FireHammer_3;
    public bool IceHammer_1, IceHammer_2, IceHammer_3;
    public bool LightningHammer_1, LightningHammer_2, LightningHammer_3;
    public bool EarthHammer_1, EarthHammer_2, EarthHammer_3;
    public bool FireDagger_1, FireDagger_2, FireDagger_3;
    public bool iceDagger_1, iceDagger_2, iceDagger_3;
    public bool LightningDagger_1, LightningDagger_2, LightningDagger_3;
    public bool bloodDagger_1, bloodDagger_2, bloodDagger_3;
    public bool fireSpear_1, fireSpear_2, fireSpear_3;
    public bool iceSpear_1, iceSpear_2, iceSpear_3;
    public bool lightningSpear_1, lightningSpear_2, lightningSpear_3;
    public bool LaserSpear_1, LaserSpear_2, LaserSpear_3;
    public bool pistol_1, pistol_2, pistol_3;
    public bool sound_1, sound_2, sound_3;
    /// <summary>
    /// Only Skill_3_CD is set in this file. OffMagic leaves these flags untouched, so a cooldown
    /// stays active after magic is turned off.
    /// </summary>
    public bool Skill_1_CD, Skill_2_CD, Skill_3_CD;

    [Header("РУНЫ")]
    public GameObject FireSwordRune, iceSwordRune, lightningSwordRune, PoisSwordRune;
    public GameObject fireHammerRune, iceHammerRune, lightningHammerRune, earthHammerRune;
    public GameObject fireDaggerRune, iceDaggerRune, lightningDaggerRune, bloodDaggerRune;
    public GameObject fireSpearRune, iceSpearRune, lightningSpearRune, LaserSpearRune;
    /// <summary>
    /// Only its PistolSkills component is used, to show the pistol's own third-skill cooldown
    /// image.
    /// </summary>
    public GameObject pistolScript;

    [Header("ОБЪЕКТЫ СКИЛЛОВ")]
    public GameObject spearFire_1, LaserSkill_1, CurrentLaserSkill_1, hamIce_5, hamLight_5;
    public Transform LaserSkill_1_spawn;
    public AudioClip FireSword_1_Sound, hamLightCast_5;

    void Start()
    {
        HC = GetComponent<HeroController>();
        HS = GetComponent<HeroStats>();
    }

    void SKILL_3_COOLDOWN()
    {
        // The flag is set before the images are shown. If a later line throws, the cooldown is
        // still recorded even though some images stay hidden.
        Skill_3_CD = true;

        // Each rune needs a runeScript component with its cooldown image assigned. A missing
        // component gives null, and the exception stops every image after it.
        FireSwordRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        iceSwordRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        lightningSwordRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        PoisSwordRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);

        fireHammerRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        iceHammerRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        lightningHammerRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        earthHammerRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);

        fireDaggerRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        iceDaggerRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        lightningDaggerRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        bloodDaggerRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);

        fireSpearRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        iceSpearRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        lightningSpearRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);
        LaserSpearRune.GetComponent<runeScript>().Skill_3_CooldownImage.gameObject.SetActive(true);

        pistolScript.GetComponent<PistolSkills>().Skill_3_CooldownImage.gameObject.SetActive(true);
    }


    public void OffMagic()
    {
        // This looks the controller up directly instead of using HC, so OffMagic also works when
        // called before Start.
        GetComponent<HeroController>().UseMagic = false;
        FireSword_1 = false;
        FireSword_2 = false;
        FireSword_3 = false;
        IceSword_1 = false;
        IceSword_2 = false;
        IceSword_3 = false;
        LightningSword_1 = false;
        LightningSword_2 = false;
        LightningSword_3 = false;
        PoisSword_1 = false;
        PoisSword_2 = false;
        PoisSword_3 = false;
        FireHammer_1 = false;
        FireHammer_2 = false;
        FireHammer_3 = false;
        IceHammer_1 = false;
        IceHammer_2 = false;
        IceHammer_3 = false;
        LightningHammer_1 = false;
        LightningHammer_2 = false;
        LightningHammer_3 = false;
        EarthHammer_1 = false;
        EarthHammer_2 = false;
        EarthHammer_3 = false;
        FireDagger_1 = false;
        FireDagger_2 = false;
        FireDagger_3 = false;
        iceDagger_1 = false;
        iceDagger_2 = false;
        iceDagger_3 = false;
        LightningDagger_1 = false;
        LightningDagger_2 = false;
        LightningDagger_3 = false;
        bloodDagger_1 = false;
        bloodDagger_2 = false;
        bloodDagger_3 = false;
        fireSpear_1 = false;
        fireSpear_2 = false;
        fireSpear_3 = false;
        iceSpear_1 = false;
        iceSpear_2 = false;
        iceSpear_3 = false;
        lightningSpear_1 = false;
        lightningSpear_2 = false;
        lightningSpear_3 = false;
        LaserSpear_1 = false;
        // Unity's null check also treats a destroyed object as null. The reference is never
        // cleared, but a second OffMagic call sees it as null and skips Destroy.
        if (CurrentLaserSkill_1 != null)
        {
            Destroy(CurrentLaserSkill_1);
        }
        LaserSpear_2 = false;
        LaserSpear_3 = false;
        pistol_1 = false;
        pistol_2 = false;
        pistol_3 = false;

        sound_1 = false;
        sound_2 = false;
        sound_3 = false;
    }


    void rot()
    {

        // The two checks are independent. If rightM and leftM are both true, the right rotation is
        // applied first and then overwritten, so the hero ends at 180 degrees with RotateLeft
        // true.
        if (HC.rightM)
        {
            // A zero Y angle is the unflipped, right-facing pose. RotateLeft keeps the
            // controller's facing flag in step with the transform.
            gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            HC.RotateLeft = false;
        }

        if (HC.leftM)
        {
            // Turning 180 degrees around Y mirrors the sprite to face left without changing its
            // scale.
            gameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            HC.RotateLeft = true;
        }
    }
}
