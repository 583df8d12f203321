/*
 * Gates skill activations for a hero: each public Use method checks one of three slot cooldown
 * flags (Skill_1_CD, Skill_2_CD, Skill_3_CD) and a set of state flags on HC. If the checks pass
 * and HS.stamina is above zero, it raises one per-skill flag, sets HC.UseMagic and calls rot(); if
 * stamina is spent, it asks the CanvScript on HS.canvas to show StaminaLow instead. Most methods
 * only raise a flag, but UseFireSpear_1 and UseLaserSpear_1 do the whole cast inline: they spawn a
 * spell object, set its SpellDamage, charge stamina and start the slot-1 cooldown.
 * SKILL_1_COOLDOWN and SKILL_2_COOLDOWN set a slot flag and turn on that slot's cooldown image for
 * every rune at once. Setting HC.UseMagic makes every later Use call fail its guard until that
 * flag is false again.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class HeroMagic : MonoBehaviour
{
    /// <summary>
    /// Slot-1 cast for the FireSword rune, and the template most methods below repeat: the same
    /// ten-part guard, the same stamina test and the same three steps on success. The copies differ
    /// only in which Skill_N_CD flag they test and which per-skill flag they raise.
    /// </summary>
    public void UseFireSword_1()
    {
        // The ten conditions are joined with && and tested left to right, so the first one that
        // fails ends the method with no message. The low-stamina notice therefore only appears
        // when the hero is otherwise free to act. Skill_1_CD is shared by every _1 method, so a
        // slot-1 cooldown started from any rune blocks this one too. The !HC.UseMagic test stops a
        // new skill from starting while one is already flagged.
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            // The stamina test only needs a value above zero and compares it with no skill cost.
            // At zero or below, the else branch looks up CanvScript on HS.canvas on each call and
            // calls StaminaLow, and no flag is raised.
            if (HS.stamina > 0)
            {
                // Only the request is recorded here. This method charges no stamina, starts no
                // cooldown and never clears FireSword_1.
                FireSword_1 = true;
                // Once this is true, the !HC.UseMagic part of every Use guard fails, so no skill
                // in any slot can start until HC.UseMagic is false again.
                HC.UseMagic = true;
                // rot() is called only after both flags are set, so it runs with FireSword_1 and
                // HC.UseMagic already true.
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 FireSword cast. It tests Skill_2_CD instead of Skill_1_CD, so it stays usable while
    /// slot 1 is cooling down, as long as HC.UseMagic is false.
    /// </summary>
    public void UseFireSword_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                FireSword_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 FireSword cast, gated by Skill_3_CD. That flag is independent of the slot-1 and
    /// slot-2 flags, so cooldowns in those slots do not block it.
    /// </summary>
    public void UseFireSword_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                FireSword_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 IceSword cast. It tests the same Skill_1_CD as UseFireSword_1, so whichever rune's
    /// slot-1 skill starts the cooldown, both are blocked until the flag clears.
    /// </summary>
    public void UseIceSword_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                IceSword_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 IceSword cast: checks Skill_2_CD, then raises IceSword_2.
    /// </summary>
    public void UseIceSword_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                IceSword_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 IceSword cast: checks Skill_3_CD, then raises IceSword_3. If HS.stamina is exactly 0,
    /// it shows StaminaLow and raises nothing.
    /// </summary>
    public void UseIceSword_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                IceSword_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 LightningSword cast. It is blocked by Skill_1_CD and by any HC state flag in the
    /// guard, for example HC.roll or HC.kickDown being true.
    /// </summary>
    public void UseLightningSword_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LightningSword_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 LightningSword cast, gated by Skill_2_CD, raising LightningSword_2.
    /// </summary>
    public void UseLightningSword_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LightningSword_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 LightningSword cast, gated by Skill_3_CD, raising LightningSword_3.
    /// </summary>
    public void UseLightningSword_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LightningSword_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 PoisSword cast. It also requires HC.cooldownAttackBool to be false, so it cannot
    /// start while that attack flag is set.
    /// </summary>
    public void UsePoisSword_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                PoisSword_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 PoisSword cast: Skill_2_CD guard, then PoisSword_2.
    /// </summary>
    public void UsePoisSword_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                PoisSword_2 = true;
                HC.UseMagic = true;
                rot();

            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 PoisSword cast: Skill_3_CD guard, then PoisSword_3.
    /// </summary>
    public void UsePoisSword_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                PoisSword_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }

    }
    /// <summary>
    /// Slot-1 FireHammer cast. The guard and stamina test match the sword methods, and success
    /// raises FireHammer_1.
    /// </summary>
    public void UseFireHammer_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                FireHammer_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 FireHammer cast, gated by Skill_2_CD.
    /// </summary>
    public void UseFireHammer_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                FireHammer_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 FireHammer cast, gated by Skill_3_CD.
    /// </summary>
    public void UseFireHammer_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                FireHammer_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 IceHammer cast. !HC.ice is one of the guard terms, so this is refused while HC.ice is
    /// true, like every other skill.
    /// </summary>
    public void UseIceHammer_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                IceHammer_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 IceHammer cast: Skill_2_CD guard, then IceHammer_2.
    /// </summary>
    public void UseIceHammer_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                IceHammer_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 IceHammer cast: Skill_3_CD guard, then IceHammer_3.
    /// </summary>
    public void UseIceHammer_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                IceHammer_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 LightningHammer cast, sharing Skill_1_CD with every other slot-1 skill.
    /// </summary>
    public void UseLightningHammer_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LightningHammer_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 LightningHammer cast, gated by Skill_2_CD.
    /// </summary>
    public void UseLightningHammer_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LightningHammer_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 LightningHammer cast, gated by Skill_3_CD.
    /// </summary>
    public void UseLightningHammer_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LightningHammer_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 EarthHammer cast. Because of !HC.Dead in the guard, it does nothing while HC.Dead is
    /// true, and no stamina message is shown either.
    /// </summary>
    public void UseEarthHammer_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                EarthHammer_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 EarthHammer cast: Skill_2_CD guard, then EarthHammer_2.
    /// </summary>
    public void UseEarthHammer_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                EarthHammer_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 EarthHammer cast: Skill_3_CD guard, then EarthHammer_3.
    /// </summary>
    public void UseEarthHammer_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                EarthHammer_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 FireDagger cast. It is refused while HC.damageTaken is true, and the refusal is
    /// silent.
    /// </summary>
    public void UseFireDagger_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                FireDagger_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 FireDagger cast, gated by Skill_2_CD.
    /// </summary>
    public void UseFireDagger_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                FireDagger_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 FireDagger cast, gated by Skill_3_CD.
    /// </summary>
    public void UseFireDagger_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                FireDagger_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 IceDagger cast. The flag it raises starts with a lowercase letter (iceDagger_1),
    /// unlike the sword and hammer flags.
    /// </summary>
    public void UseIceDagger_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                iceDagger_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 IceDagger cast, raising iceDagger_2 after the Skill_2_CD guard.
    /// </summary>
    public void UseIceDagger_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                iceDagger_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 IceDagger cast, raising iceDagger_3 after the Skill_3_CD guard.
    /// </summary>
    public void UseIceDagger_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                iceDagger_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 LightningDagger cast. It is refused while HC.HJcd is true.
    /// </summary>
    public void UseLightningDagger_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LightningDagger_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 LightningDagger cast, gated by Skill_2_CD.
    /// </summary>
    public void UseLightningDagger_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LightningDagger_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 LightningDagger cast, gated by Skill_3_CD.
    /// </summary>
    public void UseLightningDagger_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LightningDagger_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }

    /// <summary>
    /// Slot-1 BloodDagger cast, raising lowercase bloodDagger_1 once the Skill_1_CD guard and
    /// stamina test pass.
    /// </summary>
    public void UseBloodDagger_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                bloodDagger_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 BloodDagger cast, gated by Skill_2_CD.
    /// </summary>
    public void UseBloodDagger_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                bloodDagger_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 BloodDagger cast, gated by Skill_3_CD.
    /// </summary>
    public void UseBloodDagger_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                bloodDagger_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 FireSpear cast, done in full here rather than through a flag alone. After the same
    /// guard and stamina test it spawns the spell object and sets hero, level and damage on it. It
    /// then records the instance, charges the rune's slot-1 stamina cost, sets HC.UseMagic, starts
    /// the slot-1 cooldown and calls rot().
    /// </summary>
    public void UseFireSpear_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                // The fireSpear_1 flag is still raised, alongside the inline spawn below.
                fireSpear_1 = true;
                // The instance is created at the world position and rotation of LaserSkill_1_spawn
                // but parented to that transform's parent. It therefore moves with the parent, as
                // a sibling of the spawn point rather than its child.
                GameObject fireSpearFire_1 = Instantiate(spearFire_1, LaserSkill_1_spawn.position, LaserSkill_1_spawn.rotation, LaserSkill_1_spawn.parent);
                // The spawned prefab must carry a SpellDamage component; otherwise GetComponent
                // returns null and this assignment throws. hero is set to this GameObject.
                fireSpearFire_1.GetComponent<SpellDamage>().hero = gameObject;
                fireSpearFire_1.GetComponent<SpellDamage>().SkillLevel = 1;
                // Damage scales linearly with HS.runes. For example, 4 runes × Skill_1_Damage 12 =
                // 48, and with 0 runes the spell deals 0.
                fireSpearFire_1.GetComponent<SpellDamage>().damage = HS.runes * fireSpearRune.GetComponent<runeScript>().Skill_1_Damage;
                // CurrentLaserSkill_1 now points to this new FireSpear instance, overwriting any
                // earlier reference it held.
                CurrentLaserSkill_1 = fireSpearFire_1;
                // The cost is passed negated. For example, a Skill_1_StaminaCost of 20 becomes
                // staminaChange(-20, true, 0). Only stamina > 0 was checked, so the requested drop
                // can be larger than the stamina left.
                HS.staminaChange(-fireSpearRune.GetComponent<runeScript>().Skill_1_StaminaCost, true, 0);
                HC.UseMagic = true;
                // Sets Skill_1_CD, so every _1 method's guard fails from now on, and shows the
                // slot-1 cooldown image on all runes and the pistol.
                SKILL_1_COOLDOWN();
                // rot() is called last, after stamina is charged and the cooldown has started.
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 FireSpear cast. Unlike slot 1, it only raises fireSpear_2 and spawns nothing.
    /// </summary>
    public void UseFireSpear_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                fireSpear_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 FireSpear cast. It only raises fireSpear_3 after the Skill_3_CD guard.
    /// </summary>
    public void UseFireSpear_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                fireSpear_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 IceSpear cast. This one is flag-only and starts no cooldown itself, unlike
    /// UseFireSpear_1.
    /// </summary>
    public void UseIceSpear_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                iceSpear_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 IceSpear cast, gated by Skill_2_CD.
    /// </summary>
    public void UseIceSpear_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                iceSpear_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 IceSpear cast, gated by Skill_3_CD.
    /// </summary>
    public void UseIceSpear_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                iceSpear_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 LightningSpear cast, raising lowercase lightningSpear_1.
    /// </summary>
    public void UseLightningSpear_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                lightningSpear_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 LightningSpear cast, gated by Skill_2_CD.
    /// </summary>
    public void UseLightningSpear_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                lightningSpear_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 LightningSpear cast, gated by Skill_3_CD.
    /// </summary>
    public void UseLightningSpear_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                lightningSpear_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 LaserSpear cast, built like UseFireSpear_1 but spawning LaserSkill_1 and reading
    /// damage and cost from LaserSpearRune.
    /// </summary>
    public void UseLaserSpear_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LaserSpear_1 = true;
                // Uses the same spawn transform and parenting as the FireSpear spawn, so both
                // slot-1 spear spells appear at LaserSkill_1_spawn.
                GameObject LaserSpearLaser_1 = Instantiate(LaserSkill_1, LaserSkill_1_spawn.position, LaserSkill_1_spawn.rotation, LaserSkill_1_spawn.parent);
                LaserSpearLaser_1.GetComponent<SpellDamage>().hero = gameObject;
                LaserSpearLaser_1.GetComponent<SpellDamage>().SkillLevel = 1;
                // Damage is HS.runes × LaserSpearRune's Skill_1_Damage. For example, 3 × 15 = 45.
                LaserSpearLaser_1.GetComponent<SpellDamage>().damage = HS.runes * LaserSpearRune.GetComponent<runeScript>().Skill_1_Damage;
                // This replaces whatever CurrentLaserSkill_1 referenced before, including a
                // FireSpear instance.
                CurrentLaserSkill_1 = LaserSpearLaser_1;
                // Charges LaserSpearRune's slot-1 cost before the cooldown starts. If this call
                // throws, the lines after it are skipped.
                HS.staminaChange(-LaserSpearRune.GetComponent<runeScript>().Skill_1_StaminaCost, true, 0);
                HC.UseMagic = true;
                // After this, every slot-1 skill is blocked until Skill_1_CD is false again.
                SKILL_1_COOLDOWN();
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 LaserSpear cast. It is flag-only and raises LaserSpear_2.
    /// </summary>
    public void UseLaserSpear_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LaserSpear_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 LaserSpear cast. It is flag-only and raises LaserSpear_3.
    /// </summary>
    public void UseLaserSpear_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                LaserSpear_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-1 pistol cast, raising pistol_1. Its cooldown image comes from the PistolSkills
    /// component on pistolScript rather than from a runeScript.
    /// </summary>
    public void usePistol_1()
    {
        if (Skill_1_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                pistol_1 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-2 pistol cast, gated by Skill_2_CD.
    /// </summary>
    public void usePistol_2()
    {
        if (Skill_2_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                pistol_2 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }
    /// <summary>
    /// Slot-3 pistol cast, gated by Skill_3_CD.
    /// </summary>
    public void usePistol_3()
    {
        if (Skill_3_CD == false && !HC.attack && HC.cooldownAttackBool == false && !HC.roll && !HC.HJcd && !HC.damageTaken && !HC.ice && !HC.Dead && !HC.UseMagic && !HC.kickDown)
        {
            if (HS.stamina > 0)
            {
                pistol_3 = true;
                HC.UseMagic = true;
                rot();
            }
            else
                HS.canvas.GetComponent<CanvScript>().StaminaLow();
        }
    }

    //PRIVATE
    private void SKILL_1_COOLDOWN()
    {
        // The flag is set before the images are shown, so even if a later GetComponent returns
        // null and throws, the slot is already locked.
        Skill_1_CD = true;
        // Each rune GameObject must carry a runeScript with Skill_1_CooldownImage assigned. The
        // image is shown on every rune, not just the one cast, because all slot-1 skills share one
        // cooldown.
        FireSwordRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        iceSwordRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        lightningSwordRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        PoisSwordRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        fireHammerRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        iceHammerRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        lightningHammerRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        earthHammerRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        fireDaggerRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        iceDaggerRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        lightningDaggerRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        bloodDaggerRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        fireSpearRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        iceSpearRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        lightningSpearRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        LaserSpearRune.GetComponent<runeScript>().Skill_1_CooldownImage.gameObject.SetActive(true);
        // The pistol entry reads PistolSkills instead of runeScript, so pistolScript must carry
        // that component. This method only turns images on; it never hides them.
        pistolScript.GetComponent<PistolSkills>().Skill_1_CooldownImage.gameObject.SetActive(true);

    }

    private void SKILL_2_COOLDOWN()
    {
        // Slot-2 version of the cooldown routine. It sets Skill_2_CD so every _2 Use method is
        // refused, leaving slot 1 and slot 3 untouched.
        Skill_2_CD = true;
        // Shows Skill_2_CooldownImage on each rune in the same order as the slot-1 routine. Each
        // rune object must carry a runeScript with that image assigned.
        FireSwordRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        iceSwordRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        lightningSwordRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        PoisSwordRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        fireHammerRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        iceHammerRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        lightningHammerRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        earthHammerRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        fireDaggerRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        iceDaggerRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        lightningDaggerRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        bloodDaggerRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        fireSpearRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        iceSpearRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        lightningSpearRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        LaserSpearRune.GetComponent<runeScript>().Skill_2_CooldownImage.gameObject.SetActive(true);
        // The pistol's slot-2 image comes from PistolSkills on pistolScript, as in the slot-1
        // routine.
        pistolScript.GetComponent<PistolSkills>().Skill_2_CooldownImage.gameObject.SetActive(true);
    }
}
