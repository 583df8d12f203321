using UnityEngine;

/// <summary>
/// The equipment canvas; refreshed after a rune upgrade, so every rune upgrade panel shows the new
/// level and the stock left.
/// </summary>
public class updEquip : MonoBehaviour
{
    public GameObject[] runes;
    public UpgRune[] upgRunes;

    public void UpgRunesUpd()
    {
        foreach (GameObject rune in runes)
        {
            rune.GetComponent<runeScript>().buttons();
        }
        foreach (UpgRune panel in upgRunes)
        {
            panel.upd();
        }
    }
}
