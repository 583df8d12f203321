/*
 * Links three UI skill calls to the hero. On start it fetches the hero from the Equipment
 * component and registers this object as the hero's pistolScript. Each Skill_N method forwards to
 * the matching HeroMagic.usePistol_N.
 */
using UnityEngine;
using UnityEngine.UI;

public class PistolSkills : MonoBehaviour
{
    [Header("СКИЛЛ_1")]
    public Button Skill_1_ButtonCanvas;
    public float Skill_1_Damage;
    public Image Skill_1_CooldownImage;
    [Header("СКИЛЛ_2")]
    public Button Skill_2_ButtonCanvas;
    public float Skill_2_Damage;
    public Image Skill_2_CooldownImage;
    [Header("СКИЛЛ_3")]
    public Button Skill_3_ButtonCanvas;
    public float Skill_3_Damage;
    public Image Skill_3_CooldownImage;

    GameObject hero;

    void Start()
    {
        // Skill_1 to Skill_3 use hero, so they must not run before Start has set it.
        hero = GetComponent<Equipment>().hero;
        hero.GetComponent<HeroMagic>().pistolScript = gameObject;
    }

    public void Skill_1()
    {
        hero.GetComponent<HeroMagic>().usePistol_1();   
    }

    public void Skill_2()
    {
        hero.GetComponent<HeroMagic>().usePistol_2();
    }

    public void Skill_3()
    {
        hero.GetComponent<HeroMagic>().usePistol_3();
    }

}
