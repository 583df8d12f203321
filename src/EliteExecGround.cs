/*
 * Tracks ground contact: while a Ground-tagged collider stays in this trigger,
 * EliteExecCont.OnGround is true, and leaving any one such collider clears it.
 */
using UnityEngine;

public class EliteExecGround : MonoBehaviour
{
    public GameObject enemy;
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<EliteExecCont>().OnGround = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<EliteExecCont>().OnGround = false;
        }
    }
}
