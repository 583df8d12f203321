/*
 * Makes the linked enemy's ToxicCont aggressive when a Hero-tagged collider enters this trigger.
 */
using UnityEngine;

public class ToxicAgr: MonoBehaviour {

    public GameObject enemy;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero" && enemy.GetComponent<ToxicCont>().agr == false)
        {

            enemy.GetComponent<ToxicCont>().AGR();
          
        }
    }
}
