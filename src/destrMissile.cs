/*
 * Destroys this object once it leaves a trigger tagged DestrMissiles.
 */
using UnityEngine;

public class destrMissile : MonoBehaviour {

	private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "DestrMissiles")
        { Destroy(this.gameObject); }
    }
}
