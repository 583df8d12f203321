using UnityEngine;

/// <summary>
/// The game canvas: warnings, menus, skill messages, the stamina bar and the equipment set switch.
/// </summary>
public class CanvScript : MonoBehaviour
{
    public GameObject hero;
    public GameObject equipmentScripts;
    public GameObject itemScripts;
    public GameObject staminaLowWarning;
    public GameObject[] menus;
    public GameObject[] skillMessages;
    [Header("ВЫНОСЛИВОСТЬ")]
    public GameObject staminaFreeze;
    public GameObject staminaFill;
    public Color staminaFreezeColor;
    public Color staminaFreezeColorStart;

    public void StaminaLow()
    {
        staminaLowWarning.SetActive(true);
    }

    public void offMenus()
    {
        foreach (GameObject menu in menus)
        {
            menu.SetActive(false);
        }
    }

    public void time(float scale)
    {
        Time.timeScale = scale;
    }

    /// <summary>
    /// Shows the message of skill 1 to 4, held in skillMessages in that order.
    /// </summary>
    public void openSkill(int skill)
    {
        skillMessages[skill - 1].SetActive(true);
    }

    /// <summary>
    /// Makes the other equipment set the one in use. With save, the choice is kept under "IsEquip"
    /// (1 for the second set), which HeroStats.Start reads back.
    /// </summary>
    public void switchEquip(bool save)
    {
        HeroStats HS = hero.GetComponent<HeroStats>();
        HS.isEquip_1 = !HS.isEquip_1;
        if (save) { PlayerPrefs.SetInt("IsEquip", HS.isEquip_1 ? 0 : 1); }
    }
}
