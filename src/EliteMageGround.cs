/*
 * Keeps the enemy's OnGround flag true while touching any Ground-tagged collider, and clears it
 * when one is exited.
 */
using UnityEngine;

public class EliteMageGround : MonoBehaviour
{
    public GameObject enemy;

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<EliteMageCont>().OnGround = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<EliteMageCont>().OnGround = false;
        }
    }
}
