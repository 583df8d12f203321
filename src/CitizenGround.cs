/*
 * Feeds the enemy controller's OnGround flag from this trigger: true while touching a
 * Ground-tagged collider, false on leaving one.
 */
using UnityEngine;

public class CitizenGround : MonoBehaviour
{
    public GameObject enemy;
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<CitizenCont>().OnGround = true;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<CitizenCont>().OnGround = false;
        }
    }
}
