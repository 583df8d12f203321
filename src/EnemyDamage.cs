/*
 * Carries the data of one enemy hit (damage, push, debuff and its chance, time and damage, armour
 * cut) and how a missile ends; destr spawns its effect, plays its sound and removes it.
 */
using UnityEngine;

/// <summary>
/// An enemy's hit box or missile; DamageTaken reads it when it touches the hero.
/// </summary>
public class EnemyDamage : MonoBehaviour
{
    /// <summary>
    /// As ints, Frozen is 1 and Poison to Burning are 2 to 4, the codes HeroController.damage
    /// takes.
    /// </summary>
    public enum Debuff { None, Frozen, Poison, Bleeding, Burning }
    public enum mt { none, destroy, onlyGround, onlyHero }

    public GameObject hero;
    public float damage;
    public bool physical;
    public float pushX;
    public float pushY;
    public bool NoRollDamage;
    public bool damageOnRoll;
    public bool lightningDamage;
    public AudioClip damageSound;

    public Debuff debuff;
    public float DebuffChance;
    public float DebuffTime;
    public float DebuffDamage;
    public float minusArmor;

    public mt MissileType;
    public GameObject DestroyEffect;
    public AudioClip DestroySound;

    public void destr()
    {
        if (DestroyEffect != null) { Instantiate(DestroyEffect, transform.position, transform.rotation); }
        if (hero != null)
        {
            hero.GetComponent<HeroController>().play(DestroySound);
        }
        Destroy(gameObject);
    }
}
