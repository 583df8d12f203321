/*
 * Aggroes the linked FireGolemCont once, when a "Hero"-tagged collider first enters this trigger.
 */
using UnityEngine;

public class FireGolemAgr : MonoBehaviour
{
    public GameObject enemy;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero" && !enemy.GetComponent<FireGolemCont>().agr)
        {
            enemy.GetComponent<FireGolemCont>().AGR();
        }
    }
}
