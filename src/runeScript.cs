using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rune's skill data. Skill N opens at rune level N: skills 1 to 3 are buttons, 4 and 5 work on
/// their own.
/// </summary>
public class runeScript : MonoBehaviour
{
    public int runeLevel;
    [Header("СКИЛЛ_1")]
    public Button Skill_1_ButtonCanvas;
    public float Skill_1_Damage;
    public float Skill_1_StaminaCost;
    public Image Skill_1_CooldownImage;
    [Header("СКИЛЛ_2")]
    public Button Skill_2_ButtonCanvas;
    public Image Skill_2_CooldownImage;
    [Header("СКИЛЛ_3")]
    public Button Skill_3_ButtonCanvas;
    public Image Skill_3_CooldownImage;
    [Header("СКИЛЛ_4")]
    public float Skill_4_Chance;
    public float Skill_4_Damage;
    public float Skill_4_Duration;
    [Header("СКИЛЛ_5")]
    public float Skill_5_Chance;
    public float Skill_5_Damage;
    public float Skill_5_Duration;
    [Header("УРОВНИ")]
    public string lvl_1_DmgCountText;
    public string lvl_2_DmgCountText;
    public string lvl_3_DmgCountText;
    public string lvl_4_DmgCountText;
    public string lvl_5_DmgCountText;

    public void buttons()
    {
        if (Skill_1_ButtonCanvas != null) { Skill_1_ButtonCanvas.interactable = runeLevel >= 1; }
        if (Skill_2_ButtonCanvas != null) { Skill_2_ButtonCanvas.interactable = runeLevel >= 2; }
        if (Skill_3_ButtonCanvas != null) { Skill_3_ButtonCanvas.interactable = runeLevel >= 3; }
    }
}
