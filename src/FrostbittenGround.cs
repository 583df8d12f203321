/*
 * Ground sensor for the linked enemy: OnGround becomes true on every physics step a Ground-tagged
 * collider overlaps, and false when one leaves.
 */
using UnityEngine;

public class FrostbittenGround : MonoBehaviour
{
    // Враг
    public GameObject enemy;

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<FrostbittenCont>().OnGround = true;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<FrostbittenCont>().OnGround = false;
        }
    }
}
