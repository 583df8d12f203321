/*
 * Calls AGR on the enemy's EliteWarCont when a Hero-tagged collider enters, provided it is not
 * already aggressive.
 */
using UnityEngine;

public class EliteWarAgr : MonoBehaviour
{
    public GameObject enemy;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero" && !enemy.GetComponent<EliteWarCont>().agr)
        {
            enemy.GetComponent<EliteWarCont>().AGR();
        }
    }
}
