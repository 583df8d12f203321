using UnityEngine;

/// <summary>
/// The equipment canvas; refreshed after a rune upgrade.
/// </summary>
public class updEquip : MonoBehaviour
{
    public GameObject[] runes;

    public void UpgRunesUpd()
    {
        foreach (GameObject rune in runes)
        {
            rune.GetComponent<runeScript>().buttons();
        }
    }
}
