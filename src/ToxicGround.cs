/*
 * Keeps ToxicCont.OnGround true while a Ground-tagged collider stays in this trigger, and clears
 * it when any such collider leaves.
 */
using UnityEngine;

public class ToxicGround: MonoBehaviour {

    public GameObject enemy;

	void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<ToxicCont>().OnGround = true;
        }
    }

    void OnTriggerExit2D (Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<ToxicCont>().OnGround = false;
        }
    }
}
