using UnityEngine;

/// <summary>
/// An item's data: its name, whether it was found, its perk and, for runes, the weapon and element
/// it belongs to.
/// </summary>
public class Equipment : MonoBehaviour
{
    public enum weapType { SwordRune, HammerRune, DaggerRune, SpearRune, Dagger }
    public enum runeType { FireRune, IceRune, LightningRune, UniqueRune }

    public GameObject hero;
    public string equipName;
    public bool isOpen;
    public weapType WeaponType;
    public runeType RuneType;
    public float perkChance;
    public float perkDamage;
    public float perkDuration;
    public float runeMultiplier;
}
