/*
 * Wakes the linked enemy through FrostbittenCont.AGR the first time an object tagged Hero enters
 * this trigger.
 */
using UnityEngine;

public class FrostbittenAgr : MonoBehaviour
{
    // Враг
    public GameObject enemy;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero" && !enemy.GetComponent<FrostbittenCont>().agr)
        {
            enemy.GetComponent<FrostbittenCont>().AGR();
        }
    }

}
