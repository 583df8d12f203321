/*
 * Relays ground contact to the FireMageCont on enemy: OnGround is set on each trigger-stay call
 * with a Ground-tagged collider and cleared when one exits.
 */
using UnityEngine;

public class FireMageGround : MonoBehaviour
{
    public GameObject enemy;
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<FireMageCont>().OnGround = true;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<FireMageCont>().OnGround = false;
        }
    }
}
