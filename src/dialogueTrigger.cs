/*
 * Starts a dialogue once when the hero enters. It activates dialogueObject, halts sneaking and
 * rolling, removes control, closes menus, marks an optional PlotObject, then deactivates itself.
 */
using UnityEngine;

public class dialogueTrigger : MonoBehaviour
{
    public GameObject dialogueObject;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero")
        {
            //запускает диалог и разрывает связь колайдера
            dialogueObject.SetActive(true);
            col.GetComponent<HeroController>().cancelMoveSneak();
            col.GetComponent<HeroController>().ControlOn = false;
            col.GetComponent<HeroController>().RollOff();
            col.GetComponent<HeroStats>().canvas.GetComponent<CanvScript>().offMenus();
            // The PlotObject here is optional, unlike in GetSkill.
            if (GetComponent<PlotObject>())
            {
                GetComponent<PlotObject>().isTrue = true;
            }
            gameObject.SetActive(false);
        }
    }
}
