/*
 * Grants skills when the hero enters this trigger. It shows messageObj, marks the PlotObject true,
 * stops hero movement, closes menus, calls time(0), plays the help sound, then deactivates its own
 * object so it fires only once per activation.
 */
using UnityEngine;

public class GetSkill : MonoBehaviour
{
    public GameObject messageObj;

    public bool kickDown;
    public bool DoubleJump;
    public bool FrostResistance;
    public bool HighJump;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero")
        {
            messageObj.SetActive(true);
            // Requires a PlotObject component on this same object.
            GetComponent<PlotObject>().isTrue = true;
            col.GetComponent<HeroController>().cancelMoveSneak();
            col.GetComponent<HeroStats>().canvas.GetComponent<CanvScript>().offMenus();
            col.GetComponent<HeroStats>().canvas.GetComponent<CanvScript>().time(0);
            col.GetComponent<HeroController>().play(col.GetComponent<HeroController>().helpSound);
            // Each set flag switches on its HeroController skill and calls openSkill with that
            // skill's number from 1 to 4. Several flags can be set on one pickup.
            if (kickDown) { col.GetComponent<HeroController>().kickDownSkill = true; col.GetComponent<HeroStats>().canvas.GetComponent<CanvScript>().openSkill(1); }
            if (DoubleJump) { col.GetComponent<HeroController>().DoubleJumpSkill = true; col.GetComponent<HeroStats>().canvas.GetComponent<CanvScript>().openSkill(2); }
            if (FrostResistance) { col.GetComponent<HeroController>().FrostResistanceSkill = true; col.GetComponent<HeroStats>().canvas.GetComponent<CanvScript>().openSkill(3); }
            if (HighJump) { col.GetComponent<HeroController>().HighJumpSkill = true; col.GetComponent<HeroStats>().canvas.GetComponent<CanvScript>().openSkill(4); }

            gameObject.SetActive(false);
        }
    }
}
