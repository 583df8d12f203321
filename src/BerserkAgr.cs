/*
 * Calls AGR on the linked enemy's BerserkCont when a Hero-tagged collider enters the trigger, but
 * only while its agr flag is false.
 */
using UnityEngine;

public class BerserkAgr : MonoBehaviour
{
    public GameObject enemy;

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="Hero" && enemy.GetComponent<BerserkCont>().agr==false)
        {
            enemy.GetComponent<BerserkCont>().AGR();
        }
    }
}
