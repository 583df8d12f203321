/*
 * Keeps the enemy's FencerCont.OnGround in step with "Ground"-tagged colliders: true while inside
 * one, false on leaving.
 */
using UnityEngine;

public class FencerGround : MonoBehaviour
{
    public GameObject enemy;

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<FencerCont>().OnGround = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<FencerCont>().OnGround = false;
        }
    }
}
