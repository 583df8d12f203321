/*
 * Starts the mage's aggression once: a Hero-tagged collider entering calls AGR if agr is false.
 */
using UnityEngine;

public class EliteMageAgr : MonoBehaviour
{
    public GameObject enemy;
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero" && !enemy.GetComponent<EliteMageCont>().agr)
        {
            enemy.GetComponent<EliteMageCont>().AGR();
        }
    }
}
